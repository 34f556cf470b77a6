/*
 * VersionInfo holds CPU and DSP version strings that default to "--.--". VersionDao reads these
 * versions as BCD items from the version block of the DataManager image and formats them for the
 * title bar. Decoded text of exactly four characters, "XXYY", becomes "XX.YY"; any other length
 * leaves the default. ChkCustomData and ChkDCRVersionData wrap a caller's byte array in a new
 * DataManager and read item offsets directly in that array, without adding the version block
 * address.
 */
using System;
using System.Collections.Generic;
using LanreVel;

namespace LanreVel
{
  /// <summary>
  /// バージョン情報を保持するクラス
  /// </summary>
  internal class VersionInfo
  {
    #region プロパティ
    /// <summary>CPU バージョン情報</summary>
    internal string CPUVer { get; set; }
    /// <summary>DSP バージョン情報</summary>
    internal string DSPVer { get; set; }
    #endregion プロパティ

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal VersionInfo()
    {
      // These defaults stay in place when no radio data has been read, or when decoded text is not
      // four characters long.
      CPUVer = "--.--";
      DSPVer = "--.--";
    }
    #endregion コンストラクタ
  }

  /// <summary>
  /// バージョン情報を格納したメモリマップを参照するためのクラス
  /// </summary>
  internal class VersionDao
  {
    /// <summary>
    /// Item offsets relative to the version block; built once in the constructor.
    /// </summary>
    private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable = null;

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal VersionDao()
    {
      createMemoryMapTable();
    }

    #region メモリマップテーブルを生成する
    /// <summary>
    /// メモリマップテーブルを生成する
    /// </summary>
    private void createMemoryMapTable()
    {
      // The CPU version is a 2-byte BCD field at offset 0, the DSP version a 2-byte BCD field at
      // offset 0xC, and Custom a single byte at offset 5.
      _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>()
      {
        { DaoItemId.CPUVertsion, new MemoryMapTableData(MemoryMapTable.ConvType.BCD, 0, 2) },
        { DaoItemId.DSPVertsion, new MemoryMapTableData(MemoryMapTable.ConvType.BCD, 0xC, 2) },
        { DaoItemId.Custom, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 5, 1) },
      };
    }
    #endregion メモリマップテーブルを生成する
    #endregion コンストラクタ

    #region メソッド
    /// <summary>
    /// タイトルに表示するバージョン情報をすべて返す
    /// </summary>
    /// <returns>バージョン情報</returns>
    internal VersionInfo GetTitleDispData()
    {
      VersionInfo versionInfo = new VersionInfo();

      // Without radio data, nothing is read from the image, and both fields keep "--.--".
      if (!DataManagerUtil.GetDataManager().ReadRadio)
      {
        // 単体でデータ通信していない場合、"--.--"をそのまま返す
        return versionInfo;
      }

      // Example: decoded text "0123" becomes "01.23"; text of any other length leaves "--.--".
      var wVal = Convert.ToString(GetItemData(DaoItemId.CPUVertsion));

      if (wVal.Length == 4)
      {
        versionInfo.CPUVer = string.Format("{0}.{1}", wVal.Substring(0, 2), wVal.Substring(2));
      }

      wVal = Convert.ToString(GetItemData(DaoItemId.DSPVertsion));

      if (wVal.Length == 4)
      {
        versionInfo.DSPVer = string.Format("{0}.{1}", wVal.Substring(0, 2), wVal.Substring(2));
      }

      return versionInfo;
    }

    /// <summary>
    /// 指定したアイテムのデータを返す
    /// </summary>
    /// <param name="tblId">IDメンバ</param>
    /// <returns>データ取得(結果)</returns>
    internal object GetItemData(DaoItemId tblId)
    {
      DataManager dataManager = DataManagerUtil.GetDataManager();
      // Uses the shared DataManager; the two-argument overload reads the same item from whichever
      // DataManager it is given.
      return GetItemData(tblId, dataManager);
    }

    /// <summary>
    /// 指定したアイテムのデータを返す
    /// </summary>
    /// <param name="tblId">IDメンバ</param>
    /// <param name="dataManager">データ管理メンバ</param>
    /// <returns>データ取得(結果)</returns>
    /// <remarks>
    /// 今後、データ管理のバックアップ等で元データを対象に取得する場合に使用する
    /// </remarks>
    internal object GetItemData(DaoItemId tblId, DataManager dataManager)
    {
      // This guard runs before the lookup, so undefined IDs raise GALVORIOException rather than
      // KeyNotFoundException.
      if (!Enum.IsDefined(typeof(DaoItemId), tblId))
      {
        throw new GALVORIOException("Invalid ID");
      }

      // The version block address is added even for a DataManager passed in, so its data must
      // follow the full memory-map layout.
      ushort blockAddress = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.Version);

      MemoryMapTableData memoryMapTableData = _MemoryMapTable[tblId];
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      MtableData.MemoryPosition += blockAddress;

      return dataManager.GetData(MtableData);
    }

    /// <summary>
    /// 対象データの有無確認
    /// </summary>
    /// <param name="chkData"></param>
    /// <returns></returns>
    internal bool ChkCustomData(byte[] chkData)
    {
      // The array is read as-is: offset 5 is used directly, without the version block address.
      DataManager dataManager = new DataManager(chkData);

      MemoryMapTableData memoryMapTableData = _MemoryMapTable[DaoItemId.Custom];
      // Any nonzero byte at that position counts as present, and only 0 returns false.
      if (Convert.ToByte(dataManager.GetData(memoryMapTableData)) == 0)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// 生産エビバージョンチェック
    /// </summary>
    /// <param name="chkData"></param>
    /// <returns></returns>
    internal bool ChkDCRVersionData(byte[] chkData)
    {
      bool chkTP = false;
      DataManager dataManager = new DataManager(chkData);

      // Reads the DSP field at offset 0xC of chkData directly, without adding the block address.
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[DaoItemId.DSPVertsion];
      var wVal = Convert.ToString(dataManager.GetData(memoryMapTableData));

      // Decoded text of any length other than four returns false without any comparison.
      if (wVal.Length == 4)
      {
        // 03.04を対象とする
        chkTP = wVal.Equals("0304");
      }

      return chkTP;
    }
    #endregion メソッド

    #region データ型enum
    /// <summary>
    /// 定全般情報を表すデータ情報
    /// </summary>
    internal enum DaoItemId
    {
      ///<summary>CPUバージョン情報</summary>
      CPUVertsion = 0,
      ///<summary>DSPバージョン情報</summary>
      DSPVertsion = 1,
      ///<summary>対象商品</summary>
      Custom = 2
    }
    #endregion データ型enum
  }
}
