/*
 * Maps three per-channel allocation tables (CH, Scan1 and Scan2) onto the Allocation block of the
 * shared memory image, and reads or writes one byte per channel. The constructor builds a template
 * dictionary of table offsets. Each access goes through getTableData, which copies a template
 * entry and adds the block start and the channel index, so callers pass only a table and a channel
 * index. The resulting single-byte items are handed to the shared DataManager from
 * DataManagerUtil.GetDataManager().
 */
using System;
using System.Collections.Generic;

namespace LanreVel
{
  /// <summary>
  /// チャンネル割り当て状況（CH・スキャン1・スキャン2）にアクセスするクラス
  /// </summary>
  internal class AlllocationDataDao
  {
    #region メンバ変数
    /// <summary>
    /// 各割り当て表のブロック内の先頭（1チャンネル1バイト、0:割り当てあり 0xFF:なし）
    /// </summary>
    private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable = null;
    #endregion メンバ変数

    #region 定数
    /// <summary>チャンネル数</summary>
    internal const int DATA_NUM = 100;
    #endregion 定数

    #region 公開メソッド
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal AlllocationDataDao()
    {
      createMemoryMapTable();
    }

    /// <summary>
    /// メモリマップテーブルを生成する
    /// </summary>
    private void createMemoryMapTable()
    {
      // The tables sit back to back, DATA_NUM bytes each: CH starts at offset 0, Scan1 at 100 and
      // Scan2 at 200 from the block start.
      _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>()
      {
        {DaoItemId.CH, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 0, 1)},
        {DaoItemId.Scan1, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, DATA_NUM, 1)},
        {DaoItemId.Scan2, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, DATA_NUM * 2, 1)},
      };
    }

    /// <summary>
    /// 割り当て状況を返す
    /// </summary>
    /// <param name="item">割り当て表</param>
    /// <param name="index">チャンネルインデックス</param>
    internal byte GetAlllocationData(DaoItemId item, int index)
    {
      // The Byte conversion returns a boxed byte, so this cast unboxes it directly.
      return (byte)DataManagerUtil.GetDataManager().GetData(getTableData(item, index));
    }

    /// <summary>
    /// 割り当て状況を設定する
    /// </summary>
    /// <param name="item">割り当て表</param>
    /// <param name="index">チャンネルインデックス</param>
    /// <param name="setData">設定値</param>
    internal void SetAlllocationData(DaoItemId item, int index, byte setData)
    {
      DataManagerUtil.GetDataManager().SetData(getTableData(item, index), setData);
    }

    /// <summary>
    /// 割り当て状況をイメージの同じ位置からコピーする
    /// </summary>
    /// <param name="item">割り当て表</param>
    /// <param name="index">チャンネルインデックス</param>
    /// <param name="setDat">メモリイメージ</param>
    internal void SetAlllocationData(DaoItemId item, int index, byte[] setDat)
    {
      MemoryMapTableData MtableData = getTableData(item, index);
      // Copies one byte from the same absolute position in another image, with no conversion, so
      // setDat must share the layout of the shared image.
      DataManagerUtil.GetDataManager().BinaryData[MtableData.MemoryPosition] = setDat[MtableData.MemoryPosition];
    }

    /// <summary>
    /// ブロック先頭とチャンネル位置を足したメモリマップ項目を返す
    /// </summary>
    private MemoryMapTableData getTableData(DaoItemId item, int index)
    {
      ushort blockAddress = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.Allocation);
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[item];
      // A new item is built so that adding the offset below leaves the dictionary's template entry
      // unchanged for later calls.
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      // Example: Scan1 with index 5 resolves to block start + 100 + 5.
      MtableData.MemoryPosition += blockAddress + index;
      return MtableData;
    }
    #endregion 公開メソッド

    #region 公開データ型
    /// <summary>
    /// 割り当て表
    /// </summary>
    internal enum DaoItemId
    {
      ///<summary>チャンネル割り当て</summary>
      CH = 0,
      ///<summary>スキャン1</summary>
      Scan1 = 1,
      ///<summary>スキャン2</summary>
      Scan2 = 2,
    }
    #endregion 公開データ型
  }
}
