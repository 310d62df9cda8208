/*
 * Main window: an MDI container filled by a multiline text box. On first load it hides the box and
 * opens Form1 as its child, and ShowHideTextBox lets other code show the box again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DORRORIX
{
    public class MDIForm : Form
    {
        private TextBox textBox1;

        public MDIForm()
        {
            this.textBox1 = new TextBox();
            this.textBox1.Dock = DockStyle.Fill;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.ClientSize = new Size(800, 450);
            this.Controls.Add(this.textBox1);
            this.IsMdiContainer = true;
            this.Name = "MDIForm";
            this.Text = "DORRORIX";
            // Load fires on the first show, so Form1 exists only after Show or Application.Run.
            this.Load += new EventHandler(this.MDIForm_Load);
        }

        private void MDIForm_Load(object sender, EventArgs e)
        {
            ShowHideTextBox(false);
            Form1 form1 = new Form1();
            // MdiParent accepts only a form whose IsMdiContainer is set, which the constructor has
            // done.
            form1.MdiParent = this;
            form1.Show();
        }

        public void ShowHideTextBox(bool show)
        {
            this.textBox1.Visible = show;
        }
    }
}
