/*
 * Reads and writes user-setting items in the UserSet block of the shared memory image. The
 * constructor maps each item ID to a position relative to the block start. getTableData builds a
 * new entry from that mapping and adds the block's base address, so the stored table keeps
 * relative offsets. Get and Set pass that absolute entry to the data manager, which performs the
 * conversion named by the entry's type.
 */
using System;
using System.Collections.Generic;

namespace LanreVel
{
  /// <summary>
  /// ユーザ設定（UserSet）を参照するためのクラス
  /// </summary>
  internal class UserSetDao
  {
    #region メンバ変数
    /// <summary>
    /// UserSetブロック内の位置
    /// </summary>
    private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable = null;
    #endregion メンバ変数

    #region Publicメソッド
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal UserSetDao()
    {
      // DigitalEncryEx is a Byte value at relative offset 0, 1 byte long.
      _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>()
      {
        { DaoItemId.DigitalEncryEx, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 0, 1) },
      };
    }

    /// <summary>
    /// 指定したアイテムのデータを返す
    /// </summary>
    /// <param name="tblId">データ指定</param>
    /// <returns>データ取得(結果)</returns>
    internal object GetItemData(DaoItemId tblId)
    {
      // An ID that is not in the table fails in the dictionary lookup inside getTableData with
      // KeyNotFoundException.
      return DataManagerUtil.GetDataManager().GetData(getTableData(tblId));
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
    /// ブロック先頭を足したメモリマップ項目を返す
    /// </summary>
    private MemoryMapTableData getTableData(DaoItemId tblId)
    {
      ushort blockAddress = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.UserSet);
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[tblId];
      // A new entry is built so that the base address is added only to this copy. The table entry
      // therefore stays relative, and repeated calls do not move it by the block address again.
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      MtableData.MemoryPosition += blockAddress;
      return MtableData;
    }
    #endregion Publicメソッド

    #region DataTypeEnum
    /// <summary>
    /// ユーザ設定を表すデータ情報
    /// </summary>
    internal enum DaoItemId
    {
      ///<summary>暗号化Ex設定区分(各TI/CI)（GALVORIOCommonSet.CD063）</summary>
      DigitalEncryEx = 0,
    }
    #endregion DataTypeEnum
  }
}
