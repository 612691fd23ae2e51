/*
 * Settings window for the log folders. It shows the local log folder as read-only text and lets
 * the user choose, clear and save a server folder. The server path is stored as the first field of
 * a one-line CSV file in the local log folder, written as "path,," and read back up to the first
 * comma when the form loads. Nothing reaches the file until the close button passes its checks.
 */
namespace TALVAVAN.OCTPASS
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    public class LogSetting : BaseForm
    {
        private IContainer components;
        private Label label1;
        private Label label2;
        private TextBox txt_Server;
        private Button btn_fbd;
        private Button btn_close;
        private TextBox txt_Local;
        private FolderBrowserDialog fbd;
        private Button btn_clear;
        /// <summary>
        /// The settings file is written and read with this same encoding, so the saved path comes
        /// back unchanged.
        /// </summary>
        private Encoding enc = Encoding.GetEncoding("Shift_JIS");

        public LogSetting()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only clears the box. Pressing close then saves an empty server folder.
        /// </summary>
        private void btn_clear_Click(object sender, EventArgs e)
        {
            this.txt_Server.Text = string.Empty;
        }

        /// <summary>
        /// The checks apply only to a non-empty path. An empty box skips them and writes ",," to
        /// the file. Any failed check shows a message and returns before the file is touched, and
        /// the form stays open.
        /// </summary>
        private void btn_close_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txt_Server.Text))
            {
                string text;
                if (!Directory.Exists(this.txt_Server.Text))
                {
                    text = string.Format("{0}\n存在しないフォルダです。", this.txt_Server.Text);
                    MessageBox.Show(text);
                    return;
                }
                if (this.IsEmojiInclude(this.txt_Server.Text))
                {
                    text = string.Format("{0}\n絵文字が含まれたフォルダを指定できません", this.txt_Server.Text);
                    MessageBox.Show(text);
                    return;
                }
                // The setting is read back only up to the first comma, here and in the log merge,
                // so a folder with a comma could not be read back.
                if (this.txt_Server.Text.Contains(","))
                {
                    text = string.Format("{0}\nカンマ「,」が含まれたフォルダを指定できません", this.txt_Server.Text);
                    MessageBox.Show(text);
                    return;
                }
            }
            // Example: D:\logs is saved as "D:\logs,," so the file keeps three fields, and the two
            // after the server path are empty.
            string str3 = string.Format("{0},{1},{2}", this.txt_Server.Text, string.Empty, string.Empty);
            // Passing false for append replaces the file, so it only ever holds the latest
            // setting.
            using (StreamWriter writer = new StreamWriter(this.GetSettingFileName(), false, this.enc))
            {
                writer.WriteLine(str3);
            }
            base.Close();
        }

        private void btn_fbd_Click(object sender, EventArgs e)
        {
            if (this.fbd.ShowDialog() == DialogResult.OK)
            {
                this.txt_Server.Text = this.fbd.SelectedPath;
            }
        }

        /// <summary>
        /// The log folder sits at the root of the drive that holds Windows. With windir C:\Windows
        /// it resolves to C:\ZenveTo\おくとパス\LOG.
        /// </summary>
        private string GetLocalLogPath()
        {
            string environmentVariable = System.Environment.GetEnvironmentVariable("windir");
            return Path.Combine(Directory.GetDirectoryRoot(environmentVariable), @"ZenveTo\おくとパス\LOG");
        }

        private string GetSettingFileName()
        {
            string localLogPath = this.GetLocalLogPath();
            return Path.Combine(localLogPath, "logserver.csv");
        }

        /// <summary>
        /// Flags any UTF-16 surrogate, which covers every character outside the Basic Multilingual
        /// Plane, not only emoji.
        /// </summary>
        private bool IsEmojiInclude(string str)
        {
            foreach (char ch in str)
            {
                if (char.IsSurrogate(ch))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The local path is always shown. The server box is filled only if the settings file
        /// exists, and it gets the text before the first comma of the file's first line.
        /// </summary>
        private void LogSetting_Load(object sender, EventArgs e)
        {
            this.txt_Local.Text = this.GetLocalLogPath();
            string settingFileName = this.GetSettingFileName();
            if (File.Exists(settingFileName))
            {
                using (StreamReader reader = new StreamReader(settingFileName, this.enc))
                {
                    string server = reader.ReadLine();
                    server = server.Split(new char[] { ',' }).First<string>();
                    this.txt_Server.Text = server;
                }
            }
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
            this.label1 = new Label();
            this.label2 = new Label();
            this.txt_Server = new TextBox();
            this.btn_fbd = new Button();
            this.btn_close = new Button();
            this.txt_Local = new TextBox();
            this.fbd = new FolderBrowserDialog();
            this.btn_clear = new Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x4f, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ローカル保存先";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(13, 0x3a);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x47, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "サーバ保存先";
            this.txt_Server.Location = new Point(0x1c, 0x4a);
            this.txt_Server.Name = "txt_Server";
            this.txt_Server.Size = new Size(0xce, 0x13);
            this.txt_Server.TabIndex = 2;
            this.btn_fbd.Location = new Point(240, 0x48);
            this.btn_fbd.Name = "btn_fbd";
            this.btn_fbd.Size = new Size(0x2d, 0x17);
            this.btn_fbd.TabIndex = 3;
            this.btn_fbd.Text = "参照";
            this.btn_fbd.UseVisualStyleBackColor = true;
            this.btn_fbd.Click += new EventHandler(this.btn_fbd_Click);
            this.btn_close.Location = new Point(0xc5, 0x65);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new Size(0x59, 0x17);
            this.btn_close.TabIndex = 4;
            this.btn_close.Text = "閉じる";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new EventHandler(this.btn_close_Click);
            this.txt_Local.Location = new Point(0x1c, 0x1c);
            this.txt_Local.Name = "txt_Local";
            this.txt_Local.ReadOnly = true;
            this.txt_Local.Size = new Size(0xce, 0x13);
            this.txt_Local.TabIndex = 1;
            this.fbd.ShowNewFolderButton = false;
            this.btn_clear.Location = new Point(0x66, 0x65);
            this.btn_clear.Name = "btn_clear";
            this.btn_clear.Size = new Size(0x59, 0x17);
            this.btn_clear.TabIndex = 5;
            this.btn_clear.Text = "保存先クリア";
            this.btn_clear.UseVisualStyleBackColor = true;
            this.btn_clear.Click += new EventHandler(this.btn_clear_Click);
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x12a, 0x88);
            base.Controls.Add(this.btn_clear);
            base.Controls.Add(this.txt_Local);
            base.Controls.Add(this.btn_close);
            base.Controls.Add(this.btn_fbd);
            base.Controls.Add(this.txt_Server);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Name = "LogSetting";
            base.Opacity = 0.9999999999999999;
            this.Text = "ログ設定";
            base.Load += new EventHandler(this.LogSetting_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
