/*
 * Display entry pairing a channel slot index with its label; it starts as index 0 with an empty
 * label, and ChannelListDao fills both.
 */
using System;

namespace LanreVel
{
  /// <summary>
  /// チャンネルNo表示用のクラス
  /// </summary>
  internal class ChannelNoList
  {
    #region メンバ変数
    /// <summary>チャンネルインデックスNo</summary>
    internal int Index { get; set; }
    /// <summary>チャンネルNo文字列</summary>
    internal string CHNo { get; set; }
    #endregion メンバ変数

    #region コンストラクタ
    internal ChannelNoList()
    {
      Index = 0;
      CHNo = String.Empty;
    }
    #endregion コンストラクタ
  }
}
