/*
 * Reads and writes the memory-channel area of the DataManager image through a fixed table of
 * fifteen items, each positioned relative to the MemCH block. For the five memory channels, even
 * offsets 0–8 hold the group byte and odd offsets 1–9 hold the channel byte. Bytes 10–12 hold
 * four-bit LED fields, two to a byte. GetItemData and SetItemData copy the item's table entry, add
 * the MemCH block address from MemoryMapTable, and pass the resulting descriptor to the
 * DataManager.
 */
using System;
using System.Collections.Generic;
using LanreVel;

namespace LanreVel
{
  /// <summary>
  /// メモリCH情報を格納したメモリマップを参照するためのクラス
  /// </summary>
  internal class MemCHDataDao
  {
    #region メンバ変数
    /// <summary>
    /// Item positions relative to the start of the MemCH block; built by the constructor and only
    /// read afterwards.
    /// </summary>
    private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable = null;
    #endregion メンバ変数

    #region Publicメソッド
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal MemCHDataDao()
    {
      createMemoryMapTable();
    }

    /// <summary>
    /// メモリマップテーブルを生成する
    /// </summary>
    private void createMemoryMapTable()
    {
      // For channel n (1–5), the group byte is at 2(n−1) and the value byte at 2(n−1)+1, so
      // channel 3 uses offsets 4 and 5. LED n sits at offset 10 + (n−1)/2, at bit 0 for odd n and
      // bit 4 for even n, with width 4; LED5 is the low nibble of byte 12, and the high nibble of
      // that byte has no entry.
      _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>()
      {
        { DaoItemId.MemoryCh1Grp, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 0, 1) },
        { DaoItemId.MemoryCh2Grp, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 2, 1) },
        { DaoItemId.MemoryCh3Grp, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 4, 1) },
        { DaoItemId.MemoryCh4Grp, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 6, 1) },
        { DaoItemId.MemoryCh5Grp, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 8, 1) },
        { DaoItemId.MemoryCh1, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 1, 1) },
        { DaoItemId.MemoryCh2, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 3, 1) },
        { DaoItemId.MemoryCh3, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 5, 1) },
        { DaoItemId.MemoryCh4, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 7, 1) },
        { DaoItemId.MemoryCh5, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 9, 1) },
        { DaoItemId.MemoryChLed1, new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 10, 4, 0) },
        { DaoItemId.MemoryChLed2, new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 10, 4, 4) },
        { DaoItemId.MemoryChLed3, new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 11, 4, 0) },
        { DaoItemId.MemoryChLed4, new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 11, 4, 4) },
        { DaoItemId.MemoryChLed5, new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 12, 4, 0) },
      };
    }

    /// <summary>
    /// 指定したアイテムのデータを返す
    /// </summary>
    /// <param name="tblId">データ指定</param>
    /// <returns>データ取得(結果)</returns>
    internal object GetItemData(DaoItemId tblId)
    {
      // Undefined IDs are rejected before the lookup, so callers get GALVORIOException instead of
      // KeyNotFoundException.
      if (!Enum.IsDefined(typeof(DaoItemId), tblId))
      {
        throw new GALVORIOException("Invalid ID");
      }

      DataManager dataManager = DataManagerUtil.GetDataManager();

      ushort blockAddress = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.MemCH);
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[tblId];
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);

      // Example: if the MemCH block starts at 0x200, MemoryCh2 resolves to 0x203 and MemoryChLed4
      // resolves to 0x20B.
      MtableData.MemoryPosition += blockAddress;

      return dataManager.GetData(MtableData);
    }

    /// <summary>
    /// 指定したアイテムにデータを設定する
    /// </summary>
    /// <param name="tblId">データ指定</param>
    /// <param name="setData">設定データ</param>
    internal void SetItemData(DaoItemId tblId, object setData)
    {
      // There is no Enum.IsDefined check here; an ID without a table entry throws
      // KeyNotFoundException at the lookup.
      DataManager dataManager = DataManagerUtil.GetDataManager();

      ushort blockAddress = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.MemCH);
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[tblId];
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);

      MtableData.MemoryPosition += blockAddress;

      dataManager.SetData(MtableData, setData);
    }
    #endregion Publicメソッド

    #region DataTypeEnum
    /// <summary>
    /// メモリCH取得情報を表すデータ情報
    /// </summary>
    internal enum DaoItemId
    {
      ///<summary>Memory CHの相対周波数の10の位</summary>
      MemoryCh1Grp = 0,
      ///<summary>Memory CHの相対周波数の10の位</summary>
      MemoryCh2Grp = 1,
      ///<summary>Memory CHの相対周波数の10の位</summary>
      MemoryCh3Grp = 2,
      ///<summary>Memory CHの相対周波数の10の位</summary>
      MemoryCh4Grp = 3,
      ///<summary>Memory CHの相対周波数の10の位</summary>
      MemoryCh5Grp = 4,
      ///<summary>Memory CHの相対周波数</summary>
      MemoryCh1 = 5,
      ///<summary>Memory CHの相対周波数</summary>
      MemoryCh2 = 6,
      ///<summary>Memory CHの相対周波数</summary>
      MemoryCh3 = 7,
      ///<summary>Memory CHの相対周波数</summary>
      MemoryCh4 = 8,
      ///<summary>Memory CHの相対周波数</summary>
      MemoryCh5 = 9,
      ///<summary>Memory CHのLED状態</summary>
      MemoryChLed1 = 10,
      ///<summary>Memory CHのLED状態</summary>
      MemoryChLed2 = 11,
      ///<summary>Memory CHのLED状態</summary>
      MemoryChLed3 = 12,
      ///<summary>Memory CHのLED状態</summary>
      MemoryChLed4 = 13,
      ///<summary>Memory CHのLED状態</summary>
      MemoryChLed5 = 14,
    }
    #endregion DataTypeEnum
  }
}
