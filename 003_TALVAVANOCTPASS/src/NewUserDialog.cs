/*
 * Collects a new user's name, password, domain, identifier and PIN, and closes with
 * DialogResult.OK only after every check in the OK handler passes; on any failure it shows a
 * message and stays open. The caller sets pIsVerify before the user clicks OK to make the PIN
 * mandatory, then reads the public controls after the dialog closes. Choosing a domain entry
 * switches whether the free-text domain box is editable.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TALVAVAN.OCTPASS.Misc;

namespace TALVAVAN.OCTPASS
{
    public partial class NewUserDialog : BaseForm
    {
        /// <summary>
        /// When true, OK refuses an empty PIN; starts false and can only be changed through
        /// pIsVerify.
        /// </summary>
        private bool isVerify;

        public NewUserDialog()
        {
            InitializeComponent();
            isVerify = false;
        }

        /// <summary>
        /// Write-only; it is read when OK is clicked, so setting it later has no effect on a click
        /// already handled.
        /// </summary>
        public bool pIsVerify
        {
            set
            {
                isVerify = value;
            }
        }

        /// <summary>
        /// Checks run in order and the first failure returns, so only one message is shown per
        /// click. An empty password passes as long as both password boxes are empty.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            if (textBox_UserName.Text.Trim().Length == 0)
            {
                MessageBox.Show("ユーザーを入力して下さい", "確認");
                return;
            }

            if (textBox_PWD.Text.Length != textBox_PWD2.Text.Length)
            {
                MessageBox.Show("パスワードが正しくありません", "確認");
                return;
            }

            if (textBox_PWD.Text != textBox_PWD2.Text)
            {
                MessageBox.Show("パスワードが正しくありません", "確認");
                return;
            }

            // Semicolons are rejected in the password.
            if (textBox_PWD.Text.IndexOf(';') != -1)
            {
                MessageBox.Show("セミコロン「;」を含んだパスワードを登録することはできません", "確認");
                return;
            }

            if (ValidationUtil.IsNGCharInclude(textBox_Shikibetsushi.Text))
            {
                MessageBox.Show(ValidationUtil.GetNGCharIncludeMessage(lbl_Shikibetsushi.Text), "確認");
                return;
            }

            if (isVerify)
            {
                if (textBox_PIN.Text.Length == 0)
                {
                    MessageBox.Show(string.Format("二要素認証であるため、{0}を入力して下さい", label_PIN.Text), "確認");
                    return;
                }
            }

            // PIN rules apply only when a PIN was typed, so with isVerify false an empty PIN skips
            // all of them.
            if (textBox_PIN.Text.Length != 0)
            {
                if (ValidationUtil.IsNGCharInclude(textBox_PIN.Text))
                {
                    MessageBox.Show(ValidationUtil.GetNGCharIncludeMessage(label_PIN.Text), "確認");
                    return;
                }
                if (ValidationUtil.IsNGPINString(textBox_PIN.Text))
                {
                    MessageBox.Show(ValidationUtil.GetNGPINStringMessage(label_PIN.Text), "確認");
                    return;
                }
                if (ValidationUtil.IsNGPINLength(textBox_PIN.Text))
                {
                    MessageBox.Show(ValidationUtil.GetNGPINLengthMessage(label_PIN.Text), "確認");
                    return;
                }
                if (ValidationUtil.IsNotOneByte(textBox_PIN.Text))
                {
                    MessageBox.Show(ValidationUtil.GetNotOneByteMessage(label_PIN.Text), "確認");
                    return;
                }
                if (ValidationUtil.IsReEnterPinNotEqual(textBox_PIN.Text, textBox_PIN2.Text))
                {
                    MessageBox.Show(ValidationUtil.GetReEnterPinNotEqualMessage(label_PIN.Text), "確認");
                    return;
                }
            }

            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }


        private void cbx_Domain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The domain text box is read-only unless UIUtil reports that the selected combo text
            // allows domain input.
            this.textBox_domain.ReadOnly = !UIUtil.IsDomainNameInput(this.cbx_Domain.Text);
        }

    }
}
