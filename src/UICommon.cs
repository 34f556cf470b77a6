/*
 * Builds DataGridView combo-box cells that store a code (byte or int) while the drop-down and the
 * display show code names taken from a dictionary. The two DgvCmbCellGet overloads differ only in
 * the code type they hand to the private cell class. The cell lists the names as its items,
 * formats a stored code as its name, and parses a chosen name back to its key by a linear search.
 * Clone carries the table and the type over to the copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanreVel
{
    /// <summary>
    /// 画面共通処理
    /// </summary>
    internal static class UICommon
    {
        /// <summary>入力不可セルの背景色</summary>
        internal static readonly Color DGV_LOCK_BAKCOLOR = Color.LightGray;

        /// <summary>
        /// コード値テーブルのコンボボックスセルを作る（値はbyte）
        /// </summary>
        internal static DataGridViewComboBoxCell DgvCmbCellGet(Dictionary<byte, string> codeTable)
        {
            // typeof(byte) becomes the cell's ValueType, so the parsed keys and the column's
            // stored values have the same type.
            return new CodeComboBoxCell(codeTable, typeof(byte));
        }

        /// <summary>
        /// コード値テーブルのコンボボックスセルを作る（値はint）
        /// </summary>
        internal static DataGridViewComboBoxCell DgvCmbCellGet(Dictionary<int, string> codeTable)
        {
            return new CodeComboBoxCell(codeTable, typeof(int));
        }

        /// <summary>
        /// コード値テーブルのコンボボックスセル（値はコード、表示・リストはコード名）
        /// </summary>
        private class CodeComboBoxCell : DataGridViewComboBoxCell
        {
            /// <summary>コード値テーブル</summary>
            private IDictionary _codeTable;
            /// <summary>コードの型</summary>
            private Type _valueType;

            internal CodeComboBoxCell(IDictionary codeTable, Type valueType)
            {
                _codeTable = codeTable;
                _valueType = valueType;
                // Items hold only the names, in the dictionary's enumeration order; the codes stay
                // in _codeTable.
                foreach (object name in codeTable.Values)
                {
                    Items.Add(name);
                }
            }

            public override Type ValueType
            {
                get { return _valueType; }
                // The setter ignores its value, so the grid cannot change the code type fixed at
                // construction.
                set { }
            }

            /// <summary>
            /// コードをコード名で表示する
            /// </summary>
            protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
            {
                // A null value or a code missing from the table shows as an empty string. The
                // lookup needs the value boxed as the key type: an int 3 does not find the byte
                // key 3.
                return (value != null && _codeTable.Contains(value)) ? _codeTable[value] : string.Empty;
            }

            /// <summary>
            /// 選んだコード名をコードにする
            /// </summary>
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                // If two codes share a name, the first in enumeration order is returned; a name
                // with no match gives null.
                foreach (DictionaryEntry code in _codeTable)
                {
                    if (Equals(code.Value, formattedValue))
                    {
                        return code.Key;
                    }
                }
                return null;
            }

            public override object Clone()
            {
                CodeComboBoxCell cell = (CodeComboBoxCell)base.Clone();
                // The fields are assigned by reference, so the clone and the original share one
                // code table.
                cell._codeTable = _codeTable;
                cell._valueType = _valueType;
                return cell;
            }
        }
    }
}
