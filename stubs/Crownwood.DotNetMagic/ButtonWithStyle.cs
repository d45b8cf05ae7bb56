// Stand-in for Crownwood.DotNetMagic.Controls.ButtonWithStyle: a flat button that shows an image.
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    /// <summary>
    /// A flat image button.
    /// </summary>
    public class ButtonWithStyle : Button
    {
        /// <summary>
        /// A flat button with no border.
        /// </summary>
        public ButtonWithStyle()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }
    }
}
