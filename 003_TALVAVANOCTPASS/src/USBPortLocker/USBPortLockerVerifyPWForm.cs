/*
 * Shows a fixed-size, topmost box that asks for the password a second time. btnOK and btnCancel
 * close it through their DialogResult, and Enter and Escape are mapped to them. The form compares
 * nothing itself: after an OK the caller reads GetInputPassWord and does the check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace USBPortLocker
{
	/// <summary>
	/// USBロックのパスワード確認画面です。
	/// </summary>
	public class USBPortLockerVerifyPWForm : System.Windows.Forms.Form
	{
		////////////////////////////////////////
		#region フォーム部品
		
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtPass;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion // フォーム部品
		
		////////////////////////////////////////
		#region Designer にて作成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで変更しないで
		/// ください。
		/// </summary>
		private void InitializeComponent()
		{
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(11, 66);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(107, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(124, 66);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(107, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtPass
            // 
            this.txtPass.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPass.Location = new System.Drawing.Point(11, 32);
            this.txtPass.MaxLength = 20;
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(220, 19);
            this.txtPass.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(207, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "確認のため、もう一度入力してください。";
            // 
            // USBPortLockerVerifyPWForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(248, 103);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtPass);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "USBPortLockerVerifyPWForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "パスワード確認";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion // Designer にて作成されたコード
		
		/// <summary>
		/// デフォルト コンストラクタ
		/// </summary>
		public USBPortLockerVerifyPWForm()
		{
			// This builds the controls and sets AcceptButton and CancelButton, so Enter and Escape
			// already close the form with no handler.
			InitializeComponent();
		}
		
		/// <summary>
		/// 確認のため入力されたパスワードを返す
		/// </summary>
		public string GetInputPassWord()
		{
			// This gives the real text, not the asterisks, and at most 20 characters because of
			// MaxLength; an empty box gives the empty string.
			return txtPass.Text;
		}
	}
}
