using System;

namespace LanreVel
{
  /// <summary>
  /// アプリケーション例外
  /// </summary>
  internal class GALVORIOException : Exception
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal GALVORIOException(string message) : base(message)
    {
    }
  }
}
