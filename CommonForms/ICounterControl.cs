using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A maintenance counter of a module, as the console's counters page shows it.
    /// </summary>
    public interface ICounterControl
    {
        /// <summary>
        /// The control that shows the counter.
        /// </summary>
        UserControl CounterControl { get; }

        /// <summary>
        /// Reads the counter from the module again.
        /// </summary>
        void UpdateControl();

        /// <summary>
        /// The count.
        /// </summary>
        double CounterValue { get; set; }

        /// <summary>
        /// The count above which maintenance is due; 0 for none.
        /// </summary>
        double Threshold { get; set; }

        /// <summary>
        /// Lays the counter out on one line of this width.
        /// </summary>
        void ShortMode(int width);

        /// <summary>
        /// The counter's caption.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// The units of the count.
        /// </summary>
        string Units { get; }
    }
}
