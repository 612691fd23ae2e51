using TALVAVAN.OCTPASS.Misc;
namespace TALVAVAN.OCTPASS
{
    partial class NewUserDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.TextBox textBox_UserName;
        private System.Windows.Forms.Label label_UserName;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textBox_PWD;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox cbx_Domain;
        public System.Windows.Forms.Label label_Domain;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox textBox_PWD2;
        public System.Windows.Forms.TextBox textBox_Shikibetsushi;
        private System.Windows.Forms.Label lbl_Shikibetsushi;
        public System.Windows.Forms.TextBox textBox_PIN;
        private System.Windows.Forms.Label label_PIN;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox textBox_PIN2;
        public System.Windows.Forms.TextBox textBox_domain;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewUserDialog));
            this.textBox_UserName = new System.Windows.Forms.TextBox();
            this.label_UserName = new System.Windows.Forms.Label();
            this.label_Domain = new System.Windows.Forms.Label();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_PWD = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbx_Domain = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_PWD2 = new System.Windows.Forms.TextBox();
            this.textBox_Shikibetsushi = new System.Windows.Forms.TextBox();
            this.lbl_Shikibetsushi = new System.Windows.Forms.Label();
            this.textBox_PIN = new System.Windows.Forms.TextBox();
            this.label_PIN = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_PIN2 = new System.Windows.Forms.TextBox();
            this.textBox_domain = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox_UserName
            // 
            this.textBox_UserName.Location = new System.Drawing.Point(131, 221);
            this.textBox_UserName.Name = "textBox_UserName";
            this.textBox_UserName.Size = new System.Drawing.Size(149, 19);
            this.textBox_UserName.TabIndex = 0;
            // 
            // label_UserName
            // 
            this.label_UserName.Location = new System.Drawing.Point(67, 224);
            this.label_UserName.Name = "label_UserName";
            this.label_UserName.Size = new System.Drawing.Size(57, 12);
            this.label_UserName.TabIndex = 2;
            this.label_UserName.Text = "ユーザー名";
            this.label_UserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_Domain
            // 
            this.label_Domain.Location = new System.Drawing.Point(12, 305);
            this.label_Domain.Name = "label_Domain";
            this.label_Domain.Size = new System.Drawing.Size(112, 12);
            this.label_Domain.TabIndex = 3;
            this.label_Domain.Text = "PC名/ドメイン名";
            this.label_Domain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(124, 426);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 7;
            this.button_OK.TabStop = false;
            this.button_OK.Text = "追加";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(205, 426);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 8;
            this.button_Cancel.TabStop = false;
            this.button_Cancel.Text = "キャンセル";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(67, 253);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "パスワード";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_PWD
            // 
            this.textBox_PWD.Location = new System.Drawing.Point(131, 250);
            this.textBox_PWD.MaxLength = 127;
            this.textBox_PWD.Name = "textBox_PWD";
            this.textBox_PWD.PasswordChar = '*';
            this.textBox_PWD.Size = new System.Drawing.Size(149, 19);
            this.textBox_PWD.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.Location = new System.Drawing.Point(2, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(286, 204);
            this.label2.TabIndex = 6;
            this.label2.Text = resources.GetString("label2.Text");
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbx_Domain
            // 
            this.cbx_Domain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_Domain.FormattingEnabled = true;
            this.cbx_Domain.Location = new System.Drawing.Point(131, 302);
            this.cbx_Domain.Name = "cbx_Domain";
            this.cbx_Domain.Size = new System.Drawing.Size(149, 20);
            this.cbx_Domain.TabIndex = 3;
            this.cbx_Domain.SelectedIndexChanged += new System.EventHandler(this.cbx_Domain_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 275);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(124, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "(念のためもう一度入力)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_PWD2
            // 
            this.textBox_PWD2.Location = new System.Drawing.Point(131, 272);
            this.textBox_PWD2.Name = "textBox_PWD2";
            this.textBox_PWD2.PasswordChar = '*';
            this.textBox_PWD2.Size = new System.Drawing.Size(149, 19);
            this.textBox_PWD2.TabIndex = 2;
            // 
            // textBox_Shikibetsushi
            // 
            this.textBox_Shikibetsushi.ImeMode = System.Windows.Forms.ImeMode.On;
            this.textBox_Shikibetsushi.Location = new System.Drawing.Point(131, 353);
            this.textBox_Shikibetsushi.MaxLength = 40;
            this.textBox_Shikibetsushi.Name = "textBox_Shikibetsushi";
            this.textBox_Shikibetsushi.Size = new System.Drawing.Size(149, 19);
            this.textBox_Shikibetsushi.TabIndex = 4;
            // 
            // lbl_Shikibetsushi
            // 
            this.lbl_Shikibetsushi.Location = new System.Drawing.Point(22, 356);
            this.lbl_Shikibetsushi.Name = "lbl_Shikibetsushi";
            this.lbl_Shikibetsushi.Size = new System.Drawing.Size(102, 12);
            this.lbl_Shikibetsushi.TabIndex = 10;
            this.lbl_Shikibetsushi.Text = "識別子(氏名など)";
            this.lbl_Shikibetsushi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_PIN
            // 
            this.textBox_PIN.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_PIN.Location = new System.Drawing.Point(131, 376);
            this.textBox_PIN.MaxLength = 20;
            this.textBox_PIN.Name = "textBox_PIN";
            this.textBox_PIN.PasswordChar = '*';
            this.textBox_PIN.Size = new System.Drawing.Size(149, 19);
            this.textBox_PIN.TabIndex = 5;
            // 
            // label_PIN
            // 
            this.label_PIN.Location = new System.Drawing.Point(67, 380);
            this.label_PIN.Name = "label_PIN";
            this.label_PIN.Size = new System.Drawing.Size(57, 12);
            this.label_PIN.TabIndex = 12;
            this.label_PIN.Text = "PIN";
            this.label_PIN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 404);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(124, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "(念のためもう一度入力)";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_PIN2
            // 
            this.textBox_PIN2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox_PIN2.Location = new System.Drawing.Point(131, 401);
            this.textBox_PIN2.MaxLength = 20;
            this.textBox_PIN2.Name = "textBox_PIN2";
            this.textBox_PIN2.PasswordChar = '*';
            this.textBox_PIN2.Size = new System.Drawing.Size(149, 19);
            this.textBox_PIN2.TabIndex = 6;
            // 
            // textBox_domain
            // 
            this.textBox_domain.Location = new System.Drawing.Point(131, 326);
            this.textBox_domain.MaxLength = 127;
            this.textBox_domain.Name = "textBox_domain";
            this.textBox_domain.Size = new System.Drawing.Size(149, 19);
            this.textBox_domain.TabIndex = 14;
            // 
            // NewUserDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 455);
            this.Controls.Add(this.textBox_domain);
            this.Controls.Add(this.textBox_PIN2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label_PIN);
            this.Controls.Add(this.textBox_PIN);
            this.Controls.Add(this.textBox_Shikibetsushi);
            this.Controls.Add(this.lbl_Shikibetsushi);
            this.Controls.Add(this.textBox_PWD2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbx_Domain);
            this.Controls.Add(this.textBox_PWD);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.label_Domain);
            this.Controls.Add(this.label_UserName);
            this.Controls.Add(this.textBox_UserName);
            this.Controls.Add(this.label2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NewUserDialog";
            this.Opacity = 0.9999999999999999;
            this.Text = "おくとパスBusiness 新規ユーザー追加";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
