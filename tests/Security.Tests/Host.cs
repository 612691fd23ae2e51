using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// What the tests share: folders of their own, copies of the registry seed in stubs/, and
    /// the built programs started under mono. This process's own registry is a copy of the seed,
    /// set before the first registry call.
    /// </summary>
    static class Host
    {
        public const string LogFolder = @"C:\ZenveTo\おくとパス\LOG\";
        public static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
        public static readonly string Values = @"LocalMachine/software/zenveto/おくとパス/values.xml";

        static Host()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry(NewFolder()));
            Environment.SetEnvironmentVariable("windir", @"C:\Windows");
        }

        /// <summary>
        /// A new empty folder, made the working directory, so the relative log folder lies in it.
        /// </summary>
        public static string NewFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "security-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Copies the seed to dir/reg and sets the given values (name, text as stored) in it.
        /// </summary>
        public static string Registry(string dir, params string[] nameValues)
        {
            var reg = Path.Combine(dir, "reg");
            var seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry");
            foreach (var file in Directory.GetFiles(seed, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(reg, file.Substring(seed.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var values = Path.Combine(reg, Values);
            var xml = File.ReadAllText(values);
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                xml = Regex.Replace(xml, "(name=\"" + nameValues[i] + "\"\\s+type=\"\\w+\">)[^<]*", "${1}" + nameValues[i + 1]);
            }
            File.WriteAllText(values, xml);
            return reg;
        }

        /// <summary>
        /// Starts a built program under mono in dir with the registry dir/reg, and ends it once its
        /// standard error holds until or ms have passed. Gives what it printed there; exitCode is
        /// null when it had to be ended.
        /// </summary>
        public static string Run(Type inProgram, string dir, string until, int ms, out int? exitCode)
        {
            var psi = new ProcessStartInfo("mono", "\"" + inProgram.Assembly.Location + "\"")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(dir, "reg");
            var err = new StringBuilder();
            using (var p = Process.Start(psi))
            {
                p.ErrorDataReceived += (s, e) => { lock (err) { err.AppendLine(e.Data); } };
                p.BeginErrorReadLine();
                var watch = Stopwatch.StartNew();
                while (!p.WaitForExit(100) && watch.ElapsedMilliseconds < ms)
                {
                    lock (err) { if (until != null && err.ToString().Contains(until)) break; }
                }
                exitCode = p.HasExited ? p.ExitCode : (int?)null;
                if (!p.HasExited)
                {
                    p.Kill();
                }
                p.WaitForExit();
            }
            return err.ToString();
        }

        /// <summary>
        /// The file's permission bits as ls shows them: read-only is "-r--r--r--".
        /// </summary>
        public static string Mode(string path)
        {
            var psi = new ProcessStartInfo("stat", "-c %A \"" + path + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                return p.StandardOutput.ReadToEnd().Trim();
            }
        }
    
        /// <summary>
        /// A private field of a form, such as a designer control.
        /// </summary>
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Runs act while a WinForms timer answers each form that it opens: a message box is closed
        /// and its text kept, any other form is handed to answer. Gives the texts in order.
        /// </summary>
        public static List<string> Answering(Action act, Action<Form> answer = null)
        {
            var messages = new List<string>();
            var seen = new HashSet<Form>();
            foreach (Form form in Application.OpenForms)
            {
                seen.Add(form);
            }
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var open = new List<Form>();
                    foreach (Form form in Application.OpenForms)
                    {
                        open.Add(form);
                    }
                    foreach (var form in open)
                    {
                        if (!form.Visible || !seen.Add(form)) continue;
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            messages.Add(Field<string>(form, "msgbox_text"));
                            form.Close();
                        }
                        else if (answer != null)
                        {
                            answer(form);
                        }
                    }
                };
                timer.Start();
                act();
            }
            return messages;
        }
    }
}
