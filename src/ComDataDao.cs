/*
 * Gives screens access to the ComData block of the shared memory image, which holds a single byte
 * item. The constructor builds the template table. getTableData copies an entry and adds the block
 * start, and the get and set methods hand the result to the shared DataManager.
 */
using System;
using System.Collections.Generic;

namespace LanreVel
{
  /// <summary>
  /// 機器共通データ（ComData）を参照するためのクラス
  /// </summary>
  internal class ComDataDao
  {
    #region メンバ変数
    /// <summary>
    /// ComDataブロック内の位置
    /// </summary>
    private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable = null;
    #endregion メンバ変数

    #region Publicメソッド
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal ComDataDao()
    {
      _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>()
      {
        { DaoItemId.DigitalEncryExAll, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 0, 1) },
      };
    }

    /// <summary>
    /// 指定したアイテムの画面表示用データを返す
    /// </summary>
    /// <param name="tblId">データ指定</param>
    /// <returns>表示する値（未設定の255は0）</returns>
    internal object GetConvItemData(DaoItemId tblId)
    {
      // The Byte conversion returns a boxed byte, so the cast unboxes it directly.
      byte data = (byte)DataManagerUtil.GetDataManager().GetData(getTableData(tblId));
      // 255は未設定として0で表示する
      if (data == 255)
      {
        data = 0;
      }
      // Returned boxed as a byte, so callers must unbox it as byte and not as int.
      return data;
    }

    /// <summary>
    /// 指定したアイテムにデータを設定する
    /// </summary>
    /// <param name="tblId">データ指定</param>
    /// <param name="setData">設定データ</param>
    internal void SetItemData(DaoItemId tblId, object setData)
    {
      // No 255 mapping happens on the way in, so a 0 shown on screen and saved back is written as
      // 0.
      DataManagerUtil.GetDataManager().SetData(getTableData(tblId), setData);
    }

    /// <summary>
    /// ブロック先頭を足したメモリマップ項目を返す
    /// </summary>
    private MemoryMapTableData getTableData(DaoItemId tblId)
    {
      ushort blockAddress = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.ComData);
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[tblId];
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      // Only the block start is added, since each item's position in the template is already
      // relative to the block.
      MtableData.MemoryPosition += blockAddress;
      return MtableData;
    }
    #endregion Publicメソッド

    #region DataTypeEnum
    /// <summary>
    /// 機器共通データを表すデータ情報
    /// </summary>
    internal enum DaoItemId
    {
      ///<summary>暗号化Ex設定区分(全体)（GALVORIOCommonSet.CD062）</summary>
      DigitalEncryExAll = 0,
    }
    #endregion DataTypeEnum
  }
}
