/*
 * Form whose ten-second timer runs the periodic merge: each tick calls Log.Merge and then counts
 * toward a forced garbage collection.
 */
using System;
using System.Windows.Forms;

using OctopassLogMerge.Misc;

namespace OctopassLogMerge.Forms
{
    public partial class Main : Form
    {
        private bool isTimerExecuting;
        private Log log;
        private int refleshCount;

        #region Constructors

        public Main(Log obj)
        {
            InitializeComponent();
            log = obj;
            isTimerExecuting = false;
            refleshCount = 0;
        }

        #endregion

        #region Events

        /// <summary>
        /// The flag skips a tick that arrives while a merge is still running; a merge exception is
        /// dropped so the timer keeps going, and finally clears the flag either way.
        /// </summary>
        private void tmr_Tick(object sender, EventArgs e)
        {
            if (isTimerExecuting)
            {
                return;
            }

            isTimerExecuting = true;

            try
            {
                log.Merge();
                ForceGC();
            }
            catch (Exception)
            {
            }
            finally
            {
                isTimerExecuting = false;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// ガーベージコレクション実行
        /// </summary>
        private void ForceGC()
        {
            // Runs only after a merge that did not throw; with ten-second ticks, a count past 60
            // forces a collection about every ten minutes, and the count restarts at 1.
            refleshCount++;
            if (refleshCount > 60)
            {
                refleshCount = 1;
                GC.Collect();
            }
        }

        #endregion
    }
}
