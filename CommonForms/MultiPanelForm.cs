using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// A parameter dialog of several panels.
    /// </summary>
    public class MultiPanelForm : Form
    {
    }
}
