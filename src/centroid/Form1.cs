using System.Windows.Forms;
using networkdll;

namespace centroid
{
    public partial class Form1 : Form
    {
    }
}
