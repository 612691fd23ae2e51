/*
 * Modal dialog for entering a new PIN twice. On OK the first box is checked against the
 * ValidationUtil rules, and the result becomes OK only when every rule passes and both entries
 * match; otherwise a message names the failed rule and the dialog stays open. The caller sets
 * pIsVerify before showing the dialog to decide whether an empty PIN is refused. After the dialog
 * closes, the caller reads the PIN from pPIN.
 */
namespace TALVAVAN.OCTPASS
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ChangePINDialog : BaseForm
    {
        private IContainer components;
        private Button button1;
        private Button btn_OK;
        private Label lbl_PIN;
        private TextBox txt_pin;
        private Label label2;
        private TextBox txt_pin2;
        /// <summary>
        /// When true, an empty PIN is refused. When false, an empty PIN is accepted with no checks
        /// at all. It is false unless pIsVerify sets it.
        /// </summary>
        private bool isVerify;

        public ChangePINDialog()
        {
            this.InitializeComponent();
            base.DialogResult = DialogResult.Cancel;
            this.txt_pin.Text = string.Empty;
            this.txt_pin2.Text = string.Empty;
            this.isVerify = false;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Refuses an empty PIN when two-factor verification is on. The message uses the label
            // text as the field name.
            if (this.isVerify && string.IsNullOrEmpty(this.txt_pin.Text))
            {
                MessageBox.Show(string.Format("二要素認証であるため、{0}を入力して下さい", this.lbl_PIN.Text), "確認");
            }
            else if (!string.IsNullOrEmpty(this.txt_pin.Text))
            {
                // The checks run in this order and only the first failure is reported. The second
                // box is compared only after the first entry has passed the character, content and
                // length checks.
                if (ValidationUtil.IsNGCharInclude(this.txt_pin.Text))
                {
                    MessageBox.Show(ValidationUtil.GetNGCharIncludeMessage(this.lbl_PIN.Text), "確認");
                }
                else if (ValidationUtil.IsNGPINString(this.txt_pin.Text))
                {
                    MessageBox.Show(ValidationUtil.GetNGPINStringMessage(this.lbl_PIN.Text), "確認");
                }
                else if (ValidationUtil.IsNGPINLength(this.txt_pin.Text))
                {
                    MessageBox.Show(ValidationUtil.GetNGPINLengthMessage(this.lbl_PIN.Text), "確認");
                }
                else if (ValidationUtil.IsNotOneByte(this.txt_pin.Text))
                {
                    MessageBox.Show(ValidationUtil.GetNotOneByteMessage(this.lbl_PIN.Text), "確認");
                }
                else if (ValidationUtil.IsReEnterPinNotEqual(this.txt_pin.Text, this.txt_pin2.Text))
                {
                    MessageBox.Show(ValidationUtil.GetReEnterPinNotEqualMessage(this.lbl_PIN.Text), "確認");
                }
                else
                {
                    // On a modal form, setting a result other than None closes the dialog. Each
                    // failed check above leaves the result unchanged, so the user can correct the
                    // entry.
                    base.DialogResult = DialogResult.OK;
                }
            }
            else
            {
                // An empty PIN with verification off is accepted as it is, and whatever is in the
                // second box is ignored.
                base.DialogResult = DialogResult.OK;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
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
            this.lbl_PIN = new Label();
            this.txt_pin = new TextBox();
            this.label2 = new Label();
            this.txt_pin2 = new TextBox();
            base.SuspendLayout();
            this.button1.Location = new Point(0xc4, 0x63);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x37, 0x19);
            this.button1.TabIndex = 4;
            this.button1.TabStop = false;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.btn_OK.Location = new Point(0x87, 0x63);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new Size(0x37, 0x19);
            this.btn_OK.TabIndex = 3;
            this.btn_OK.TabStop = false;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
            this.lbl_PIN.AutoSize = true;
            this.lbl_PIN.Location = new Point(0x24, 0x1a);
            this.lbl_PIN.Name = "lbl_PIN";
            this.lbl_PIN.Size = new Size(0x17, 12);
            this.lbl_PIN.TabIndex = 7;
            this.lbl_PIN.Text = "PIN";
            this.txt_pin.ImeMode = ImeMode.Disable;
            this.txt_pin.Location = new Point(0x41, 0x17);
            this.txt_pin.MaxLength = 20;
            this.txt_pin.Name = "txt_pin";
            this.txt_pin.PasswordChar = '*';
            this.txt_pin.Size = new Size(0xba, 0x13);
            this.txt_pin.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x24, 0x30);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x76, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "(念のためもう一度入力)";
            this.txt_pin2.ImeMode = ImeMode.Disable;
            this.txt_pin2.Location = new Point(0x41, 0x41);
            this.txt_pin2.MaxLength = 20;
            this.txt_pin2.Name = "txt_pin2";
            this.txt_pin2.PasswordChar = '*';
            this.txt_pin2.Size = new Size(0xba, 0x13);
            this.txt_pin2.TabIndex = 2;
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x11c, 140);
            base.Controls.Add(this.txt_pin2);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.btn_OK);
            base.Controls.Add(this.lbl_PIN);
            base.Controls.Add(this.txt_pin);
            base.Name = "ChangePINDialog";
            base.Opacity = 0.9999999999999999;
            this.Text = "PIN変更";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public string pPIN
        {
            get
            {
                return this.txt_pin.Text;
            }
            set
            {
                this.txt_pin.Text = value;
            }
        }

        /// <summary>
        /// Write-only switch for isVerify. It has to be set before the user presses OK to take
        /// effect.
        /// </summary>
        public bool pIsVerify
        {
            set
            {
                this.isVerify = value;
            }
        }
    }
}
