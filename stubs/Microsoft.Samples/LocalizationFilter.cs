// Stand-in for Microsoft.Samples.LocalizationFilter, a designer component that forms place on
// themselves so that their localizable properties are edited per culture. At run time it does
// nothing; the forms only create it.
using System.ComponentModel;

namespace Microsoft.Samples
{
    /// <summary>
    /// The design-time localization helper that a form carries; it has no run-time work.
    /// </summary>
    public class LocalizationFilter : Component
    {
    }
}
