using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A maintenance counter: the count with its units, and a bar of the count against its
    /// threshold, red once the count is over a threshold above 0. Clicking anywhere on it raises
    /// Click.
    /// </summary>
    public class MaintenanceCounterControl : UserControl, ISupportInitialize, IConsoleControl
    {
        private Label count = new Label();
        private Panel bar = new Panel();
        private double value;
        private double threshold;
        private string units = "";
        private int decimalPlaces;
        private bool offline;
        private BackgroundStyleType backStyle = BackgroundStyleType.Default;
        private FontStyleType fontStyle = FontStyleType.Default;

        /// <summary>
        /// A counter at 0 with no threshold.
        /// </summary>
        public MaintenanceCounterControl()
        {
            Size = new Size(160, 34);
            count.SetBounds(0, 0, 160, 20);
            count.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            bar.SetBounds(0, 24, 0, 8);
            Controls.Add(count);
            Controls.Add(bar);
            count.Click += delegate { OnClick(EventArgs.Empty); };
            bar.Click += delegate { OnClick(EventArgs.Empty); };
            Redraw();
        }

        /// <summary>
        /// The count.
        /// </summary>
        public double Value
        {
            get { return value; }
            set { this.value = value; Redraw(); }
        }

        /// <summary>
        /// The count above which maintenance is due; 0 for none.
        /// </summary>
        public double Threshold
        {
            get { return threshold; }
            set { threshold = value; Redraw(); }
        }

        /// <summary>
        /// The units shown after the count.
        /// </summary>
        public string Units
        {
            get { return units; }
            set { units = value ?? ""; Redraw(); }
        }

        /// <summary>
        /// Decimals of the count shown.
        /// </summary>
        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set { decimalPlaces = Math.Max(0, value); Redraw(); }
        }

        /// <summary>
        /// True when the count is over a threshold above 0.
        /// </summary>
        private bool IsOverThreshold
        {
            get { return threshold > 0 && value > threshold; }
        }

        /// <summary>
        /// Top of the count's text.
        /// </summary>
        public int CounterY
        {
            get { return count.Top; }
        }

        /// <summary>
        /// Height of the count's text.
        /// </summary>
        public int CounterHeight
        {
            get { return count.Height; }
        }

        /// <summary>
        /// The background style.
        /// </summary>
        public BackgroundStyleType ConsoleBackStyle
        {
            get { return backStyle; }
            set { backStyle = value; ConsoleStyles.ChangeBackground(this, value); }
        }

        /// <summary>
        /// The text style of the count.
        /// </summary>
        public FontStyleType ConsoleFontStyle
        {
            get { return fontStyle; }
            set { fontStyle = value; ConsoleStyles.ChangeFont(count, value); }
        }

        /// <summary>
        /// True greys the count.
        /// </summary>
        public bool Offline
        {
            get { return offline; }
            set { offline = value; Redraw(); }
        }

        /// <summary>
        /// True while another client holds the module.
        /// </summary>
        public bool Exclusive { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void Redraw()
        {
            count.Text = (value.ToString("N" + decimalPlaces, CultureInfo.CurrentCulture) + " " + units).Trim();
            count.ForeColor = offline ? Color.Silver : IsOverThreshold ? Color.Red : (fontStyle.Color.IsEmpty ? ForeColor : fontStyle.Color);
            double share = threshold > 0 ? Math.Min(1.0, value / threshold) : 0.0;
            bar.Width = (int)(Width * share);
            bar.BackColor = IsOverThreshold ? Color.Red : Color.SteelBlue;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Redraw();
        }
    }
}
