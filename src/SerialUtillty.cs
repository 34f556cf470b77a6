using System;

namespace LanreVel
{
  /// <summary>
  /// シリアル通信の定義
  /// </summary>
  internal static class SerialUtillty
  {
    /// <summary>
    /// 書き込みモード
    /// </summary>
    internal enum WriteMode
    {
      /// <summary>全項目</summary>
      ALL = 0,
      DigitalID,
      DigitalIDExp,
      AnalogID,
      EncryptionID,
      IncomAction,
      ShortMessage,
      SimplicityMenu,
      ExpansionMenu,
      /// <summary>デバッグ専用</summary>
      DebugALL,
      /// <summary>初期値書き込み</summary>
      DataInit
    }

    /// <summary>
    /// シリアル通信結果
    /// </summary>
    internal enum SerialStatus
    {
      /// <summary>正常</summary>
      Success = 0,
      /// <summary>応答なし（タイムアウト・中止）</summary>
      TimeOut,
      /// <summary>無線機が受信を拒否した（NAK）</summary>
      NakError,
      /// <summary>応答のチェックサム異常</summary>
      SumError,
      /// <summary>通信路の異常</summary>
      PortError
    }
  }
}
