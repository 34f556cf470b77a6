using System;
using System.Windows.Forms;
using GALVORIODef;

namespace LanreVel
{
    /// <summary>
    /// TreeView画面の基底フォーム
    /// </summary>
    public class TreeFormBase : Form
    {
        /// <summary>初期化中（true:セル値変更イベントでデータを保存しない）</summary>
        public bool Initializing { get; set; }

        /// <summary>画面の設定グリッド</summary>
        public DataGridViewExTree DgvDataSet { get; set; }
    }
}
