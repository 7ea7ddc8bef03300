/*
 * An empty Windows Forms window with only its title and font-based scaling set; disposing the form
 * also disposes its component container.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using networkdll;

namespace RAL
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Releases the container only when disposing is true, which means an explicit Dispose call
		/// rather than a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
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
		
		public Form1()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
	}
}
