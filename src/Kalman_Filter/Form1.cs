/*
 * Empty main window whose only behaviour is its designer-built initialization.
 */
using System.Windows.Forms;

namespace Kalman_Filter
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
