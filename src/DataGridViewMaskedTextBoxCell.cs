/*
 * Adds a grid cell that edits through a MaskedTextBox. The cell names
 * DataGridViewMaskedTextBoxEditingControl as its EditType, so the grid hosts that control, and the
 * cell's InitializeEditingControl puts its Mask, ResetOnSpace and starting text on it. The editing
 * control reports its Text as the formatted value and marks the current cell dirty on every text
 * change, so the grid knows to commit the edit.
 */
using System;
using System.Windows.Forms;

namespace GALVORIODef
{
    /// <summary>
    /// マスク付きテキストボックスで編集するセル
    /// </summary>
    public class DataGridViewMaskedTextBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>入力マスク</summary>
        public string Mask { get; set; }

        /// <summary>スペース入力で文字を消すか</summary>
        public bool ResetOnSpace { get; set; }

        /// <summary>編集コントロールの型</summary>
        public override Type EditType
        {
            get { return typeof(DataGridViewMaskedTextBoxEditingControl); }
        }

        /// <summary>
        /// 編集コントロールにマスクと現在値を設定する
        /// （DataGridViewTextBoxCellの処理は編集コントロールをテキストボックスに置き換えるため呼ばない）
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The cast relies on the grid having created the control type named by EditType.
            MaskedTextBox maskedTextBox = (MaskedTextBox)DataGridView.EditingControl;
            maskedTextBox.Mask = Mask;
            maskedTextBox.ResetOnSpace = ResetOnSpace;
            // Convert.ToString turns a null formatted value into an empty string.
            maskedTextBox.Text = Convert.ToString(initialFormattedValue);
        }

        /// <summary>
        /// 複製（マスク設定も写す）
        /// </summary>
        public override object Clone()
        {
            // base.Clone builds a cell of this type but copies only base-class settings, so the
            // two added properties are copied by hand.
            DataGridViewMaskedTextBoxCell cell = (DataGridViewMaskedTextBoxCell)base.Clone();
            cell.Mask = Mask;
            cell.ResetOnSpace = ResetOnSpace;
            return cell;
        }
    }

    /// <summary>
    /// DataGridViewMaskedTextBoxCellの編集コントロール
    /// </summary>
    public class DataGridViewMaskedTextBoxEditingControl : MaskedTextBox, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Caret keys and Delete stay with the mask box so they move or delete within the text;
            // any other key goes to the grid whenever the grid wants it.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Text;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // When selectAll is false, the text and caret are left as they are.
            if (selectAll)
            {
                SelectAll();
            }
        }

        /// <summary>
        /// 入力があればグリッドに変更を通知する
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditingControlValueChanged = true;
            // The null check covers text changes made while no grid is attached.
            if (EditingControlDataGridView != null)
            {
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
        }
    }
}
