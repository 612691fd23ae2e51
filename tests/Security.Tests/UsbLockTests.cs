/*
 * Tests the USB port locker form against registry state. AuthSeed3 under the product key is a
 * single zero byte when unlocked and 16 bytes after a lock, and USBSTOR's Start is 3 when unlocked
 * and 4 when locked. SetState builds that state, Shown opens the form and checks which button is
 * enabled, and Click types a password, answers the verify dialog and returns the messages shown.
 * Tests then check both registry values, so any refused action must leave them untouched.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using USBPortLocker;
using Xunit;

namespace Security.Tests
{
    public class UsbLockTests
    {
        const string Octpass = @"SOFTWARE\ZenveTo\おくとパス";
        const string Services = @"SYSTEM\CurrentControlSet\Services";
        /// <summary>
        /// A one-byte zero AuthSeed3 marks the unlocked state.
        /// </summary>
        static readonly byte[] Unlocked = { 0 };

        /// <summary>
        /// The installer's state, or a lock of the given bytes; with fake, the older lock's
        /// renamed USBSTOR_Fake stands in place of USBSTOR.
        /// </summary>
        static void SetState(byte[] authSeed3, int start, bool fake = false)
        {
            Host.NewFolder();
            using (var key = Registry.LocalMachine.CreateSubKey(Octpass))
            {
                key.SetValue("AuthSeed3", authSeed3, RegistryValueKind.Binary);
            }
            using (var services = Registry.LocalMachine.CreateSubKey(Services))
            {
                // Both service keys are deleted without throwing when absent, so only the chosen
                // one exists afterwards.
                services.DeleteSubKeyTree("USBSTOR", false);
                services.DeleteSubKeyTree("USBSTOR_Fake", false);
                using (var key = services.CreateSubKey(fake ? "USBSTOR_Fake" : "USBSTOR"))
                {
                    // Start is a DWORD and ImagePath an unexpanded string. The last test checks
                    // that both survive turning the fake key into the real one.
                    key.SetValue("Start", start, RegistryValueKind.DWord);
                    key.SetValue("ImagePath", @"%SystemRoot%\System32\drivers\USBSTOR.SYS", RegistryValueKind.ExpandString);
                }
            }
        }

        static byte[] AuthSeed3()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(Octpass))
            {
                return (byte[])key.GetValue("AuthSeed3");
            }
        }

        static object Start()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(Services + @"\USBSTOR"))
            {
                // Null when USBSTOR is absent, such as while only USBSTOR_Fake exists.
                return key == null ? null : key.GetValue("Start");
            }
        }

        static USBPortLockerMainForm Shown(bool lockable)
        {
            var form = new USBPortLockerMainForm();
            form.Show();
            // The lock button is enabled only in the unlocked state, and the unlock button only in
            // the locked state.
            Assert.Equal(lockable, Host.Field<Button>(form, "btnDisable").Enabled);
            Assert.Equal(!lockable, Host.Field<Button>(form, "btnEnable").Enabled);
            return form;
        }

        /// <summary>
        /// Types pass and clicks button; the verify dialog, if it opens, gets confirm, or Cancel
        /// when confirm is null.
        /// </summary>
        static List<string> Click(USBPortLockerMainForm form, string button, string pass, string confirm = null)
        {
            Host.Field<TextBox>(form, "txtPass").Text = pass;
            // Host.Answering runs the click and hands any dialog that opens to the callback. Its
            // return value is compared with the expected messages.
            return Host.Answering(() => Host.Field<Button>(form, button).PerformClick(), verify =>
            {
                if (confirm != null)
                {
                    Host.Field<TextBox>(verify, "txtPass").Text = confirm;
                }
                // A null confirm presses Cancel, abandoning the lock.
                Host.Field<Button>(verify, confirm == null ? "btnCancel" : "btnOK").PerformClick();
            });
        }

        [Fact]
        public void LocksWithAConfirmedPasswordAndUnlocksWithIt()
        {
            // First use: the key is there, AuthSeed3 not yet.
            SetState(Unlocked, 3);
            // The form must still offer locking when the value is absent.
            using (var key = Registry.LocalMachine.OpenSubKey(Octpass, true))
            {
                key.DeleteValue("AuthSeed3");
            }

            var form = Shown(true);
            Assert.Equal(new[] { "USBをロックしました。" }, Click(form, "btnDisable", "secret1", "secret1"));
            // A successful lock disposes the form, stores a 16-byte AuthSeed3 and sets Start to 4.
            Assert.True(form.IsDisposed);
            Assert.Equal(16, AuthSeed3().Length);
            Assert.Equal(4, Start());

            // A reopened form starts locked. A wrong password changes nothing, while the right one
            // restores the single zero byte and Start 3.
            form = Shown(false);
            Assert.Equal(new[] { "ﾊﾟｽﾜｰﾄﾞが間違っています。" }, Click(form, "btnEnable", "secret2"));
            Assert.Equal(4, Start());
            Assert.Equal(new[] { "USBのロックを解除しました。" }, Click(form, "btnEnable", "secret1"));
            Assert.Equal(Unlocked, AuthSeed3());
            Assert.Equal(3, Start());
        }

        [Fact]
        public void MasterPasswordUnlocksAnyLock()
        {
            SetState(new byte[16], 4);
            // The master password is read from a private static field and unlocks a lock it did
            // not set.
            var master = (string)typeof(USBPortLockerMainForm).GetField("MASTER_PASSWORD2", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            Assert.Equal(new[] { "USBのロックを解除しました。" }, Click(Shown(false), "btnEnable", master));
            Assert.Equal(Unlocked, AuthSeed3());
            Assert.Equal(3, Start());
        }

        /// <summary>
        /// Lock refusals cover a password too short, a full-width one, a cancelled confirm (no
        /// message) and a mismatch. Unlock refusals cover empty and full-width passwords. "short"
        /// has 5 characters, one under the 6 the message asks for.
        /// </summary>
        [Theory]
        [InlineData("btnDisable", "short", "short", "ﾊﾟｽﾜｰﾄﾞが短すぎます。6文字以上入力してください。")]
        [InlineData("btnDisable", "ｓｅｃｒｅｔ", "ｓｅｃｒｅｔ", "半角文字で入力してください")]
        [InlineData("btnDisable", "secret1", null, null)]
        [InlineData("btnDisable", "secret1", "secret2", "パスワードが違います。\nUSBﾎﾟｰﾄをﾛｯｸできません。")]
        [InlineData("btnEnable", "", null, "ﾊﾟｽﾜｰﾄﾞを入力してください。")]
        [InlineData("btnEnable", "ｓｅｃｒｅｔ", null, "半角文字で入力してください")]
        public void RefusesWhatIsNotAConfirmedPassword(string button, string pass, string confirm, string refusal)
        {
            // The button chooses the start state: btnEnable cases start locked with 16 bytes and
            // Start 4, and btnDisable cases start unlocked with Start 3.
            var locked = button == "btnEnable";
            var authSeed3 = locked ? new byte[16] : Unlocked;
            SetState(authSeed3, locked ? 4 : 3);

            var form = Shown(!locked);
            // A cancelled confirm expects no message; every other case expects exactly its
            // refusal.
            Assert.Equal(refusal == null ? new string[0] : new[] { refusal }, Click(form, button, pass, confirm));

            // A refusal keeps the form open and leaves AuthSeed3 and Start as set, so the form is
            // closed by hand.
            Assert.False(form.IsDisposed);
            Assert.Equal(authSeed3, AuthSeed3());
            Assert.Equal(locked ? 4 : 3, Start());
            form.Close();
        }

        [Fact]
        public void FakeUsbstorIsMadeRealBeforeTheLockAndByUSBUnlocked()
        {
            SetState(Unlocked, 3, fake: true);
            // IsRealUSBSTOR gives 0 while only USBSTOR_Fake exists, and 1 once locking has
            // recreated the real key with Start 4.
            Assert.Equal(0, USBReg.IsRealUSBSTOR());
            Assert.Equal(new[] { "USBをロックしました。" }, Click(Shown(true), "btnDisable", "secret1", "secret1"));
            Assert.Equal(4, Start());
            Assert.Equal(1, USBReg.IsRealUSBSTOR());

            SetState(Unlocked, 3, fake: true);
            // USBUnlocked alone also turns the fake key back into USBSTOR, keeping Start 3 and
            // ImagePath as an unexpanded string.
            new USBPortLockerMainForm().USBUnlocked();
            using (var services = Registry.LocalMachine.OpenSubKey(Services))
            using (var real = services.OpenSubKey("USBSTOR"))
            {
                Assert.Null(services.OpenSubKey("USBSTOR_Fake"));
                Assert.Equal(3, real.GetValue("Start"));
                Assert.Equal(RegistryValueKind.ExpandString, real.GetValueKind("ImagePath"));
                // DoNotExpandEnvironmentNames reads the raw %SystemRoot% text, so this checks the
                // value was copied unexpanded.
                Assert.Equal(@"%SystemRoot%\System32\drivers\USBSTOR.SYS", real.GetValue("ImagePath", null, RegistryValueOptions.DoNotExpandEnvironmentNames));
            }
        }
    }
}
