using System.Drawing;
using System.Windows.Forms;

namespace Evlano
{
    /// <summary>
    /// Shows the field's background picture at its own size.
    /// </summary>
    public partial class FrmBackground : Form
    {
        public FrmBackground(Image pImage)
        {
            InitializeComponent();
            this.pbBackground.Image = pImage;
        }
    }
}
