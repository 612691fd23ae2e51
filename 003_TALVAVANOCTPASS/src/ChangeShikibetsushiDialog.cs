/*
 * Modal dialog for editing an identifier text of up to 40 characters, with IME input enabled. OK
 * accepts the text unless ValidationUtil reports a disallowed character, and then it shows a
 * message and keeps the dialog open. Callers pass and read the value through pShikibetsushi.
 */
namespace TALVAVAN.OCTPASS
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ChangeShikibetsushiDialog : BaseForm
    {
        private IContainer components;
        private Button button1;
        private Button btn_OK;
        private Label lbl_shikibetsushi;
        private TextBox txt_shikibetsushi;

        public ChangeShikibetsushiDialog()
        {
            this.InitializeComponent();
            base.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The only check is for disallowed characters. An empty identifier is accepted whenever
        /// that check passes.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (ValidationUtil.IsNGCharInclude(this.txt_shikibetsushi.Text))
            {
                MessageBox.Show(ValidationUtil.GetNGCharIncludeMessage(this.lbl_shikibetsushi.Text), "確認");
            }
            else
            {
                base.DialogResult = DialogResult.OK;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Setting a result on a modal form closes it, so no Close call is needed here.
            base.DialogResult = DialogResult.Cancel;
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
            this.button1 = new Button();
            this.btn_OK = new Button();
            this.lbl_shikibetsushi = new Label();
            this.txt_shikibetsushi = new TextBox();
            base.SuspendLayout();
            this.button1.Location = new Point(0x137, 0x39);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x37, 0x19);
            this.button1.TabIndex = 3;
            this.button1.TabStop = false;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.btn_OK.Location = new Point(250, 0x39);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new Size(0x37, 0x19);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.TabStop = false;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
            this.lbl_shikibetsushi.AutoSize = true;
            this.lbl_shikibetsushi.Location = new Point(0x25, 0x23);
            this.lbl_shikibetsushi.Name = "lbl_shikibetsushi";
            this.lbl_shikibetsushi.Size = new Size(0x5c, 12);
            this.lbl_shikibetsushi.TabIndex = 11;
            this.lbl_shikibetsushi.Text = "識別子(氏名など)";
            this.txt_shikibetsushi.ImeMode = ImeMode.On;
            this.txt_shikibetsushi.Location = new Point(0x87, 0x20);
            this.txt_shikibetsushi.MaxLength = 40;
            this.txt_shikibetsushi.Name = "txt_shikibetsushi";
            this.txt_shikibetsushi.Size = new Size(0xe8, 0x13);
            this.txt_shikibetsushi.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x18b, 0x70);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.btn_OK);
            base.Controls.Add(this.lbl_shikibetsushi);
            base.Controls.Add(this.txt_shikibetsushi);
            base.Name = "ChangeShikibetsushiDialog";
            base.Opacity = 0.9999999999999999;
            this.Text = "識別子(氏名など)変更";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public string pShikibetsushi
        {
            get
            {
                return this.txt_shikibetsushi.Text;
            }
            set
            {
                this.txt_shikibetsushi.Text = value;
            }
        }
    }
}
