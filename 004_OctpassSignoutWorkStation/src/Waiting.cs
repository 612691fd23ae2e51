/*
 * Hosts a 500 ms timer, and each tick decides whether to force a sign-out. One Watch instance is
 * created in the constructor and reused on every tick.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using OctpassSignoutWorkStation.Codes;

namespace OctpassSignoutWorkStation
{
    public partial class Waiting : Form
    {
        private Watch cls = null;

        public Waiting()
        {
            InitializeComponent();
            cls = new Watch();
            tmr.Enabled = true;
        }

        /// <summary>
        /// 監視処理（本処理）
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e)
        {
            //"おくとパス"が安全確認必須の場合は何もしない
            int safety_login = Registory.GetSafetyLogin();
            // The setting is read again on every tick, so a change in the registry takes effect
            // within one interval.
            if (safety_login == (int)SafetyLogons.Safety)
            {
                return;
            }

            //"OCTPASSMaint"が起動しているとき
            System.Diagnostics.Process[] process = System.Diagnostics.Process.GetProcessesByName("OCTPASSMaint");
            // A running OCTPASSMaint process skips this tick's sign-out.
            if (process.Any())
            {
                return;
            }

            cls.SignoutWorkStation();
        }
    }
}
