/*
 * Locks and unlocks USB storage from a small password form. Locking takes a password of six or
 * more characters, has it confirmed in a second dialog, encrypts it with AES4USBPortLocker and
 * stores the bytes as a binary value under HKLM. Unlocking accepts either master constant or a
 * password whose encryption matches the stored bytes, then overwrites the value with a single zero
 * byte. After either action, USBReg adjusts the USBSTOR entries, the buttons are refreshed from
 * the registry and the form closes. On load, the same registry value decides which of the two
 * buttons is enabled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using TALVAVAN.OCTPASS.Misc;
using TALVAVAN.OCTPASS;


namespace USBPortLocker
{
	/// <summary>
	/// USBPortLockerMainForm の概略の説明です。
	/// </summary>
	public class USBPortLockerMainForm : System.Windows.Forms.Form
	{
		////////////////////////////////////////
		#region レジストリ関係
		
		//USBロックに関するレジストリCアプリと共通
		private const string USBLOCK_REG_PATH = "SOFTWARE\\ZenveTo\\おくとパス";
		/// <summary>
		/// Under this value name, a missing value or a single zero byte means unlocked; any other
		/// bytes are the encrypted lock password.
		/// </summary>
		private const string USBLOCK_REG_KEY = "AuthSeed3";

		//マスターパスワード(CアプリもC#アプリも同じものを使う)
		private const string MASTER_PASSWORD = "MASTER_PW_PLACEHOLD1";
		/// <summary>
		/// PassCheck accepts either master constant before it reads the registry, so they unlock
		/// whatever password was stored.
		/// </summary>
		private const string MASTER_PASSWORD2 = "MASTER_PW_PLACEHOLD2";
		
		#endregion // レジストリ関係
		////////////////////////////////////////
		#region フォーム部品
		
		private System.Windows.Forms.Button btnEnable;
		private System.Windows.Forms.Button btnDisable;
		/// <summary>
		/// The designer sets MaxLength to 20, so lock passwords are 6 to 20 characters.
		/// </summary>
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
            this.btnEnable = new System.Windows.Forms.Button();
            this.btnDisable = new System.Windows.Forms.Button();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnEnable
            // 
            this.btnEnable.Location = new System.Drawing.Point(124, 66);
            this.btnEnable.Name = "btnEnable";
            this.btnEnable.Size = new System.Drawing.Size(107, 23);
            this.btnEnable.TabIndex = 5;
            this.btnEnable.Text = "USBロック解除";
            this.btnEnable.UseVisualStyleBackColor = true;
            this.btnEnable.Click += new System.EventHandler(this.btnEnable_Click);
            // 
            // btnDisable
            // 
            this.btnDisable.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDisable.Location = new System.Drawing.Point(11, 66);
            this.btnDisable.Name = "btnDisable";
            this.btnDisable.Size = new System.Drawing.Size(107, 23);
            this.btnDisable.TabIndex = 4;
            this.btnDisable.Text = "USBロック";
            this.btnDisable.UseVisualStyleBackColor = true;
            this.btnDisable.Click += new System.EventHandler(this.btnDisable_Click);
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
            this.label1.Text = "パスワードは、6文字以上入力してください。";
            // 
            // USBPortLockerMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(248, 103);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnEnable);
            this.Controls.Add(this.btnDisable);
            this.Controls.Add(this.txtPass);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "USBPortLockerMainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "USBロック";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.USBPortLockerMainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion // Designer にて作成されたコード
		
		////////////////////////////////////////
		#region 初期化処理
		
		/// <summary>
		/// デフォルト コンストラクタ
		/// </summary>
		public USBPortLockerMainForm()
		{
			//
			// フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
		
		private void USBPortLockerMainForm_Load(object sender, System.EventArgs e)
		{
			// Passing the unlocked flag enables only the button for the action that is currently
			// possible.
			BtnEnabledChanging(IsUSBStorageEnabled());
		}
		#endregion // 初期化処理
		
		////////////////////////////////////////
		#region ボタンのクリックで動作するド～ン
		
		/// <summary>
		/// USBロックボタンの押されたとき
		/// </summary>
		private void btnDisable_Click(object sender, System.EventArgs e)
		{
			string cInputed = "";
			string cRegPw = "";
			
			cInputed = txtPass.Text;

			// The length is checked before the confirmation dialog, so a short entry never opens
			// it.
			if (6 > cInputed.Length)
			{
				MessageBox.Show(this, "ﾊﾟｽﾜｰﾄﾞが短すぎます。6文字以上入力してください。", "USBロック", MessageBoxButtons.OK);
				return;
			}

            if (!StringUtil.IsHankaku(cInputed))
            {
                MessageBox.Show("半角文字で入力してください","確認");
                return;
            }
			
			//フォームを新規にインスタンス化して確認ダイアログを表示
			USBPortLockerVerifyPWForm fKakuninPW = new USBPortLockerVerifyPWForm();
			// The confirmation form is modal, and its typed text is read only when it closes with
			// OK.
			fKakuninPW.ShowDialog();
			if (DialogResult.OK == fKakuninPW.DialogResult)
			{
				cRegPw = fKakuninPW.GetInputPassWord();
				if (6 > cInputed.Length)
				{
					//入力文字列が短かいことは、あり得ない(上でエラーとなるはず)
					fKakuninPW.Dispose();
					return;
				}
			}
			else	//Cancel,すなわち確認画面でキャンセルされた.
			{
				fKakuninPW.Dispose();
				return;
			}
			// Disposal happens only after GetInputPassWord has been read, because that read needs
			// the form.
			fKakuninPW.Dispose();
			
			// A non-zero result means the two entries differ, so nothing is written to the
			// registry.
			if (0 != cInputed.CompareTo(cRegPw))
			{
				MessageBox.Show(this, "パスワードが違います。\nUSBﾎﾟｰﾄをﾛｯｸできません。", "USBロック", MessageBoxButtons.OK);
				return;
			}
			
			//入力文字列(この場合、cInputed=cRegPw)を暗号化する
			byte[] bInputed = EncryptUsbPassword(cInputed);
			// The ciphertext replaces any earlier value, which makes IsUSBStorageEnabled report
			// locked from now on.
			SetPassword4Reg(bInputed);
			
			txtPass.Text = "";
			
			// IsRealUSBSTOR is checked a second time after RegChangingRealFake, so the start value
			// is set only when that second check returns 1.
			if (0 == USBReg.IsRealUSBSTOR())
			{
				USBReg.RegChangingRealFake();
			}
			if (1 == USBReg.IsRealUSBSTOR())
			{
				USBReg.USBSTOR_Start_SetNotAvilable();
			}

			BtnEnabledChanging(IsUSBStorageEnabled());
			MessageBox.Show(this, "USBをロックしました。", "USBロック", MessageBoxButtons.OK);
			Close();
		}
		
		/// <summary>
		/// 出力許可ボタンの押されたとき
		/// </summary>
		private void btnEnable_Click(object sender, System.EventArgs e)
		{
			string cInputed = txtPass.Text;
			// The box is cleared before validation, so a failed unlock also leaves it empty,
			// unlike the lock path.
			txtPass.Text = "";
			
			if (0 >= cInputed.Length)
			{
				MessageBox.Show(this, "ﾊﾟｽﾜｰﾄﾞを入力してください。", "USBロック", MessageBoxButtons.OK);
				return;
			}

            if (!StringUtil.IsHankaku(cInputed))
            {
                MessageBox.Show("半角文字で入力してください","確認");
                return;
            }

			if (!PassCheck(cInputed))
			{
				MessageBox.Show(this, "ﾊﾟｽﾜｰﾄﾞが間違っています。", "USBロック", MessageBoxButtons.OK);
				return;
			}
			
			// This one-byte zero array is exactly the unlocked marker that IsUSBStorageEnabled
			// tests for.
			byte[] bPassWord = new byte[1];
			bPassWord[0] = 0;
			SetPassword4Reg(bPassWord);

			if (0 == USBReg.IsRealUSBSTOR())
			{
				USBReg.RegChangingRealFake();
			}
			if (1 == USBReg.IsRealUSBSTOR())
			{
				USBReg.USBSTOR_Start_SetAvilable();
			}
			BtnEnabledChanging(IsUSBStorageEnabled());
			MessageBox.Show(this, "USBのロックを解除しました。", "USBロック", MessageBoxButtons.OK);
			Close();
		}
		#endregion
		
		////////////////////////////////////////
		#region レジストリ操作関連
		
		/// <summary>
		/// ロック状態が有効か無効か返す。
		/// </summary>
		/// <returns>ロックされていない場合 true</returns>
		private Boolean IsUSBStorageEnabled()
		{
			Microsoft.Win32.RegistryKey rkKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(USBLOCK_REG_PATH, true);
			if (rkKey == null)
			{
				return true;
			}
			
			byte[] bPass = ((byte[])rkKey.GetValue(USBLOCK_REG_KEY));
			rkKey.Close();
			
			//値がまだない場合もロックされていない
			return (null == bPass) || ((1 == bPass.Length) && (0 == bPass[0]));
		}
		
		/// <summary>
		/// 開放ボタン、ロックボタンの有効無効を切り替え
		/// </summary>
		/// <param name="b">ロックされていない場合 true</param>
		private void BtnEnabledChanging(Boolean b)
		{
			// For example, when b is true (unlocked), only the lock button is usable.
			btnEnable.Enabled = !b;
			btnDisable.Enabled = b;
		}

		/// <summary>
		/// パスワードが正しいか判定して結果を返す。
		/// </summary>
		/// <param name="pw">判定するパスワード</param>
		/// <returns>正しい場合のみ true</returns>
		private Boolean PassCheck(string pw)
		{
			// 判定結果
			bool bRet = true;

			//マスターパスワードなら、無条件にOK
			if (0 == pw.CompareTo(MASTER_PASSWORD))
			{
				return bRet;
			}
			if (0 == pw.CompareTo(MASTER_PASSWORD2))
			{
				return bRet;
			}

			// レジストリに保存されていたデータを得る
			byte[] bRegPw = GetPassword4Reg();
			// A missing value means no password was ever stored, so only the master constants
			// could have passed.
			if(null == bRegPw)
			{
				bRet = false;
			}
			else
			{
				// 渡されたパスワードを暗号化する
				byte[] bPN2 = EncryptUsbPassword(pw);
				// 渡されたパスワード長さ取得
				int len = bPN2.Length;						
				// レジストリから取得したパスワードとの長さ確認
				if (bRegPw.Length != len)					
				{
					bRet = false;
				}
				else
				{
					// レジストリから取得したパスワードと暗号化された
					// パスワードを1バイトずつ比較
					for (int i = 0; i < len; ++i)			
					{
						//一つでも違ったら間違い
						if (bPN2[i] != bRegPw[i])
						{
							bRet = false;
							break;
						}
					}
				}
			}
			return bRet;
		}
		
		/// <summary>
		/// パスワードを暗号化して返す
		/// </summary>
		/// <param name="pw">暗号化するパスワード</param>
		/// <returns>暗号化したパスワード</returns>
		private Byte[] EncryptUsbPassword(string pw)
		{
			// 暗号用プロバイダを初期化
			AES4USBPortLocker.setKey(AES4USBPortLocker.cryptKey);
			
			// Shift_JIS turns the text into bytes, and this must match on both the lock and unlock
			// paths for the byte comparison to succeed.
			System.Text.Encoding theEncord = System.Text.Encoding.GetEncoding("Shift_JIS");
			
			// 暗号化するパスワードをバイト配列化
			byte[] pwDest = theEncord.GetBytes(pw);
			// 暗号化したパスワードのバイト型配列作成
			byte[] encPw = new byte[AES4USBPortLocker.getEncryptionBufferSize(pwDest.Length)];
			
			// 暗号化
			AES4USBPortLocker.getEncryption(pwDest, pwDest.Length, encPw);

			return encPw;
		}

		/// <summary>
		/// レジストリよりパスワード取得
		/// </summary>
		/// <returns>レジストリに保存されたパスワード</returns>
		/// <exception cref="NullReferenceException">レジストリを読み込めない場合</exception>
		private Byte[] GetPassword4Reg()
		{
			Microsoft.Win32.RegistryKey rkKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(USBLOCK_REG_PATH, true);
			if(null == rkKey)
			{
				// A missing key throws here, whereas a missing value returns null to the caller.
				throw new NullReferenceException("レジストリが用意されていません。");
			}
			
			byte[] bRegPw = (byte[])rkKey.GetValue(USBLOCK_REG_KEY);
			rkKey.Close();
			return bRegPw;
		}
		
		/// <summary>
		/// レジストリへパスワード設定(文字列)
		/// </summary>
		/// <param name="pw">設定するパスワード</param>
		private void SetPassword4Reg(string pw)
		{
			Microsoft.Win32.RegistryKey rkKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(USBLOCK_REG_PATH);
			if(null == rkKey)
			{
				return;
			}		
			
			rkKey.SetValue(USBLOCK_REG_KEY, pw);
			rkKey.Close();
		}

		/// <summary>
		/// レジストリへパスワード設定(バイナリ)
		/// </summary>
		/// <param name="pw">設定するパスワード</param>
		private void SetPassword4Reg(byte[] pw)
		{
			// CreateSubKey creates the path when it is absent, so the first lock works on a fresh
			// machine.
			Microsoft.Win32.RegistryKey rkKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(USBLOCK_REG_PATH);
			if(null == rkKey)
			{
				return;
			}		
			
			// The value is written as binary so that readers can cast GetValue to byte[].
			rkKey.SetValue(USBLOCK_REG_KEY, pw, Microsoft.Win32.RegistryValueKind.Binary);
			rkKey.Close();
		}
		#endregion // レジストリ操作関連

		/// <summary>
		/// メインルーチンの方で使う関数
		/// </summary>
		public Boolean IsUSBLocked()
		{
			return IsUSBStorageEnabled();
		}
		
		/// <summary>
		/// メインルーチンの方で使う関数
		/// </summary>
		public void USBUnlocked()
		{
			// Only the USBReg switch runs here; the stored password value is left unchanged.
			USBReg.RegChangingRealFake();
		}
	}
}
