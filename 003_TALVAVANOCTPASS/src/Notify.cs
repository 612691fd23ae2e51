/*
 * Five-page guide shown before setup is finished. mstate picks the page: "次へ" moves forward and
 * closes the form from the last page, "前へ" moves back and stays on the first page, and "キャンセル"
 * closes at once. Every button press ends in dispMsg, which shows the text for the current state
 * and enables the back button on every page except the first. Load resets the state to the first
 * page, so each showing starts from the beginning.
 */
namespace TALVAVAN.OCTPASS
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class Notify : BaseForm
    {
        /// <summary>
        /// Current page, sta0 to sta4. Only the two navigation handlers and Load change it.
        /// </summary>
        private estate mstate;
        /// <summary>
        /// First page: explains card-based login and warns that login may fail if a restart happens
        /// before the card is assigned to a user.
        /// </summary>
        private const string cMsg01 = "｢おくとパスBusiness｣は、ログイン認証をFeliCa等のICカードを用いて\n自動入力に切り替える製品です。ICカード(本製品ではセキュアキーと呼びます)\n１枚につき１ユーザーのみ対応させることにより、セキュアキーを所持された方以外\nからの不正ログインを防ぐことができます。\n\n現在インストール途中の状態で、まだセキュアキーとユーザーの対応が行われていま\nせん。これより幾つかの作業を行っていただき、セキュアキーの対応付けを行います。\n\nもし、セキュアキーの対応を行わずに、お使いのコンピュータを再起動した場合、\nおくとパスBusinessからのログインができなくなります。\n\n  ※どうしてもログインができなくなった場合は、下記連絡先へ一報ください\n      (念のため、書き取っておいてください)\n      株式会社 サンプルソフト 000-000-0000\n\n上記内容を確認されたら、下にある｢次へ」を押してください。";
        /// <summary>
        /// Second page: steps for checking that the logged-in user belongs to Administrators.
        /// </summary>
        private const string cMsg02 = "確認ステップ１\n\n  これまでお使いのログインユーザー名の確認を行います\n  現在ログインしているユーザー名が管理者権限を持ったものか確認してください\n  確認の方法は、以下の通りです。\n\n  1. ｢スタート｣→｢設定｣→｢コントロールパネル｣→｢管理ツール｣→｢コンピュータの\n      管理｣ とメニューを辿ります\n  2. コンピュータの管理画面の左のリストに、｢ローカルユーザーとグループ｣が\n      ありますので、これを選択します。\n  3. 右側のリストには、｢ユーザー｣｢グループ｣の２つの項目があります。このうち\n      ユーザーの項目をダブルクリックします\n  4. 右側のリストには、お使いのコンピュータに登録されているユーザー名の一覧が\n      表示されています。この中から、使用しているログイン時のユーザー名を探して\n      ダブルクリックします\n  5. ダブルクリックすると、このユーザーについての詳細画面が開きますので\n      所属するグループのタブを選択します\n  6. ｢所属するグループ｣欄に、Administratorsという行があるかを確認します。\n      ない場合は、管理者権限を持たないユーザーになります。\n\n  管理者権限を持ったユーザーであることを確認できたら、｢次へ｣を押してください\n  この権限を持たないユーザーの場合は、この段階で追加し、｢次へ｣を押してください\n  インストールをやめる場合はキャンセルしてください\n";
        /// <summary>
        /// Third page: the password-expiry and account settings the user should have.
        /// </summary>
        private const string cMsg03 = "確認ステップ２\n\n  確認ステップ１で開いたユーザーの詳細画面にてパスワードの期限を確認します。\n\n  1. ユーザー詳細画面にて｢全般｣のタブを選択します\n  2. 次のパターンであるかを確認します。\n      ・｢ユーザーは次回ログオン時にパスワードの変更が必要｣ がグレーであること\n      ・｢ユーザーはパスワードを変更できない｣  にチェックが入っていないこと\n      ・｢パスワードを無期限にする｣  にチェックが入っていること\n      ・｢アカウントを無効にする｣    にチェックが入っていないこと\n      ・｢アカウントのロックアウト｣  がグレーであること\n\n  パスワードの期限が上記通りと確認できたら、｢次へ｣を押してください\n  パターン通りでない場合は、この段階で変更し、｢次へ｣を押してください\n  インストールをやめる場合はキャンセルしてください\n";
        /// <summary>
        /// Fourth page: a final checklist before going on.
        /// </summary>
        private const string cMsg04 = "確認ステップ３\n\n  その他の確認項目\n\n  1. PaSoRiのドライバソフトをインストール済みであること\n  2. 弊社連絡先(000-000-0000)を書き取っていること\n  3. セキュアキーに対応付ける ユーザー名とパスワードを書き取っていること\n\n  上記の確認が済めば｢次へ｣を押してください。\n  インストールをやめる場合はキャンセルしてください\n";
        /// <summary>
        /// Last page: tells the user to register a secure user and that "次へ" closes the window.
        /// </summary>
        private const string cMsg05 = "おくとパスBusiness製品をインストールして頂き、ありがとうございます\n\n管理画面上から｢セキュアユーザー登録｣をクリックしセキュアユーザー登録を行って\nください。\nもし、セキュアキーに対応付けるユーザーが不明な場合は、このインストール作業が\n終わった後で、再起動をせずに直ちに、おくとパスBusinessをアンインストールし\nていただきユーザーの作成を行ってから、再度おくとパスをインストールしてください\n\n｢次へ｣を押してください。この画面を閉じます\n";
        private IContainer components;
        private Label lbl_msg;
        private Button btn_next;
        private Button btn_cancel;
        private Button btn_before;

        public Notify()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Moves one page back. On the first page the state stays at sta0, so pressing the button
        /// there only redraws the page.
        /// </summary>
        private void btn_before_Click(object sender, EventArgs e)
        {
            switch (this.mstate)
            {
                case estate.sta0:
                    this.mstate = estate.sta0;
                    break;

                case estate.sta1:
                    this.mstate = estate.sta0;
                    break;

                case estate.sta2:
                    this.mstate = estate.sta1;
                    break;

                case estate.sta3:
                    this.mstate = estate.sta2;
                    break;

                case estate.sta4:
                    this.mstate = estate.sta3;
                    break;
            }
            this.dispMsg();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Moves one page forward. On sta4 it closes the form instead.
        /// </summary>
        private void btn_next_Click(object sender, EventArgs e)
        {
            switch (this.mstate)
            {
                case estate.sta0:
                    this.mstate = estate.sta1;
                    break;

                case estate.sta1:
                    this.mstate = estate.sta2;
                    break;

                case estate.sta2:
                    this.mstate = estate.sta3;
                    break;

                case estate.sta3:
                    this.mstate = estate.sta4;
                    break;

                // The state is not changed here, so dispMsg below redraws the last page while the
                // form is closing.
                case estate.sta4:
                    base.Close();
                    break;
            }
            this.dispMsg();
        }

        /// <summary>
        /// Maps the state to one message and to whether the back button is enabled. Example: sta2
        /// shows the third page and enables back, and sta0 shows the first page and disables it.
        /// </summary>
        private void dispMsg()
        {
            string text;
            bool enabled;
            switch (this.mstate)
            {
                case estate.sta0:
                    text = cMsg01;
                    enabled = false;
                    break;

                case estate.sta1:
                    text = cMsg02;
                    enabled = true;
                    break;

                case estate.sta2:
                    text = cMsg03;
                    enabled = true;
                    break;

                case estate.sta3:
                    text = cMsg04;
                    enabled = true;
                    break;

                case estate.sta4:
                    text = cMsg05;
                    enabled = true;
                    break;

                // An unknown state shows an empty label and disables back.
                default:
                    text = "";
                    enabled = false;
                    break;
            }
            this.lbl_msg.Text = text;
            this.btn_before.Enabled = enabled;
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
            this.lbl_msg = new Label();
            this.btn_next = new Button();
            this.btn_cancel = new Button();
            this.btn_before = new Button();
            base.SuspendLayout();
            this.lbl_msg.BackColor = SystemColors.Desktop;
            this.lbl_msg.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lbl_msg.ForeColor = Color.FromArgb(0xc0, 0xff, 0xff);
            this.lbl_msg.Location = new Point(0x13, 9);
            this.lbl_msg.Name = "lbl_msg";
            this.lbl_msg.Size = new Size(0x1f2, 0x177);
            this.lbl_msg.TabIndex = 1;
            this.lbl_msg.TextAlign = ContentAlignment.MiddleLeft;
            this.btn_next.Location = new Point(0x109, 0x183);
            this.btn_next.Name = "btn_next";
            this.btn_next.Size = new Size(0x7b, 0x17);
            this.btn_next.TabIndex = 8;
            this.btn_next.Text = "次へ";
            this.btn_next.UseVisualStyleBackColor = true;
            this.btn_next.Click += new EventHandler(this.btn_next_Click);
            this.btn_cancel.Location = new Point(0x18a, 0x183);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new Size(0x7b, 0x17);
            this.btn_cancel.TabIndex = 9;
            this.btn_cancel.Text = "キャンセル";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new EventHandler(this.btn_cancel_Click);
            this.btn_before.Location = new Point(0x16, 0x183);
            this.btn_before.Name = "btn_before";
            this.btn_before.Size = new Size(0x7b, 0x17);
            this.btn_before.TabIndex = 10;
            this.btn_before.Text = "前へ";
            this.btn_before.UseVisualStyleBackColor = true;
            this.btn_before.Click += new EventHandler(this.btn_before_Click);
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.ClientSize = new Size(0x218, 0x1a6);
            base.Controls.Add(this.btn_before);
            base.Controls.Add(this.btn_cancel);
            base.Controls.Add(this.btn_next);
            base.Controls.Add(this.lbl_msg);
            base.Icon = (Icon)new ComponentResourceManager(typeof(Notify)).GetObject("$this.Icon");
            base.Name = "Notify";
            base.Opacity = 0.9999999999999999;
            this.Text = "ご使用を始める前に";
            base.Load += new EventHandler(this.Notify_Load);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Runs each time the form loads, so the guide always starts from the first page.
        /// </summary>
        private void Notify_Load(object sender, EventArgs e)
        {
            this.mstate = estate.sta0;
            this.dispMsg();
        }

        private enum estate
        {
            sta0,
            sta1,
            sta2,
            sta3,
            sta4
        }
    }
}
