/*
 * A modal dialog for choosing the overall encryption code. The caller sets EncryptionNo before
 * showing it, and Load selects that value in the drop-down. OK stores the chosen key back as a
 * byte and closes with DialogResult.OK. Cancel closes without touching EncryptionNo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanreVel
{
    /// <summary>
    /// 暗号化設定画面（暗号化コード(全体)を選ぶ）
    /// </summary>
    public class FormEncryption : Form
    {
        private ComboBox comboBoxEncryption;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>暗号化コード（表示前に現在値、OKで選んだ値）</summary>
        public byte EncryptionNo { get; set; }

        public FormEncryption()
        {
            InitializeComponent();
            // The choices are int keys 0–15 for codes 01–16, plus key 16 for manual input. Load
            // therefore casts the byte to int, so that SelectedValue matches a key.
            comboBoxEncryption.DataSource = new List<KeyValuePair<int, string>>(GALVORIODigitalSet.EncrCmbGet());
            comboBoxEncryption.ValueMember = "Key";
            comboBoxEncryption.DisplayMember = "Value";
        }

        /// <summary>
        /// 表示時に現在値を選択する
        /// </summary>
        private void FormEncryption_Load(object sender, EventArgs e)
        {
            comboBoxEncryption.SelectedValue = (int)EncryptionNo;
        }

        /// <summary>
        /// OK：選んだコードを返す
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            EncryptionNo = Convert.ToByte(comboBoxEncryption.SelectedValue);
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.comboBoxEncryption = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // comboBoxEncryption
            // 
            this.comboBoxEncryption.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEncryption.Location = new System.Drawing.Point(12, 12);
            this.comboBoxEncryption.Size = new System.Drawing.Size(200, 20);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(30, 48);
            this.buttonOK.Size = new System.Drawing.Size(80, 26);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(120, 48);
            this.buttonCancel.Size = new System.Drawing.Size(80, 26);
            this.buttonCancel.Text = "キャンセル";
            // 
            // FormEncryption
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(226, 86);
            this.Controls.Add(this.comboBoxEncryption);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = GALVORIOResources.TreeTitleEncryption;
            this.Load += new EventHandler(this.FormEncryption_Load);
            this.ResumeLayout(false);
        }
    }
}
