/*
 * Appends session events to monthly source files in a local LOG folder and merges them into
 * matching CSV files, locally and, when configured, in a per-PC folder on a log server. The
 * session-log methods write one line to the current yyyyMM.dll source and then call Merge at once,
 * while the form's timer calls Merge repeatedly. Merge appends only text not yet copied to each
 * CSV and then deletes the source. The length dictionaries and the failed-delete list carry state
 * between calls, so one instance serves the timer and the event handlers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;

namespace OctopassLogMerge.Misc
{
    public class Log
    {
        /// <summary>
        /// Shift_JIS is used for every source, CSV and settings-file read and write, so the bytes
        /// match across all of them.
        /// </summary>
        private Encoding enc = Encoding.GetEncoding("Shift_JIS");
        private readonly string localLogFolder;
        /// <summary>
        /// Server root from the settings file joined with pcName; it stays empty while no usable
        /// root is configured.
        /// </summary>
        private string serverLogFolder;
        private readonly string serverLogSettingFile;
        /// <summary>
        /// Last-write time of the settings file when it was last read; DateTime.MinValue forces a
        /// re-read on the next merge.
        /// </summary>
        private DateTime serverSettingFileDateTime;
        private readonly string pcName;

        /// <summary>
        /// そめプロセスで削除出来なかった事で、削除をしないファイルのリスト
        /// </summary>
        private List<string> deleteNgTempFiles;

        /// <summary>
        /// Characters of each kept source already appended to the local and the server CSV, so a
        /// source that stays is merged again only from where it was left.
        /// </summary>
        private Dictionary<string, int> localMergedLength = new Dictionary<string, int>();
        private Dictionary<string, int> serverMergedLength = new Dictionary<string, int>();

        #region Constructors

        public Log()
        {
            #region setあお

            var winFolder = Environment.ExpandEnvironmentVariables("%windir%");
            // Takes the drive letter of %windir%, so with Windows on C: the folder starts at C:\;
            // the trailing backslash lets the settings file name be appended directly.
            localLogFolder = string.Format("{0}:\\ZenveTo\\おくとパス\\LOG\\", winFolder.Substring(0, 1));
            serverLogFolder = string.Empty;
            serverLogSettingFile = localLogFolder + "logserver.csv";
            serverSettingFileDateTime = DateTime.MinValue;
            pcName = Environment.MachineName;

            #endregion

            // Files that failed to delete are not deleted again for the rest of the process; only
            // their new text is merged on later ticks.
            deleteNgTempFiles = new List<string>();
        }

        #endregion

        #region Public Methods

        public void SessionSessionSwitchLog()
        {
            var currentTime = DateTime.Now;
            // The source name is the month as yyyyMM plus .dll, which Merge's ??????.dll pattern
            // picks up.
            var logFileNameLocal = string.Format("{0}.dll", currentTime.ToString("yyyyMM"));
            var fileFullPath = Path.Combine(localLogFolder, logFileNameLocal);
            var eventName = "ロック";
            // Seven fields: time, user, event name, an empty field, PC name and two empty fields.
            var logFormat = "{0},{1},{2},,{3},,";
            var csv = string.Format(logFormat, currentTime.ToString("yyyy/MM/dd HH:mm:ss"), Environment.UserName, eventName, pcName);
            // Created first because an appending StreamWriter creates the file but not its folder.
            Directory.CreateDirectory(localLogFolder);
            using (var sw = new StreamWriter(fileFullPath, true, enc))
            {
                sw.WriteLine(csv);
            }

            // Merges at once rather than waiting for the timer, so the entry reaches the CSV even
            // if the process ends soon after. A failed merge is left to the timer's next tick, so
            // no exception leaves the system event handler.
            try { Merge(); } catch (Exception) { }
        }

        /// <summary>
        /// ログオフとシャットダウンのログ
        /// </summary>
        /// <param name="enm"></param>
        public void SessionEndingLog(SessionEndReasons enm)
        {
            var currentTime = DateTime.Now;
            var logFileNameLocal = string.Format("{0}.dll", currentTime.ToString("yyyyMM"));
            var fileFullPath = Path.Combine(localLogFolder, logFileNameLocal);
            var eventName = string.Empty;
            // Any other end reason leaves eventName empty, so the line is still written with a
            // blank event field.
            if (enm == SessionEndReasons.Logoff) { eventName = "ログオフ"; }
            else if (enm == SessionEndReasons.SystemShutdown) { eventName = "シャットダウン"; }
            var logFormat = "{0},{1},{2},,{3},,";

            // Same seven-field layout as the lock entry, so both events merge into one CSV.
            var csv = string.Format(
                logFormat,
                currentTime.ToString("yyyy/MM/dd HH:mm:ss"),
                Environment.UserName,
                eventName,
                pcName);
            Directory.CreateDirectory(localLogFolder);
            using (var sw = new StreamWriter(fileFullPath, true, enc))
            {
                sw.WriteLine(csv);
            }

            try { Merge(); } catch (Exception) { }
        }

        public Log.MergeResult Merge()
        {
            #region process

            // Ensures the folder exists so GetFiles below does not throw on a first run.
            if (!Directory.Exists(localLogFolder))
            {
                Directory.CreateDirectory(localLogFolder);
            }

            var canMergeServerLog = false;
            var deleteFlg = false;
            // Only the yyyyMM.dll sources match; the CSVs in the same folder are skipped by the
            // .dll pattern.
            var targetFiles = Directory.GetFiles(localLogFolder, "??????.dll");
            // With no source, it returns before the settings file is read, so nothing is created
            // or changed.
            if (!targetFiles.Any())
            {
                return MergeResult.NonTargetFile;
            }

            // Without a settings file, sources are merged only locally and deleted right away,
            // since no server merge is pending.
            if (!File.Exists(serverLogSettingFile))
            {
                deleteFlg = true;
            }

            #region log server setteting file

            if (File.Exists(serverLogSettingFile))
            {
                // The settings are re-read only when the file's last-write time changes or the root
                // was missing; otherwise the cached serverLogFolder is reused.
                if (serverSettingFileDateTime != File.GetLastWriteTime(serverLogSettingFile))
                {
                    // Cleared before reading, so a settings file without a usable root leaves
                    // server merging off.
                    serverLogFolder = string.Empty;
                    serverSettingFileDateTime = File.GetLastWriteTime(serverLogSettingFile);
                    var setting = string.Empty;
                    using (var styRead = new StreamReader(serverLogSettingFile, enc))
                    {
                        // Only the first line is read; a null from an empty file becomes an empty
                        // string before splitting.
                        setting = styRead.ReadLine();
                    }

                    var split = (setting ?? string.Empty).Split(',');
                    if (split.Any())
                    {
                        // The root is the first comma field, e.g. a line R,x makes R the root and
                        // R joined with the machine name the server folder.
                        var rootFolder = split.First();
                        if (!string.IsNullOrEmpty(rootFolder))
                        {
                            #region folder and file make

                            serverLogFolder = Path.Combine(rootFolder, pcName);

                            // The PC subfolder is made only when the root exists. Otherwise
                            // canMergeServerLog stays false, the sources are kept for a later
                            // server merge and the settings are read again on the next merge.
                            if (Directory.Exists(rootFolder) && !Directory.Exists(serverLogFolder))
                            {
                                Directory.CreateDirectory(serverLogFolder);
                            }
                            else if (!Directory.Exists(rootFolder))
                            {
                                serverSettingFileDateTime = DateTime.MinValue;
                            }

                            #endregion
                        }
                    }
                }

                // Checked on every merge, even when the settings were cached, so a server folder
                // that disappears turns the server merge off for this call; an empty path also
                // gives false.
                canMergeServerLog = Directory.Exists(serverLogFolder);
                // A settings file naming no root counts as local-only, so sources are deleted
                // after the local merge.
                if (string.IsNullOrEmpty(serverLogFolder))
                {
                    deleteFlg = true;
                }
            }

            #endregion

            foreach (var fileNameFullPath in targetFiles)
            {
                // TryGetValue leaves it at 0 for a source not yet recorded, so that source's whole
                // text is appended.
                int mergedLength;

                #region Get All File Text

                string allText;
                using (var sr = new StreamReader(fileNameFullPath, enc))
                {
                    // The whole source is read on each merge; below, only the part past the
                    // recorded length is written.
                    allText = sr.ReadToEnd();
                }

                #endregion

                // The CSV keeps the source's base name, so yyyyMM.dll is appended to yyyyMM.csv.
                var fileName = Path.GetFileNameWithoutExtension(fileNameFullPath) + ".csv";

                if (canMergeServerLog)
                {
                    var mergeFilePath = Path.Combine(serverLogFolder, fileName);
                    if (File.Exists(mergeFilePath))
                    {
                        // The CSV stays read-only between merges, so the attribute is cleared
                        // before appending and set again after.
                        File.SetAttributes(mergeFilePath, FileAttributes.Normal);
                    }

                    #region add log

                    using (var sw = new StreamWriter(mergeFilePath, true, enc))
                    {
                        serverMergedLength.TryGetValue(fileNameFullPath, out mergedLength);
                        // If 120 characters were copied before and the source now holds 150,
                        // Substring(120) writes only the last 30.
                        sw.Write(allText.Substring(mergedLength));
                    }
                    // Records the full length read, so the next merge resumes from here; the
                    // record is removed only when the source is deleted.
                    serverMergedLength[fileNameFullPath] = allText.Length;

                    #endregion

                    File.SetAttributes(mergeFilePath, FileAttributes.ReadOnly);

                    // Once a source reaches the server, the flag stays set for this and every
                    // later source in the loop.
                    deleteFlg = true;
                }

                #region local csv file

                // The local CSV is appended whether or not the server merge ran, and it has its
                // own length record.
                var localCsvFilePath = Path.Combine(localLogFolder, fileName);
                if (File.Exists(localCsvFilePath))
                {
                    File.SetAttributes(localCsvFilePath, FileAttributes.Normal);
                }

                #region add log (local csv file)

                using (var sw = new StreamWriter(localCsvFilePath, true, enc))
                {
                    localMergedLength.TryGetValue(fileNameFullPath, out mergedLength);
                    sw.Write(allText.Substring(mergedLength));
                }
                localMergedLength[fileNameFullPath] = allText.Length;

                #endregion

                File.SetAttributes(localCsvFilePath, FileAttributes.ReadOnly);

                #endregion

                #region delete

                // A source is deleted only when it is local-only or has reached the server, and
                // not after an earlier failed delete; a kept source goes on growing and is merged
                // piece by piece.
                if (deleteFlg && !deleteNgTempFiles.Contains(fileNameFullPath))
                {
                    try
                    {
                        File.Delete(fileNameFullPath);
                        // The length records go with the file, so a new source of the same name is
                        // copied from its start.
                        localMergedLength.Remove(fileNameFullPath);
                        serverMergedLength.Remove(fileNameFullPath);
                    }
                    catch (Exception)
                    {
                        // こっちでは削除出来なかった場合は削除するリストに入れる
                        deleteNgTempFiles.Add(fileNameFullPath);
                    }
                }

                #endregion
            }

            // Success is returned even when a delete failed.
            return MergeResult.Success;

            #endregion
        }

        #endregion

        #region Ennnum

        /// <summary>
        /// Merge's outcome; the callers in these files ignore it.
        /// </summary>
        public enum MergeResult
        {
            /// <summary> 対象となるファイルが存在しなかった場合 </summary>
            NonTargetFile,
            /// <summary> マージに成功した場合 </summary>
            Success,
        }

        #endregion
    }
}
