/*
 * Keeps one shared DataManager in a static field so that classes such as ModelInfoDao can reach it
 * without passing it around.
 */
using System;

namespace LanreVel
{
  /// <summary>
  /// 共用のDataManagerを保持するクラス
  /// </summary>
  internal static class DataManagerUtil
  {
    /// <summary>共用のDataManager</summary>
    private static DataManager _dataManager = null;

    /// <summary>
    /// 共用のDataManagerを取得する
    /// </summary>
    internal static DataManager GetDataManager()
    {
      // Returns null until SetDataManager has been called, so callers must run after it is set.
      return _dataManager;
    }

    /// <summary>
    /// 共用のDataManagerを設定する
    /// </summary>
    internal static void SetDataManager(DataManager dataManager)
    {
      _dataManager = dataManager;
    }
  }
}
