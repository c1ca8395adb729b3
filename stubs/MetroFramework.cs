// Stand-in for MetroFramework (MetroModernUI, not served by any package registry here):
// only the members that the program calls, on plain Windows Forms.
using System.Windows.Forms;

namespace MetroFramework
{
    public enum MetroColorStyle { Default, Blue }

    public enum MetroThemeStyle { Default, Light }
}

namespace MetroFramework.Forms
{
    public class MetroForm : Form
    {
        //A form that isn't resizable keeps a fixed border...
        public bool Resizable
        {
            get { return FormBorderStyle == FormBorderStyle.Sizable; }
            set { FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; }
        }
    }
}

namespace MetroFramework.Controls
{
    public class MetroTextBox : TextBox
    {
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
        public bool UseSelectable { get; set; }
    }
}
