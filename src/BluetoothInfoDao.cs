/*
 * Reads and writes the Bluetooth settings kept in the shared binary image held by the DataManager.
 * A small per-item table gives each item's conversion type, offset, size and bit position,
 * relative to the start of the Bluetooth block. Each get or set copies the item's entry, adds the
 * block's base address from MemoryMapTable, and passes that absolute descriptor to the
 * DataManager. The table is built once in the constructor and is only read after that.
 */
using System;
using System.Collections.Generic;
using LanreVel;

namespace LanreVel
{
  /// <summary>
  /// Blue Toothの情報を扱うクラス
  /// </summary>
  internal class BluetoothInfoDao
  {
    #region メンバ変数
    /// <summary>
    /// Item positions relative to the start of the Bluetooth block; filled by the constructor and
    /// not changed afterwards.
    /// </summary>
    private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable = null;
    #endregion メンバ変数

    #region 公開メソッド
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal BluetoothInfoDao()
    {
      createMemoryMapTable();
    }

    /// <summary>
    /// メモリマップテーブルを生成する
    /// </summary>
    private void createMemoryMapTable()
    {
      // The single entry is a Bit item at offset 0 with size 2 and bit position 6, which matches
      // bits 6 and 7 named on the enum member.
      _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>()
      {
        { DaoItemId.BTFunction, new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 0, 2, 6) },
      };
    }

    /// <summary>
    /// 指定したアイテムのデータを返す
    /// </summary>
    /// <param name="tblId">データ指定</param>
    /// <returns>データ取得(結果)</returns>
    internal object GetItemData(DaoItemId tblId)
    {
      // Checking before the dictionary lookup makes an undefined ID raise GALVORIOException rather
      // than KeyNotFoundException.
      if (!Enum.IsDefined(typeof(DaoItemId), tblId))
      {
        throw new GALVORIOException("Invalid ID");
      }

      DataManager dataManager = DataManagerUtil.GetDataManager();

      ushort blockAddress = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.BluetoothInfo);
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[tblId];
      // The block address is added to a new descriptor, so the table entry stays relative to the
      // block and repeated calls do not move it further.
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      // Example: if the Bluetooth block starts at 0x100, BTFunction resolves to 0x100 + 0 = 0x100.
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
      // This method has no Enum.IsDefined check, so an ID without a table entry fails at the
      // lookup below with KeyNotFoundException.
      DataManager dataManager = DataManagerUtil.GetDataManager();

      ushort blockAddress = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.BluetoothInfo);
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[tblId];
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      MtableData.MemoryPosition += blockAddress;

      dataManager.SetData(MtableData, setData);
    }
    #endregion 公開メソッド

    #region 公開データ型
    /// <summary>
    /// Blue Tooth情報を表すデータ情報
    /// </summary>
    internal enum DaoItemId
    {
      ///<summary>Bluetoothの機能 (メモリマップのbit6、7が連動して動作する)</summary>
      BTFunction = 0,
    }
    #endregion 公開データ型
  }
}
