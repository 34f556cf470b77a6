/*
 * A WinForms DataGridView that starts editing by itself on a click, on Enter or F2, or on a typed
 * character; it opens combo-box lists, commits a combo choice at once, and pastes clipboard text
 * with Ctrl+V. The value held before an edit or paste is kept in _beforeEditValue, so
 * DgvTBLDataNumChkUndo can restore it when a number falls outside its YCETBData range.
 * OnCellValueChanged records each cell's last value and drops change events when a cell is set to
 * the value it already had. InitSet must run after the rows exist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LanreVel;

namespace GALVORIODef
{
    /// <summary>
    /// TreeView画面の設定グリッド
    /// 編集はグリッド自身が始める（クリック・Enter/F2・文字入力）、コンボボックスの選択は即時確定、Ctrl+Vで貼り付け
    /// </summary>
    public class DataGridViewExTree : DataGridView
    {
        #region 定義
        /// <summary>貼り付けデータチェック（setDataは修正してよい、false:貼り付けない）</summary>
        public delegate bool CheckPastMethod(int colIndex, int rowIndex, ref string setData);

        /// <summary>タイトル行の背景色</summary>
        public static readonly Color DGV_TITLE_DISABLE_BAKCOLOR = Color.FromArgb(210, 220, 235);
        #endregion

        #region プロパティ
        public Func<int, int, bool> CheckComboMethod { get; set; }
        public Func<int, int, bool> CheckMethod { get; set; }
        public Action UpdateData { get; set; }
        /// <summary>貼り付け時のデータチェック</summary>
        public CheckPastMethod CheckMethodPast { get; set; }
        public bool ClipboardPast { get; set; }
        public bool DataChkDisable { get; set; }
        public bool DataSetFlag { get; set; }
        public bool RowSelectMode { get; set; }
        public Color SelBackColor { get; set; }
        /// <summary>選択セルの背景色</summary>
        public Color SelCellColor { get; set; }
        public bool TreeModeFlag { get; set; }
        public int UseCulumnIndex { get; set; }
        #endregion

        /// <summary>編集（貼り付け）前の値</summary>
        private object _beforeEditValue = null;

        /// <summary>セル毎の最後の値（同じ値を設定し直しても値変更イベントを出さないため）</summary>
        private Dictionary<Point, object> _lastValues = new Dictionary<Point, object>();

        /// <summary>
        /// コンストラクタ
        /// グリッド専用のBindingContextを持たせ、表示後に親から受け継ぐ際の再バインドで現在のセルが先頭に戻らないようにする
        /// </summary>
        public DataGridViewExTree()
        {
            BindingContext = new BindingContext();
        }

        #region メソッド
        /// <summary>
        /// 初期値設定（行の作成後に呼ぶ）：行の高さを内容に合わせ、選択色を設定し、先頭の入力できるセルを選択する
        /// </summary>
        public void InitSet()
        {
            AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
            DefaultCellStyle.SelectionBackColor = SelCellColor;
            // Cleared first so that no cell stays current when no visible, writable cell exists.
            CurrentCell = null;
            foreach (DataGridViewRow row in Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    // Rows are scanned top to bottom and cells left to right; the first visible,
                    // writable cell becomes current, and the method returns.
                    if (row.Visible && !cell.ReadOnly)
                    {
                        CurrentCell = cell;
                        ClearSelection();
                        cell.Selected = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 入力値がテーブルの範囲内か確認し、範囲外ならメッセージを表示して編集前の値に戻す
        /// </summary>
        /// <returns>true:範囲内</returns>
        internal bool DgvTBLDataNumChkUndo(string text, YCETBData.TBdataID id, string errMsg, DataGridViewCellEventArgs e)
        {
            int value;
            int[] range = YCETBData.TBdataRange[id];
            // The range is inclusive at both ends; with a range of 0 to 99, "99" passes, while
            // "100" or "abc" fails.
            if (int.TryParse(text, out value) && range[0] <= value && value <= range[1])
            {
                return true;
            }

            MessageBox.Show(this, errMsg, FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Restores the value stored when the edit or paste began.
            this[e.ColumnIndex, e.RowIndex].Value = _beforeEditValue;
            return false;
        }

        /// <summary>
        /// 値をテーブルの桁数で表示する
        /// </summary>
        internal void DgvTBLDataNumDisp(int value, YCETBData.TBdataID id, DataGridViewCellEventArgs e)
        {
            // The width is the digit count of the range maximum, so a maximum of 999 gives "D3"
            // and a value of 7 shows as 007.
            this[e.ColumnIndex, e.RowIndex].Style.Format = "D" + YCETBData.TBdataRange[id][1].ToString().Length;
            this[e.ColumnIndex, e.RowIndex].Value = value;
        }

        /// <summary>
        /// 現在のセルが編集できるか
        /// </summary>
        private bool currentCellEditable()
        {
            // Also false while an edit is already open, so a repeated click or key does not
            // restart the edit.
            return CurrentCell != null && !CurrentCell.ReadOnly && !IsCurrentCellInEditMode;
        }

        /// <summary>
        /// 現在のセルの編集を始める（コンボボックスはリストを開く）
        /// </summary>
        private void beginCellEdit()
        {
            // Passing true selects all the text in the editor.
            BeginEdit(true);
            ComboBox comboBox = EditingControl as ComboBox;
            if (comboBox != null)
            {
                // Opening the list here lets a single click on a combo cell show its choices.
                comboBox.DroppedDown = true;
            }
        }

        /// <summary>
        /// クリップボードの文字列を現在のセルに貼り付ける
        /// </summary>
        private void pasteClipboard()
        {
            DataGridViewCell cell = CurrentCell;
            if (cell == null || cell.ReadOnly || !Clipboard.ContainsText())
            {
                return;
            }
            // CheckMethodPast may rewrite the text through ref, or reject it by returning false.
            string text = Clipboard.GetText().Trim();
            if (CheckMethodPast != null && !CheckMethodPast(cell.ColumnIndex, cell.RowIndex, ref text))
            {
                return;
            }

            object value = text;
            // Only byte and int cells are converted; for example, "300" into a byte cell raises
            // OverflowException, and the paste is dropped without a message.
            if (cell.ValueType == typeof(byte) || cell.ValueType == typeof(int))
            {
                try
                {
                    value = Convert.ChangeType(text, cell.ValueType);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    return;
                }
            }
            // Any open edit is ended before the value is replaced, and the current value is then
            // stored so a range check can undo the paste.
            EndEdit();
            _beforeEditValue = cell.Value;
            cell.Value = value;
        }
        #endregion

        #region イベント
        /// <summary>
        /// 値が変わった時だけ値変更イベントを出す
        /// </summary>
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            // Header cells, with index -1, skip the comparison and always raise the event.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                Point address = new Point(e.ColumnIndex, e.RowIndex);
                object value = this[e.ColumnIndex, e.RowIndex].Value;
                object lastValue;
                // Equals treats two nulls as equal, so null to null also counts as unchanged; the
                // first value seen for a cell is always forwarded.
                if (_lastValues.TryGetValue(address, out lastValue) && Equals(lastValue, value))
                {
                    return;
                }
                _lastValues[address] = value;
            }
            base.OnCellValueChanged(e);
        }

        /// <summary>
        /// 編集前の値を覚える
        /// </summary>
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            _beforeEditValue = this[e.ColumnIndex, e.RowIndex].Value;
            base.OnCellBeginEdit(e);
        }

        /// <summary>
        /// クリックしたセルの編集を始める
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            // The base runs first so that the clicked cell is current before the edit check.
            base.OnCellClick(e);
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && currentCellEditable())
            {
                beginCellEdit();
            }
        }

        /// <summary>
        /// Enter/F2で編集開始、Ctrl+Vで貼り付け
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyData == (Keys.Control | Keys.V))
            {
                pasteClipboard();
                // Returning here, without the base, keeps the base key handling from ever seeing
                // Ctrl+V.
                e.Handled = true;
                return;
            }
            if ((e.KeyData == Keys.F2 || e.KeyData == Keys.Enter) && currentCellEditable())
            {
                beginCellEdit();
                e.Handled = true;
            }
            // Other keys, and Enter or F2 after the edit starts, still reach the base handler.
            base.OnKeyDown(e);
        }

        /// <summary>
        /// 文字入力で編集を始め、その文字を入力する
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && currentCellEditable())
            {
                // BeginEdit(false) leaves the text unselected; the typed character then replaces
                // the text, and the caret moves to its end.
                BeginEdit(false);
                TextBoxBase textBox = EditingControl as TextBoxBase;
                if (textBox != null)
                {
                    textBox.Text = e.KeyChar.ToString();
                    textBox.SelectionStart = textBox.Text.Length;
                }
                // Marked as handled so that the base does not insert the same character a second
                // time.
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// コンボボックスの選択を即時確定させる
        /// </summary>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
            ComboBox comboBox = e.Control as ComboBox;
            if (comboBox != null)
            {
                // Removing the handler before adding it keeps at most one subscription when the
                // same editing control is shown again.
                comboBox.SelectionChangeCommitted -= comboBox_SelectionChangeCommitted;
                comboBox.SelectionChangeCommitted += comboBox_SelectionChangeCommitted;
            }
        }

        /// <summary>
        /// コンボボックスで選ばれたら即時確定する
        /// </summary>
        private void comboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Marking the cell dirty and then committing pushes the chosen item into the cell
            // value at once, without waiting for the cell to lose focus.
            NotifyCurrentCellDirty(true);
            CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
        #endregion
    }
}
