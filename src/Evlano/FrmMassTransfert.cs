using System.Windows.Forms;

namespace Evlano
{
    public partial class FrmMassTransfert : Form
    {
        public FrmMassTransfert()
        {
            InitializeComponent();
        }
    }
}
