using System.Windows.Forms;

namespace Evlano
{
    public partial class FrmOptions : Form
    {
        public FrmOptions()
        {
            InitializeComponent();
        }
    }
}
