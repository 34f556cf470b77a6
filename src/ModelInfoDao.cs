/*
 * Reads and writes the model-information items held in the ModelInfo block of the shared
 * DataManager: model name, frequency band, maximum channel count and AK/BK type. Each item is
 * stored as an offset inside the block. getTableData copies the item and adds the block start, and
 * GetItemData or SetItemData hands that copy to the DataManager. GetItemData turns the band byte
 * into FreqExEnum, and CheckAKBKType casts the AK/BK byte to AKBKType.
 */
using System;
using System.Collections.Generic;

namespace LanreVel
{
  /// <summary>
  /// モデル情報を格納したメモリマップを参照するためのクラス
  /// </summary>
  internal class ModelInfoDao
  {
    #region メンバ変数
    /// <summary>
    /// ModelInfoブロック内の位置
    /// </summary>
    private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable = null;
    #endregion メンバ変数

    #region Publicメソッド
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal ModelInfoDao()
    {
      createMemoryMapTable();
    }

    /// <summary>
    /// メモリマップテーブルを生成する
    /// </summary>
    private void createMemoryMapTable()
    {
      // Offsets count from the block start. The name is text in bytes 0–7, followed by one byte
      // each for band (8), maximum channels (9) and AK/BK type (10), all inside the block's 0x20
      // bytes.
      _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>()
      {
        { DaoItemId.ModelName, new MemoryMapTableData(MemoryMapTable.ConvType.String, 0, 8) },
        { DaoItemId.FreqEx, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 8, 1) },
        { DaoItemId.MaxCH, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 9, 1) },
        { DaoItemId.AKBKType, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 10, 1) },
      };
    }

    /// <summary>
    /// 指定したアイテムのデータを返す
    /// </summary>
    /// <param name="tblId">データ指定</param>
    /// <returns>データ取得(結果) FreqExはGALVORIOCommonSet.FreqExEnum</returns>
    internal object GetItemData(DaoItemId tblId)
    {
      // Rejects cast integers outside 0–3, such as (DaoItemId)7, before the dictionary lookup
      // would throw KeyNotFoundException.
      if (!Enum.IsDefined(typeof(DaoItemId), tblId))
      {
        throw new GALVORIOException("Invalid ID");
      }

      object data = DataManagerUtil.GetDataManager().GetData(getTableData(tblId));
      if (tblId == DaoItemId.FreqEx)
      {
        // The cast relies on the DataManager returning a boxed byte for a Byte item; for example,
        // a stored 0 comes back as FreqExEnum.EX.
        return (GALVORIOCommonSet.FreqExEnum)(byte)data;
      }
      return data;
    }

    /// <summary>
    /// 指定したアイテムにデータを設定する
    /// </summary>
    /// <param name="tblId">データ指定</param>
    /// <param name="setData">設定データ</param>
    internal void SetItemData(DaoItemId tblId, object setData)
    {
      DataManagerUtil.GetDataManager().SetData(getTableData(tblId), setData);
    }

    /// <summary>
    /// AK/BKタイプを返す
    /// </summary>
    internal GALVORIOCommonSet.AKBKType CheckAKBKType()
    {
      return (GALVORIOCommonSet.AKBKType)(byte)GetItemData(DaoItemId.AKBKType);
    }

    /// <summary>
    /// ブロック先頭を足したメモリマップ項目を返す
    /// </summary>
    private MemoryMapTableData getTableData(DaoItemId tblId)
    {
      ushort blockAddress = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.ModelInfo);
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[tblId];
      // A fresh copy is made so that adding the block start never changes the shared entry in
      // _MemoryMapTable; otherwise each call would shift the offset again. For AKBKType, 10 plus
      // ModelInfo's 0x0000 gives address 10.
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      MtableData.MemoryPosition += blockAddress;
      return MtableData;
    }
    #endregion Publicメソッド

    #region DataTypeEnum
    /// <summary>
    /// モデル情報を表すデータ情報
    /// </summary>
    internal enum DaoItemId
    {
      ///<summary>モデル名</summary>
      ModelName = 0,
      ///<summary>周波数帯（GALVORIOCommonSet.FreqExEnum）</summary>
      FreqEx = 1,
      ///<summary>最大チャンネル数</summary>
      MaxCH = 2,
      ///<summary>AK/BKタイプ（GALVORIOCommonSet.AKBKType）</summary>
      AKBKType = 3,
    }
    #endregion DataTypeEnum
  }
}
