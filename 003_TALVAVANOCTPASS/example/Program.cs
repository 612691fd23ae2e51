/*
 * Runs one dialog of the library, picked by the first argument, and shows it modally on the UI
 * thread. When the dialog closes with OK, it writes what the dialog holds to standard output as
 * name=value lines. A second argument verify sets pIsVerify, and only newuser and pin read it.
 * Each known argument returns 0 however its dialog closes; a missing or unknown one prints the
 * usage to standard error and returns 1.
 */
using System;
using System.Windows.Forms;
using TALVAVAN.OCTPASS.Misc;
using USBPortLocker;

namespace TALVAVAN.OCTPASS.Example
{
    /// <summary>
    /// Opens one dialog of the library as the management program would, and on OK prints what
    /// it hands back. Arguments: notify, newuser, pin, name, log or usb; a second argument verify
    /// sets pIsVerify (two-factor) for newuser and pin.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// WinForms dialogs need a single-threaded apartment, so this attribute must stay on Main.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, which is why both calls come before the
            // switch.
            Application.SetCompatibleTextRenderingDefault(false);
            // The match is exact and case-sensitive: "pin verify" gives true, "pin Verify" gives
            // false.
            bool isVerify = args.Length > 1 && args[1] == "verify";

            // With no arguments the empty string matches no case and control falls through to the
            // usage line.
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "notify":
                    using (var dialog = new Notify())
                    {
                        dialog.ShowDialog();
                    }
                    // Notify hands nothing back, so the result of ShowDialog is ignored.
                    return 0;

                case "newuser":
                    using (var dialog = new NewUserDialog())
                    {
                        dialog.pIsVerify = isVerify;
                        // Item order matters: the PC name sits at index 0 and DOMAIN_NAME_INPUT
                        // comes after it, so SelectedIndex 0 preselects the PC name.
                        dialog.cbx_Domain.Items.Add(Environment.MachineName);
                        dialog.cbx_Domain.Items.Add(UIUtil.DOMAIN_NAME_INPUT);
                        dialog.cbx_Domain.SelectedIndex = 0;
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // If the second entry is chosen and CORP is typed, this gives
                            // domain=CORP; otherwise it gives the combo text, such as the PC name.
                            var domain = UIUtil.IsDomainNameInput(dialog.cbx_Domain.Text) ? dialog.textBox_domain.Text : dialog.cbx_Domain.Text;
                            // The fields are read here, after ShowDialog returns, but before the
                            // using block disposes the dialog.
                            Console.WriteLine("user={0}", dialog.textBox_UserName.Text);
                            Console.WriteLine("domain={0}", domain);
                            Console.WriteLine("shikibetsushi={0}", dialog.textBox_Shikibetsushi.Text);
                        }
                    }
                    return 0;

                case "pin":
                    using (var dialog = new ChangePINDialog())
                    {
                        dialog.pIsVerify = isVerify;
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            // The PIN is printed as entered, with no masking.
                            Console.WriteLine("pin={0}", dialog.pPIN);
                        }
                    }
                    return 0;

                case "name":
                    using (var dialog = new ChangeShikibetsushiDialog())
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            Console.WriteLine("shikibetsushi={0}", dialog.pShikibetsushi);
                        }
                    }
                    return 0;

                case "log":
                    using (var dialog = new LogSetting())
                    {
                        dialog.ShowDialog();
                    }
                    return 0;

                case "usb":
                    using (var dialog = new USBPortLockerMainForm())
                    {
                        dialog.ShowDialog();
                    }
                    return 0;
            }

            // This is reached for an empty argument list and for any first argument that differs
            // from the cases, including one that differs only in case.
            Console.Error.WriteLine("usage: TALVAVANOCTPASS.Example.exe notify|newuser|pin|name|log|usb [verify]");
            return 1;
        }
    }
}
