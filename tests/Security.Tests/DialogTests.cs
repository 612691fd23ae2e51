/*
 * Drives the library's dialogs inside the test process. Each form is opened with Show so the test
 * thread keeps running, its designer fields are filled, and its buttons are clicked with
 * PerformClick. Host.Answering closes each message box opened during a click and returns the box
 * texts in order. The tests compare those texts with the expected refusal, then check DialogResult
 * and whether the form was disposed, which shows whether the click was accepted. Host's assembly
 * attribute turns off parallel runs, because the tests share the working directory and the log
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALVAVAN.OCTPASS;
using TALVAVAN.OCTPASS.Misc;
using Xunit;

namespace Security.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// button is the designer field name; the list is empty when the click raised no message
        /// box.
        /// </summary>
        static List<string> ClickOK(Form dialog, string button)
        {
            return Host.Answering(() => Host.Field<Button>(dialog, button).PerformClick());
        }

        [Fact]
        public void NotifyStepsThroughFivePagesAndCloses()
        {
            var notify = new Notify();
            notify.Show();
            var msg = Host.Field<Label>(notify, "lbl_msg");
            var next = Host.Field<Button>(notify, "btn_next");
            var before = Host.Field<Button>(notify, "btn_before");
            // Back stays disabled on the first page and is enabled from the second page onward.
            Assert.False(before.Enabled);

            var pages = new List<string> { msg.Text };
            for (int i = 0; i < 4; i++)
            {
                next.PerformClick();
                Assert.True(before.Enabled);
                pages.Add(msg.Text);
            }
            // Four clicks give five distinct texts, which proves that each Next moved to a new
            // page.
            Assert.Equal(5, pages.Distinct().Count());
            Assert.StartsWith("確認ステップ３", pages[3]);
            // From page five, Back returns to page four, the one at pages[3]; Next then reaches
            // page five, and Next on that last page closes and disposes the form.
            before.PerformClick();
            Assert.Equal(pages[3], msg.Text);
            next.PerformClick();
            next.PerformClick();
            Assert.True(notify.IsDisposed);

            var cancelled = new Notify();
            cancelled.Show();
            Host.Field<Button>(cancelled, "btn_cancel").PerformClick();
            Assert.True(cancelled.IsDisposed);
        }

        /// <summary>
        /// Each row breaks one rule, and a null refusal means the input is accepted. A user of only
        /// a space counts as empty. A PIN of 123 is refused by length even without two-factor,
        /// while a space inside the identifier passes.
        /// </summary>
        [Theory]
        [InlineData(" ", "pw", "pw", "", "", false, "ユーザーを入力して下さい")]
        [InlineData("taro", "pw", "pw1", "", "", false, "パスワードが正しくありません")]
        [InlineData("taro", "pw1", "pw2", "", "", false, "パスワードが正しくありません")]
        [InlineData("taro", "p;w", "p;w", "", "", false, "セミコロン「;」を含んだパスワードを登録することはできません")]
        [InlineData("taro", "pw", "pw", "山田,太郎", "", false, "識別子(氏名など)にセミコロン「;」、カンマ「,」を含めることはできません")]
        [InlineData("taro", "pw", "pw", "", "", true, "二要素認証であるため、PINを入力して下さい")]
        [InlineData("taro", "pw", "pw", "", "123", false, "PINは4文字以上20文字以内で入力して下さい")]
        [InlineData("taro", "pw", "pw", "山田 太郎", "1234", true, null)]
        public void NewUserDialogRefusesWhatBreaksARule(string user, string pwd, string pwd2, string shikibetsushi, string pin, bool isVerify, string refusal)
        {
            // Show rather than ShowDialog, so the test can type into the boxes and click OK
            // itself.
            var dialog = new NewUserDialog { pIsVerify = isVerify };
            dialog.Show();
            dialog.textBox_UserName.Text = user;
            dialog.textBox_PWD.Text = pwd;
            dialog.textBox_PWD2.Text = pwd2;
            dialog.textBox_Shikibetsushi.Text = shikibetsushi;
            dialog.textBox_PIN.Text = pin;
            // Both PIN boxes get the same text, so a PIN mismatch is never the refusal in these
            // rows.
            dialog.textBox_PIN2.Text = pin;

            var messages = ClickOK(dialog, "button_OK");

            if (refusal == null)
            {
                Assert.Empty(messages);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.True(dialog.IsDisposed);
            }
            else
            {
                // Each row expects exactly one message, so the dialog reports only the first rule
                // that fails and stays open.
                Assert.Equal(new[] { refusal }, messages);
                Assert.False(dialog.IsDisposed);
                // A refused dialog stays open, so it is closed here explicitly.
                dialog.Close();
            }
        }

        [Fact]
        public void NewUserDomainBoxIsEditableOnlyOnTheDomainEntry()
        {
            using (var dialog = new NewUserDialog())
            {
                dialog.cbx_Domain.Items.Add(Environment.MachineName);
                dialog.cbx_Domain.Items.Add(UIUtil.DOMAIN_NAME_INPUT);

                // The selection alone switches ReadOnly: the box can be typed into only on the
                // DOMAIN_NAME_INPUT entry.
                dialog.cbx_Domain.SelectedIndex = 1;
                Assert.False(dialog.textBox_domain.ReadOnly);
                dialog.cbx_Domain.SelectedIndex = 0;
                Assert.True(dialog.textBox_domain.ReadOnly);
            }
        }

        [Theory]
        [InlineData("", "", true, "二要素認証であるため、PINを入力して下さい")]
        [InlineData("", "", false, null)]
        [InlineData("1234", "1243", false, "PINが確認用の入力と一致しません")]
        [InlineData("1234", "1234", true, null)]
        public void ChangePINDialogChecksThePinRules(string pin, string pin2, bool isVerify, string refusal)
        {
            // pPIN fills the first PIN entry, so only the confirmation box is typed. An empty PIN
            // passes without two-factor and is refused with it.
            using (var dialog = new ChangePINDialog { pIsVerify = isVerify, pPIN = pin })
            {
                dialog.Show();
                Host.Field<TextBox>(dialog, "txt_pin2").Text = pin2;

                Assert.Equal(refusal == null ? new string[0] : new[] { refusal }, ClickOK(dialog, "btn_OK"));
                // A refused click leaves DialogResult at Cancel, while an accepted click sets OK.
                Assert.Equal(refusal == null ? DialogResult.OK : DialogResult.Cancel, dialog.DialogResult);
            }

            var cancelled = new ChangePINDialog();
            cancelled.Show();
            // button1 closes and disposes the dialog without checking anything.
            Host.Field<Button>(cancelled, "button1").PerformClick();
            Assert.True(cancelled.IsDisposed);
        }

        [Theory]
        [InlineData("山田;太郎", "識別子(氏名など)にセミコロン「;」、カンマ「,」を含めることはできません")]
        [InlineData("山田 太郎", null)]
        public void ChangeShikibetsushiDialogRefusesSeparators(string shikibetsushi, string refusal)
        {
            using (var dialog = new ChangeShikibetsushiDialog { pShikibetsushi = shikibetsushi })
            {
                dialog.Show();

                Assert.Equal(refusal == null ? new string[0] : new[] { refusal }, ClickOK(dialog, "btn_OK"));
                Assert.Equal(refusal == null ? DialogResult.OK : DialogResult.Cancel, dialog.DialogResult);
                // pShikibetsushi returns the same text whether the click was refused or accepted.
                Assert.Equal(shikibetsushi, dialog.pShikibetsushi);
            }
        }

        [Fact]
        public void LogSettingShowsChecksAndSavesTheServerFolder()
        {
            var dir = Host.NewFolder();
            var local = @"/ZenveTo\おくとパス\LOG";
            Directory.CreateDirectory(local);
            var setting = Path.Combine(local, "logserver.csv");
            // The setting file is written in Shift_JIS, with the server folder first, two empty
            // fields, then CRLF.
            File.WriteAllText(setting, dir + ",,\r\n", Host.Sjis);
            try
            {
                var form = new LogSetting();
                form.Show();
                var server = Host.Field<TextBox>(form, "txt_Server");
                // txt_Local must show the local folder exactly as the form builds it, and
                // txt_Server shows the first field of the file.
                Assert.Equal(local, Host.Field<TextBox>(form, "txt_Local").Text);
                Assert.Equal(dir, server.Text);

                server.Text = Path.Combine(dir, "missing");
                // A folder that does not exist is refused, with the path, a newline, and the
                // reason in the message.
                Assert.Equal(new[] { server.Text + "\n存在しないフォルダです。" }, ClickOK(form, "btn_close"));
                server.Text = Directory.CreateDirectory(Path.Combine(dir, "ログ😀")).FullName;
                // This folder exists, but the emoji in its name is still refused.
                Assert.Equal(new[] { server.Text + "\n絵文字が含まれたフォルダを指定できません" }, ClickOK(form, "btn_close"));
                // Neither refusal rewrites the file.
                Assert.Equal(dir + ",,\r\n", File.ReadAllText(setting, Host.Sjis));

                var chosen = Directory.CreateDirectory(Path.Combine(dir, "ログ保存先")).FullName;
                // The browser starts at SelectedPath, and the answer callback presses its OK
                // button, which copies that path into txt_Server.
                Host.Field<FolderBrowserDialog>(form, "fbd").SelectedPath = chosen;
                Host.Answering(() => Host.Field<Button>(form, "btn_fbd").PerformClick(),
                    browser => browser.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
                Assert.Equal(chosen, server.Text);
                Assert.Empty(ClickOK(form, "btn_close"));
                Assert.True(form.IsDisposed);
                // The save writes Environment.NewLine, not the CRLF the file was seeded with.
                Assert.Equal(chosen + ",," + Environment.NewLine, File.ReadAllText(setting, Host.Sjis));

                var cleared = new LogSetting();
                cleared.Show();
                Assert.Equal(chosen, Host.Field<TextBox>(cleared, "txt_Server").Text);
                // Clear empties the server box, and saving then writes a line with an empty first
                // field.
                Host.Field<Button>(cleared, "btn_clear").PerformClick();
                Assert.Empty(ClickOK(cleared, "btn_close"));
                Assert.Equal(",," + Environment.NewLine, File.ReadAllText(setting, Host.Sjis));
            }
            finally
            {
                // The setting file is removed even when an assertion fails, so the next LogSetting
                // test does not read it.
                File.Delete(setting);
            }
        }
    }
}
