using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// The settings of a module's startup sequence, shown and edited on the controls it offers
    /// for each step, and kept between sessions.
    /// </summary>
    public interface IStartupFormManager
    {
        /// <summary>
        /// The control of the priming step.
        /// </summary>
        UserControl PrimeControl { get; }

        /// <summary>
        /// The control of the equilibration step.
        /// </summary>
        UserControl EquilControl { get; }

        /// <summary>
        /// The control of the characterization step.
        /// </summary>
        UserControl CharacterizeControl { get; }

        /// <summary>
        /// Reads the kept settings onto the controls.
        /// </summary>
        void RestoreSettings();

        /// <summary>
        /// Keeps the settings of the controls.
        /// </summary>
        void StoreSettings();

        /// <summary>
        /// The log the sequence posts its progress to; set before the sequence runs.
        /// </summary>
        MessageLog Log { get; set; }
    }
}
