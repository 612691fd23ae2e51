/*
 * Polls every 500 ms on a WinForms timer and asks Watch to lock the workstation unless SafetyLogin
 * is 1. Session lock and unlock notifications from WTS stop and restart the timer, so no polling
 * happens while the session is locked. The notification registration is undone when the form
 * closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OctpassLockWorkStation
{
    public class Waiting : Form
    {
        [DllImport("WtsApi32.dll")]
        static extern bool WTSRegisterSessionNotification(IntPtr hWnd, [MarshalAs(UnmanagedType.U4)] int dwFlags);
        [DllImport("WtsApi32.dll")]
        static extern bool WTSUnRegisterSessionNotification(IntPtr hWnd);

        /// <summary>
        /// WTS message and event codes matched in WndProc; NOTIFY_FOR_THIS_SESSION limits
        /// notifications to the current session.
        /// </summary>
        private const int WM_WTSSESSION_CHANGE = 0x02b1;
        private const int WTS_SESSION_LOCK = 0x7;
        private const int WTS_SESSION_UNLOCK = 0x8;
        private const int NOTIFY_FOR_THIS_SESSION = 0;
        Watch cls;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmr;

        public Waiting()
        {
            InitializeComponent();
            cls = new Watch();
            tmr.Enabled = true;
            // Reading Handle creates the window, which it needs in order to receive
            // WM_WTSSESSION_CHANGE messages.
            WTSRegisterSessionNotification(this.Handle, NOTIFY_FOR_THIS_SESSION);
            this.Closed += (sender, args) => WTSUnRegisterSessionNotification(this.Handle);
        }
        private void tmr_Tick(object sender, EventArgs e)
        {
            // The 200 ms sleep runs on the UI thread, so message handling is delayed on each tick.
            System.Threading.Thread.Sleep(200);
            int v = Registory.GetSafetyLogin();
            // A SafetyLogin value of 1 skips locking for this tick; any other value, including the
            // default 0 for a missing key, goes on to Watch.
            if (v == 1) return;
            cls.WorkStationLock();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_WTSSESSION_CHANGE)
            {
                int param = m.WParam.ToInt32();
                switch (param)
                {
                    case WTS_SESSION_LOCK:
                        // Stopping the timer while the session is locked avoids repeated lock
                        // attempts until an unlock turns it back on.
                        tmr.Enabled = false;
                        break;
                    case WTS_SESSION_UNLOCK:
                        tmr.Enabled = true;
                        break;
                }
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            tmr.Enabled = false;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmr
            // 
            this.tmr.Interval = 500;
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // Waiting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "Waiting";
            this.Text = "Waiting";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
