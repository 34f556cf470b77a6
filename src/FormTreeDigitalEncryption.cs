/*
 * Shows and edits the digital-alarm encryption settings as rows of a tree-style grid. Each
 * setting's row index equals its TreeDataItem value, so a row number is cast straight to the enum
 * and looked up in one of three maps to find the store it belongs to. Load builds the rows, swaps
 * in combo and masked cells, and fills values through updateDisplay while Initializing is true, so
 * the change handler writes nothing back during setup. After setup, each edit in the value column
 * is checked, written to DCRSetDataDao, ComDataDao or UserSetDao, and may refresh dependent rows
 * and ask the MainFrame to redisplay the channel list. The overall encryption code is picked
 * through the FormEncryption dialog, and picking a non-manual code resets the individual code to
 * zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GALVORIODef;

namespace LanreVel
{
    /// <summary>
    /// TreeView(デジタル警報)_暗号化
    /// </summary>
    public partial class FormTreeDigitalEncryption : TreeFormBase
    {
        #region 固有データ定義リスト
        /// <summary>Treeの項目(行番号)</summary>
        private enum TreeDataItem
        {
            /// <summary>暗号化:暗号化</summary>
            DigitalEncryEnable = 2,
            /// <summary>暗号化:暗号化コード設定区分</summary>
            DigitalEncryType,
            /// <summary>暗号化:暗号化Ex設定区分(全体)</summary>
            DigitalEncryExAll,
            /// <summary>暗号化:暗号化コード(全体)</summary>
            DigitalEncryCodeAll,
            /// <summary>暗号化:暗号化コード(個別入力)</summary>
            DigitalEncryCodeInput,
            /// <summary>暗号化:暗号化Ex設定区分(各TI/CI)</summary>
            DigitalEncryEx,
        }
        /// <summary>TreeとデータＩＤの関連(デジタル用)</summary>
        private static Dictionary<TreeDataItem, DCRSetDataDao.DaoItemId> DataIdToDao = new Dictionary<TreeDataItem, DCRSetDataDao.DaoItemId>()
        {
            { TreeDataItem.DigitalEncryEnable, DCRSetDataDao.DaoItemId.DigitalEncryEnable },
            { TreeDataItem.DigitalEncryType, DCRSetDataDao.DaoItemId.DigitalEncryType },
            { TreeDataItem.DigitalEncryCodeAll, DCRSetDataDao.DaoItemId.DigitalEncryCodeAll },
            { TreeDataItem.DigitalEncryCodeInput, DCRSetDataDao.DaoItemId.DigitalEncryCodeInput },
        };
        /// <summary>TreeとデータＩＤの関連(機器用)</summary>
        private static Dictionary<TreeDataItem, ComDataDao.DaoItemId> ComDataIdToDao = new Dictionary<TreeDataItem, ComDataDao.DaoItemId>()
        {
            { TreeDataItem.DigitalEncryExAll, ComDataDao.DaoItemId.DigitalEncryExAll },
        };
        /// <summary>TreeとデータＩＤの関連(ユーザ設定用)</summary>
        private static Dictionary<TreeDataItem, UserSetDao.DaoItemId> UserSetDataIdToDao = new Dictionary<TreeDataItem, UserSetDao.DaoItemId>()
        {
            { TreeDataItem.DigitalEncryEx, UserSetDao.DaoItemId.DigitalEncryEx },
        };
        #endregion
        public FormTreeDigitalEncryption()
        {
            InitializeComponent();
            // Initializing stays true until Load finishes, so the value changes raised while rows
            // are built and filled are ignored by dataGridViewDataSet_CellValueChanged.
            Initializing = true;

        }
        /// <summary>
        /// 初期化
        /// </summary>
        private void FormTreeDigitalEncryption_Load(object sender, EventArgs e)
        {
            // Sorting is turned off for every column because the handlers map row indexes to
            // TreeDataItem values, and a sort would reorder the rows.
            foreach (DataGridViewColumn c in dataGridViewDataSet.Columns)
            {
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // Treeの設定
            DgvDataSet = dataGridViewDataSet;
            // Rows 0 and 1 are titles, so the label rows added next start at index 2, which is why
            // TreeDataItem begins at 2.
            dataGridViewDataSet.Rows.Add(GALVORIOResources.MenuDigital);       // "デジタル"
            dataGridViewDataSet.Rows.Add(string.Format(GALVORIOResources.TreeTitleAlarmFormat, GALVORIOResources.TreeTitleEncryption));     // "【暗号化】"
            for (int i = 0; i < GALVORIODigitalSet._LabelEncryptionDispData.Count(); i++)
            {
                dataGridViewDataSet.Rows.Add(GALVORIODigitalSet._LabelEncryptionDispData[i]);
            }
            // 表示設定
            dataGridViewDataSet.Columns[0].ReadOnly = true;
            // The title rows are read-only and greyed, so only the label rows carry editable
            // values.
            dataGridViewDataSet.Rows[0].ReadOnly = true;
            dataGridViewDataSet.Rows[1].ReadOnly = true;
            dataGridViewDataSet[0, 0].Style.BackColor = DataGridViewExTree.DGV_TITLE_DISABLE_BAKCOLOR;
            dataGridViewDataSet[0, 1].Style.BackColor = DataGridViewExTree.DGV_TITLE_DISABLE_BAKCOLOR;
            // 項目セル(コンボボックス)設定
            #region dataGridViewDataSet[1, 2]
            dataGridViewDataSet.CurrentCell = dataGridViewDataSet[1, 2];
            // The value cells in rows 2, 3, 4 and 7 are each replaced by a combo cell that
            // UICommon.DgvCmbCellGet builds from that row's own item list.
            DataGridViewComboBoxCell encryEnableChk = UICommon.DgvCmbCellGet(GALVORIODigitalSet.CD016);
            dataGridViewDataSet[1, 2] = encryEnableChk;
            #endregion
            #region dataGridViewDataSet[1, 3]
            DataGridViewComboBoxCell digitalEncrChk = UICommon.DgvCmbCellGet(GALVORIODigitalSet.CD017);
            dataGridViewDataSet[1, 3] = digitalEncrChk;
            #endregion
            #region dataGridViewDataSet[1, 4]
            DataGridViewComboBoxCell encryExAllChk = UICommon.DgvCmbCellGet(GALVORIOCommonSet.CD062);
            dataGridViewDataSet[1, 4] = encryExAllChk;
            #endregion
            #region dataGridViewDataSet[1, 5]
            DataGridViewComboBoxCell encryCodeAllChk = UICommon.DgvCmbCellGet(GALVORIODigitalSet.EncrCmbGet());
            // With no drop-down button and the cell read-only, the overall code changes only
            // through moveEncryptionEdit or updateDisplay, not by typing.
            encryCodeAllChk.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            encryCodeAllChk.FlatStyle = FlatStyle.Standard;
            dataGridViewDataSet[1, 5] = encryCodeAllChk;
            dataGridViewDataSet[1, 5].ReadOnly = true;
            #endregion
            #region dataGridViewDataSet[1, 6]
            // The mask takes exactly five digits, and format D5 pads a stored number, so a stored
            // 42 shows as 00042.
            DataGridViewMaskedTextBoxCell maskEncrpNo = new DataGridViewMaskedTextBoxCell();
            maskEncrpNo.Mask = "00000";
            maskEncrpNo.ResetOnSpace = false;
            dataGridViewDataSet[1, 6] = maskEncrpNo;
            dataGridViewDataSet[1, 6].Style.Format = "D5";
            #endregion
            #region dataGridViewDataSet.Rows[5]
            // Row 5 is hidden at load, and nothing in this class shows it again; Refresh only
            // reshows rows 4 and 7.
            dataGridViewDataSet.Rows[5].Visible = false;
            dataGridViewDataSet[0, 5].Style.BackColor = UICommon.DGV_LOCK_BAKCOLOR;
            #endregion
            #region dataGridViewDataSet[1, 7]
            DataGridViewComboBoxCell encryExChk = UICommon.DgvCmbCellGet(GALVORIOCommonSet.CD063);
            dataGridViewDataSet[1, 7] = encryExChk;
            #endregion

            // 盤種類区分により設定項目可否処理
            if (GALVORIOMain.startupExType != GALVORIOUtility.StartupExType.EncryptionEx)
            {
                // Rows 4 and 7 apply only to the EncryptionEx startup type, so for any other type
                // they are hidden and their label cells get the lock colour.
                dataGridViewDataSet.Rows[4].Visible = false;
                dataGridViewDataSet[0, 4].Style.BackColor = UICommon.DGV_LOCK_BAKCOLOR;
                dataGridViewDataSet.Rows[7].Visible = false;
                dataGridViewDataSet[0, 7].Style.BackColor = UICommon.DGV_LOCK_BAKCOLOR;
            }
            // 貼り付けチェックメソッドを指定する
            dataGridViewDataSet.CheckMethodPast = clipboardPastChk;

            // 初期値設定
            dataGridViewDataSet.InitSet();

            // Values are loaded after InitSet and while Initializing is still true, so filling the
            // cells does not write back to the stores.
            updateDisplay();
            Initializing = false;
        }

        /// <summary>
        /// TreeFormBaseの画面暖気運転
        /// </summary>
        public override void Refresh()
        {
            dataGridViewDataSet.DataChkDisable = true;    // イベントセルバリューで DataSet中はON： CHK処理動作停止
            // Initializing is raised along with DataChkDisable so that reloading values does not
            // write back, and both are lowered only after updateDisplay.
            Initializing = true;

            // 盤種類区分により設定項目可否処理
            if (GALVORIOMain.startupExType == GALVORIOUtility.StartupExType.EncryptionEx)
            {
                // This only reveals rows that were hidden at load, and it never hides them, so
                // when the startup type is not EncryptionEx, rows that are already visible stay
                // visible.
                if (!dataGridViewDataSet.Rows[4].Visible)
                {
                    dataGridViewDataSet.Rows[4].Visible = true;
                    dataGridViewDataSet[0, 4].Style.BackColor = Color.Empty;
                }
                if (!dataGridViewDataSet.Rows[7].Visible)
                {
                    dataGridViewDataSet.Rows[7].Visible = true;
                    dataGridViewDataSet[0, 7].Style.BackColor = Color.Empty;
                }
            }

            updateDisplay();
            Initializing = false;
            dataGridViewDataSet.DataChkDisable = false;   // イベントセルバリューで DataSet中はON： CHK処理動作停止終了

        }
        /// <summary>
        /// データベースの値を画面に表示する
        /// </summary>
        private void updateDisplay()
        {
            // Each map is walked in turn, and each value goes into the row equal to its key; the
            // overall code is routed to digitalEncryCodeAllSet(true) because its cell shows a
            // display value built from two stored items.
            DCRSetDataDao dcrSetDataDao = new DCRSetDataDao();
            ComDataDao comDataDao = new ComDataDao();
            UserSetDao userSetDao = new UserSetDao();
            foreach (var item in DataIdToDao)
            {
                if (item.Key == TreeDataItem.DigitalEncryCodeAll)
                {// デジタル暗号化コード(全体) 更新
                    digitalEncryCodeAllSet(true);
                }
                else if (dcrSetDataDao.GetItemData(item.Value) is int)
                {
                    dataGridViewDataSet[1, (int)item.Key].Value = (int)dcrSetDataDao.GetItemData(item.Value);
                }
                else
                {
                    // A stored value that is not an int is converted to byte, so a number above
                    // 255 would throw OverflowException here.
                    dataGridViewDataSet[1, (int)item.Key].Value = Convert.ToByte(dcrSetDataDao.GetItemData(item.Value));
                }
            }
            foreach (var item in ComDataIdToDao)
            {// 機器データ
                if (comDataDao.GetConvItemData(item.Value) is int)
                {
                    dataGridViewDataSet[1, (int)item.Key].Value = (int)comDataDao.GetConvItemData(item.Value);
                }
                else
                {
                    dataGridViewDataSet[1, (int)item.Key].Value = Convert.ToByte(comDataDao.GetConvItemData(item.Value));
                }
            }
            foreach (var item in UserSetDataIdToDao)
            {// ユーザ設定データ
                // User settings are always converted to byte before display.
                dataGridViewDataSet[1, (int)item.Key].Value = Convert.ToByte(userSetDao.GetItemData(item.Value));
            }
            // Read-only state is set last because it reads the type value that was just written
            // into row 3.
            digitalEncryCodeReadOnlySet();
        }
        /// <summary>
        /// デジタル暗号化コード(全体)読出し専用かつ画面表示
        /// </summary>
        /// <param name="initset">true：初期設定(選択コードが手動の場合、DBは最初のコードに置き換える)</param>
        private void digitalEncryCodeAllSet(bool initset = false)
        {
            DCRSetDataDao dcrSetDataDao = new DCRSetDataDao();
            // The overall code is read as a byte and the individual code as an int, and
            // GetEncryptionDisp combines them into the value shown in row 5.
            int digitalEncryCodeAll = Convert.ToByte(dcrSetDataDao.GetItemData(DCRSetDataDao.DaoItemId.DigitalEncryCodeAll));
            // The (int) cast is an unboxing, so the item must be held as a boxed int or
            // InvalidCastException is thrown.
            int digitalEncryCodeInput = (int)dcrSetDataDao.GetItemData(DCRSetDataDao.DaoItemId.DigitalEncryCodeInput);

            // Only updateDisplay passes initset as true; after an individual-code edit, this
            // method is called with the default false.
            dataGridViewDataSet[1, 5].Value = GALVORIODigitalSet.GetEncryptionDisp(false, true, digitalEncryCodeAll, digitalEncryCodeInput, initset);
        }
        /// <summary>
        /// 読出し専用項目制御
        /// デジタル暗号化設定[設定値]により暗号化コード欄の制御
        /// 	　<0>不使用		①　読出し専用：OFF<br />
        ///		②　文字色制御：黒<br />
        ///		③　背景色：白<br />
        ///		<1>使用		①　読出し専用：ON<br />
        ///		②　文字色制御：灰色<br />
        ///		③　背景色：灰色<br />
        /// </summary>
        private void digitalEncryCodeReadOnlySet()
        {
            // Type 1 locks rows 4 and 6 and greys row 5, while any other value, including an empty
            // cell that converts to 0, unlocks them; row 5 stays read-only either way from Load.
            if (Convert.ToByte(dataGridViewDataSet[1, 3].Value) == 1)
            {// 使用
                dataGridViewDataSet[1, 4].Style.BackColor = UICommon.DGV_LOCK_BAKCOLOR;
                dataGridViewDataSet[1, 4].ReadOnly = true;
                // ↓暗号化コードは強制的に表示（現在値を見せるため。データは　暗号化Ｅｘ設定区分になっているので勘違いしないこと）
                dataGridViewDataSet[1, 5].Style.BackColor = UICommon.DGV_LOCK_BAKCOLOR;
                dataGridViewDataSet[1, 6].Style.BackColor = UICommon.DGV_LOCK_BAKCOLOR;
                dataGridViewDataSet[1, 6].ReadOnly = true;
            }
            else
            {// 不使用
                dataGridViewDataSet[1, 4].Style.BackColor = Color.Empty;
                dataGridViewDataSet[1, 4].ReadOnly = false;
                dataGridViewDataSet[1, 5].Style.BackColor = Color.Empty;
                dataGridViewDataSet[1, 6].Style.BackColor = Color.Empty;
                dataGridViewDataSet[1, 6].ReadOnly = false;
            }
        }
        /// <summary>
        /// セルがダブルクリックされたときのイベントハンドラ
        /// デジタル暗号化コード[全体]がダブルクリックされた
        /// （暗号化設定ボタンクリックと同様の動作を行う）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewDataSet_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the value cell of the overall code row reacts, and only when the stored type,
            // not the cell on screen, is 0.
            if (Initializing) return;
            if (e.RowIndex < 0 || e.ColumnIndex != 1) return;      // タイトル行か、値のセルでなければ抜ける

            TreeDataItem dataItem = (TreeDataItem)e.RowIndex;
            if (dataItem == TreeDataItem.DigitalEncryCodeAll)
            {
                if (Convert.ToByte((new DCRSetDataDao()).GetItemData(DCRSetDataDao.DaoItemId.DigitalEncryType)) == 0)
                {// 暗号化設定[設定値]<0>不使用の場合のみ処理する
                    moveEncryptionEdit();
                }
            }
        }

        /// <summary>
        /// キーが押されたときのイベントハンドラ
        /// デジタル暗号化コード[全体]でEnterが押された
        /// （暗号化設定ボタンクリックと同様の動作を行う）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewDataSet_KeyDown(object sender, KeyEventArgs e)
        {
            // Unlike double-click, Enter has no Initializing or column check, so it also fires
            // when the label cell of row 5 is current; moveEncryptionEdit repeats the type check
            // itself.
            if (e.KeyCode == Keys.Return)
            {
                TreeDataItem dataItem = (TreeDataItem)((DataGridView)sender).CurrentCell.RowIndex;
                if (dataItem == TreeDataItem.DigitalEncryCodeAll)
                {
                    moveEncryptionEdit();
                }
            }
        }

        /// <summary>
        /// 暗号化設定画面　遷移
        /// </summary>
        private void moveEncryptionEdit()
        {
            DCRSetDataDao dcrSetDataDao = new DCRSetDataDao();
            // Type 1 means fixed encryption use, so the dialog is not opened.
            if (Convert.ToByte(dcrSetDataDao.GetItemData(DCRSetDataDao.DaoItemId.DigitalEncryType)) == 1)
            {// 暗号化　使用　制御
                return;
            }
            // The dialog starts from the stored overall code, and its EncryptionNo is read back
            // after it closes.
            byte encryptionNo = Convert.ToByte(dcrSetDataDao.GetItemData(DCRSetDataDao.DaoItemId.DigitalEncryCodeAll));
            FormEncryption dlg = new FormEncryption();
            dlg.EncryptionNo = encryptionNo;
            dlg.ShowDialog(this);

            // Only numbers below EncrNoALLManual are written to row 5; setting the cell raises
            // CellValueChanged, which stores the value and calls encryCodeSet.
            if (dlg.EncryptionNo < GALVORIODigitalSet.EncrNoALLManual)
            {// 手動以外　画面反映
                dataGridViewDataSet[1, 5].Value = (int)dlg.EncryptionNo;
                int digitalEncryCodeInput = (int)dcrSetDataDao.GetItemData(DCRSetDataDao.DaoItemId.DigitalEncryCodeInput);
                // When a fixed code was picked, a nonzero individual code is cleared in both the
                // grid and the store; writing 00000 into row 6 also raises CellValueChanged for
                // that row.
                if (digitalEncryCodeInput != 0)
                {
                    digitalEncryCodeInput = 0;
                    dataGridViewDataSet[1, 6].Value = "00000";
                    dcrSetDataDao.SetItemData(DataIdToDao[TreeDataItem.DigitalEncryCodeInput], digitalEncryCodeInput);
                }
            }
            // ShowDialog does not dispose the form when it closes, so it is disposed here after
            // EncryptionNo has been read.
            dlg.Dispose();
        }

        /// <summary>
        /// デジタル暗号化コード[全体]の値が変更されたとき、デジタル暗号化コード(個別入力)を0とする
        /// </summary>
        /// <param name="encryptionNo"></param>
        private void encryCodeSet(int encryptionNo)
        {
            DCRSetDataDao dcrSetDataDao = new DCRSetDataDao();
            // 手動入力以外の暗号化コード指定の場合のみ
            if (encryptionNo >= GALVORIODigitalSet.EncrNoManual)
            {
                return;
            }
            int digitalEncryCodeInput = (int)dcrSetDataDao.GetItemData(DCRSetDataDao.DaoItemId.DigitalEncryCodeInput);
            if (digitalEncryCodeInput != 0)
            {
                digitalEncryCodeInput = 0;
                dataGridViewDataSet[1, 6].Value = "00000";     // 暗号化設定[個別]は0
                dcrSetDataDao.SetItemData(DataIdToDao[TreeDataItem.DigitalEncryCodeInput], digitalEncryCodeInput);
            }
        }

        /// <summary>
        /// セル入力値チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns>true:エラーなし</returns>
        private bool dataGridViewDataSetDataChk(object sender, DataGridViewCellEventArgs e)
        {
            bool ret = true;
            TreeDataItem dataItem = (TreeDataItem)e.RowIndex;
            switch (dataItem)
            {
                // Only the individual code row is checked: its masked text is tested by
                // DgvTBLDataNumChkUndo against table entry TB103 with message EI001, and every
                // other row passes.
                case TreeDataItem.DigitalEncryCodeInput:
                    // "デジタル暗号化コード"
                    string encryCodeInput = dataGridViewDataSet[e.ColumnIndex, e.RowIndex].FormattedValue.ToString();
                    ret = dataGridViewDataSet.DgvTBLDataNumChkUndo(encryCodeInput, YCETBData.TBdataID.TB103, GALVORIOResources.EI001, e);
                    break;
                default:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// セルの値が変更されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewDataSet_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (Initializing) return;
            if (e.RowIndex < 0 || e.ColumnIndex != 1) return;      // タイトル行か、値のセルでなければ抜ける
            // A failed check returns before any store is touched, so a rejected individual code is
            // never saved.
            if (!dataGridViewDataSetDataChk(sender, e)) return;
            DCRSetDataDao dcrSetDataDao = new DCRSetDataDao();
            ComDataDao comDataDao = new ComDataDao();
            UserSetDao userSetDao = new UserSetDao();
            // The row picks the store: ExAll goes to ComDataDao, Ex goes to UserSetDao, and the
            // overall code and all remaining rows go to DCRSetDataDao.
            if ((TreeDataItem)e.RowIndex == TreeDataItem.DigitalEncryCodeAll)
            {  //デジタル暗号化コード
                dcrSetDataDao.SetItemData(DataIdToDao[(TreeDataItem)e.RowIndex], dataGridViewDataSet[e.ColumnIndex, e.RowIndex].Value);
            }
            else if ((TreeDataItem)e.RowIndex == TreeDataItem.DigitalEncryExAll)
            {
                comDataDao.SetItemData(ComDataIdToDao[(TreeDataItem)e.RowIndex], dataGridViewDataSet[e.ColumnIndex, e.RowIndex].Value);
            }
            else if ((TreeDataItem)e.RowIndex == TreeDataItem.DigitalEncryEx)
            {
                userSetDao.SetItemData(UserSetDataIdToDao[(TreeDataItem)e.RowIndex], dataGridViewDataSet[e.ColumnIndex, e.RowIndex].Value);
            }
            else
            {
                // Rows that reach here are Enable, Type and CodeInput, and each of them is a key
                // of DataIdToDao.
                dcrSetDataDao.SetItemData(DataIdToDao[(TreeDataItem)e.RowIndex], dataGridViewDataSet[e.ColumnIndex, e.RowIndex].Value);
            }

            // The parent form may not be a MainFrame, so the channel list redisplay is skipped
            // when the cast gives null.
            MainFrame mf = this.ParentForm as MainFrame;
            switch ((TreeDataItem)e.RowIndex)
            {
                case TreeDataItem.DigitalEncryCodeInput:
                    // An individual-code edit rebuilds row 5's display from the store, then
                    // updates the numeric display for TB103.
                    digitalEncryCodeAllSet();
                    dataGridViewDataSet.DgvTBLDataNumDisp(Convert.ToInt32(dataGridViewDataSet[e.ColumnIndex, e.RowIndex].Value), YCETBData.TBdataID.TB103, e);
                    if (mf != null) { mf.UpdateListReDisplay(typeof(FormChannel).Name, 0); }
                    break;
                case TreeDataItem.DigitalEncryType:
                    // A type change locks or unlocks the code rows.
                    digitalEncryCodeReadOnlySet();
                    if (mf != null) { mf.UpdateListReDisplay(typeof(FormChannel).Name, 0); }
                    break;
                case TreeDataItem.DigitalEncryCodeAll:
                    // An overall code change clears the individual code when the code is a fixed
                    // one; changes to Enable or Ex are only stored.
                    encryCodeSet(Convert.ToInt32(dataGridViewDataSet[e.ColumnIndex, e.RowIndex].Value));
                    if (mf != null) { mf.UpdateListReDisplay(typeof(FormChannel).Name, 0); }
                    break;
                case TreeDataItem.DigitalEncryExAll:
                    if (mf != null) { mf.UpdateListReDisplay(typeof(FormChannel).Name, 0); }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 貼り付け時のデータチェック処理
        /// </summary>
        /// <param name="setData">貼り付けデータ(修正の場合有り)</param>
        /// <returns>true: データ有効 false: データ無効</returns>
        private bool clipboardPastChk(int colIndex, int rowIndex, ref string setData)
        {
            bool ret = true;

            // Column -2 marks tree internal data and is always accepted, while any column other
            // than the value column is refused.
            if (colIndex == -2)
            {
                return true;    // Tree内部データ
            }
            if (colIndex != 1)
            {
                return false;   // タイトル行
            }

            TreeDataItem dataItem = (TreeDataItem)rowIndex;
            // Pasting EncrNoManual into the overall code row is refused, so the manual code cannot
            // be set by paste; other values pass.
            if (dataItem == TreeDataItem.DigitalEncryCodeAll && Convert.ToInt16(setData) == GALVORIODigitalSet.EncrNoManual)
            {
                return false;
            }

            return ret;
        }
    }
}
