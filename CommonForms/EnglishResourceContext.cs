using System;
using System.Globalization;
using System.Threading;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Looks resources up in English while it lasts: the calling thread's UI culture is English
    /// from its creation until it is disposed, when the culture before it comes back. Names that
    /// must not change with the UI language (navigator node names, callback keys) are built
    /// inside one.
    /// </summary>
    public class EnglishResourceContext : IDisposable
    {
        private CultureInfo previousCulture;

        /// <summary>
        /// Switches the calling thread's UI culture to English.
        /// </summary>
        public EnglishResourceContext()
        {
            previousCulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en");
        }

        /// <summary>
        /// Gives the thread back its UI culture.
        /// </summary>
        public void Dispose()
        {
            Thread.CurrentThread.CurrentUICulture = previousCulture;
        }
    }
}
