/*
 * Minimal Windows Forms window whose constructor sets up a component container, font autoscaling
 * and a title; Dispose frees that container before the base form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using networkdll;
using System.Drawing.Imaging;

namespace ADLA
{
    public class Form1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
    }
}
