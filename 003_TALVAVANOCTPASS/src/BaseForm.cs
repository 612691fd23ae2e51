/*
 * Base window for the dialogs that derive from it: a fixed-size, centered, top-most form without
 * control box or minimize and maximize buttons. It fades in on Load and fades out on FormClosing,
 * and subclasses get both fades because the handlers are wired in this class's own
 * InitializeComponent.
 */
namespace TALVAVAN.OCTPASS
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Forms;

    public class BaseForm : Form
    {
        private IContainer components;

        public BaseForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Steps Opacity down in 0.1 decrements with a 5 ms pause. DoEvents runs each step so the
        /// window repaints, and closing goes on only after the loop ends at 0.
        /// </summary>
        private void BaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            base.Opacity = 1.0;
            for (double d = 1.0; d > 0.0; d -= 0.1)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(5);
                base.Opacity = d;
            }
            base.Opacity = 0.0;
        }

        private void BaseForm_Load(object sender, EventArgs e)
        {
            base.Opacity = 0.0;
            // Load runs before the window is first displayed, so it is shown here to make the
            // fade-in visible. The loop stops once the value reaches 1.0, so the last opacity it
            // sets is just below 1.0.
            Show();
            for (double num = 0.0; num < 1.0; num += 0.1)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(2);
                base.Opacity = num;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
            base.SuspendLayout();
            base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(292, 266);
            base.ControlBox = false;
            this.DoubleBuffered = true;
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "BaseForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "BaseForm";
            base.TopMost = true;
            base.Load += new System.EventHandler(this.BaseForm_Load);
            base.FormClosing += new FormClosingEventHandler(this.BaseForm_FormClosing);
            base.ResumeLayout(false);
        }
    }
}
