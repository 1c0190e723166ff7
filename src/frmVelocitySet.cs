/*
 * Form holding a 5 to 50 trackbar, built entirely by InitializeComponent.
 */
using System.Windows.Forms;

namespace ManilaBirthday
{
    public partial class frmVelocitySet : Form
    {
        public frmVelocitySet()
        {
            InitializeComponent();
        }
    }
}
