using System;
using System.Windows.Forms;

namespace LanreVel
{
    /// <summary>
    /// チャンネル一覧画面（MainFrame.UpdateListReDisplayの再表示対象名として使用）
    /// </summary>
    public class FormChannel : Form
    {
    }
}
