using System.Windows.Forms;

namespace PWDC
{
    /// <summary>
    /// The add-in window's control, created by the host by name
    /// </summary>
    public class ctrlPWDCWpf : UserControl
    {
    }
}
