using System.Windows.Forms;

namespace WelreLix.Components
{
    /// <summary>
    /// The plain Form that every window of the application derives from.
    /// </summary>
    public class frmBase : Form
    {
    }
}
