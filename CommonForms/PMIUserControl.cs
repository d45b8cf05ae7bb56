using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Base of a module's maintenance counter: a caption over a counter. A derived counter sets
    /// the caption and units, reads the count in UpdateControl, and handles the counter's Click.
    /// </summary>
    public class PMIUserControl : UserControl, ICounterControl
    {
        /// <summary>
        /// The counter.
        /// </summary>
        protected MaintenanceCounterControl counter = new MaintenanceCounterControl();

        /// <summary>
        /// The caption.
        /// </summary>
        protected ConsoleLabel caption = new ConsoleLabel();

        /// <summary>
        /// A caption over a counter at 0.
        /// </summary>
        public PMIUserControl()
        {
            Size = new Size(180, 60);
            caption.SetBounds(0, 0, 180, 20);
            caption.ConsoleFontStyle = FontStyleType.LabelEmphasized;
            counter.SetBounds(0, 22, 180, 34);
            counter.Cursor = Cursors.Hand;
            Controls.Add(caption);
            Controls.Add(counter);
        }

        public UserControl CounterControl
        {
            get { return this; }
        }

        /// <summary>
        /// Reads the count from the module; the base reads nothing.
        /// </summary>
        public virtual void UpdateControl()
        {
        }

        public double CounterValue
        {
            get { return counter.Value; }
            set { counter.Value = value; }
        }

        public double Threshold
        {
            get { return counter.Threshold; }
            set { counter.Threshold = value; }
        }

        /// <summary>
        /// Lays caption and counter out on one line of this width.
        /// </summary>
        public void ShortMode(int width)
        {
            caption.SetBounds(0, 0, width / 2, counter.CounterHeight);
            counter.SetBounds(width / 2, 0, width - width / 2, counter.Height);
            Size = new Size(width, counter.Height);
        }

        public string Caption
        {
            get { return caption.Text; }
        }

        public string Units
        {
            get { return counter.Units; }
        }
    }
}
