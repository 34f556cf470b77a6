/*
 * Plain holder for one channel's extended settings: its index, encryption-extension byte and RepCH
 * flag, filled by ChannelExDataDao.GetChannelExData.
 */
using System;

namespace LanreVel
{
  /// <summary>
  /// チャンネル毎の拡張情報を保持するデータクラス
  /// DAOのリストにて返されるクラス
  /// </summary>
  internal class ChannelExData
  {
    #region プロパティ
    /// <summary>チャンネルインデックスNo</summary>
    internal int Index { get; set; }
    /// <summary>暗号化拡張データ</summary>
    internal byte EncryptionEx { get; set; }
    /// <summary> RepCH(RF Expert)</summary>
    internal bool RepCH { get; set; }
    #endregion プロパティ

    #region コンストラクタ
    internal ChannelExData()
    {
    }
    #endregion コンストラクタ
  }
}
