/*
 * The main window. It hosts the settings screens as borderless child forms inside a docked panel,
 * and its menu commands write to the radio. Initialize must be called after construction, because
 * the controls, the version title and the encryption tree screen are only created there.
 * UpdateListReDisplay lets other screens ask for a repaint of a child by its class name. Both
 * write menus open FormProgramToRadio modally with the chosen write mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanreVel
{
    /// <summary>
    /// メイン画面（設定画面を子フォームとして表示し、無線機への書き込みを行う）
    /// </summary>
    public class MainFrame : Form
    {
        /// <summary>起動タイプ（ADJ:初期値書き込みを表示）</summary>
        private GALVORIOUtility.StartupType _startupType;

        /// <summary>表示中の子フォーム</summary>
        private List<Form> _childForms = new List<Form>();

        private MenuStrip menuStripMain;
        private ToolStripMenuItem menuRadio;
        private ToolStripMenuItem menuProgramToRadio;
        private ToolStripMenuItem menuDataInit;
        private Panel panelTree;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="startupMode">起動モード（このモデルの画面構成は1種類）</param>
        /// <param name="startupType">起動タイプ</param>
        internal MainFrame(GALVORIOUtility.StartupMode startupMode, GALVORIOUtility.StartupType startupType)
        {
            _startupType = startupType;
        }

        /// <summary>
        /// 画面を作る
        /// </summary>
        /// <returns>true:初期化完了</returns>
        internal bool Initialize()
        {
            // The controls must exist before the title, the menu visibility and the child form
            // below are set.
            InitializeComponent();

            VersionInfo versionInfo = (new VersionDao()).GetTitleDispData();
            this.Text = string.Format("{0}  CPU Ver.{1}  DSP Ver.{2}", GALVORIOUtility.CaptionStart, versionInfo.CPUVer, versionInfo.DSPVer);

            // 初期値書き込みは開発用起動(-dev)のみ
            menuDataInit.Visible = (_startupType == GALVORIOUtility.StartupType.ADJ);

            addChildForm(new FormTreeDigitalEncryption());
            return true;
        }

        /// <summary>
        /// 指定した画面を再表示する
        /// </summary>
        /// <param name="formName">画面のクラス名</param>
        /// <param name="index">リストの表示位置（再表示する画面が使う）</param>
        internal void UpdateListReDisplay(string formName, int index)
        {
            // Matches on the runtime type's short name without namespace. Every child form of that
            // class is refreshed, and an unknown name refreshes nothing.
            foreach (Form childForm in _childForms)
            {
                if (childForm.GetType().Name == formName)
                {
                    childForm.Refresh();
                }
            }
        }

        /// <summary>
        /// 子フォームを画面に追加する
        /// </summary>
        private void addChildForm(Form childForm)
        {
            // A form must stop being top-level before it can go into another control's Controls.
            // Borderless and docked to Fill, it covers panelTree. Storing it in _childForms lets
            // UpdateListReDisplay find it later.
            childForm.TopLevel = false;
            childForm.FormBorderStyle = FormBorderStyle.None;
            childForm.Dock = DockStyle.Fill;
            panelTree.Controls.Add(childForm);
            _childForms.Add(childForm);
            childForm.Show();
        }

        /// <summary>
        /// 無線機へ書き込む
        /// </summary>
        private void writeToRadio(SerialUtillty.WriteMode mode)
        {
            // The dialog is disposed when the using block ends. It is shown only if Init returns
            // true, so a failed Init shows nothing.
            using (FormProgramToRadio formProgramToRadio = new FormProgramToRadio(mode))
            {
                if (formProgramToRadio.Init())
                {
                    formProgramToRadio.ShowDialog(this);
                }
            }
        }

        private void menuProgramToRadio_Click(object sender, EventArgs e)
        {
            // Both menu commands share writeToRadio and differ only in the write mode they hand to
            // FormProgramToRadio.
            writeToRadio(SerialUtillty.WriteMode.ALL);
        }

        private void menuDataInit_Click(object sender, EventArgs e)
        {
            writeToRadio(SerialUtillty.WriteMode.DataInit);
        }

        private void InitializeComponent()
        {
            this.menuStripMain = new MenuStrip();
            this.menuRadio = new ToolStripMenuItem();
            this.menuProgramToRadio = new ToolStripMenuItem();
            this.menuDataInit = new ToolStripMenuItem();
            this.panelTree = new Panel();
            this.menuStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new ToolStripItem[] { this.menuRadio });
            // 
            // menuRadio
            // 
            this.menuRadio.DropDownItems.AddRange(new ToolStripItem[] { this.menuProgramToRadio, this.menuDataInit });
            this.menuRadio.Text = "無線機(&R)";
            // 
            // menuProgramToRadio
            // 
            this.menuProgramToRadio.Text = GALVORIOResources.CaptionProgramToRadio + "(&W)";
            this.menuProgramToRadio.Click += new EventHandler(this.menuProgramToRadio_Click);
            // 
            // menuDataInit
            // 
            this.menuDataInit.Text = GALVORIOResources.CaptionDataInit + "(&I)";
            this.menuDataInit.Click += new EventHandler(this.menuDataInit_Click);
            // 
            // panelTree
            // 
            this.panelTree.Dock = DockStyle.Fill;
            // 
            // MainFrame
            // 
            this.ClientSize = new System.Drawing.Size(360, 480);
            this.Controls.Add(this.panelTree);
            this.Controls.Add(this.menuStripMain);
            this.MainMenuStrip = this.menuStripMain;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.menuStripMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
