/*
 * Copies the fixed 8-byte tag record of a channel within the shared memory image, either from one
 * channel slot to another or from another image at the same offset. Both operations get their
 * position from getTagDataMemoryPosition, which adds the Tag block's start address to the data
 * manager's list offset for the index. When the index is DATA_NUM or more, that helper returns -1
 * and the copy is skipped without any error.
 */
using System;

namespace LanreVel
{
  /// <summary>
  /// チャンネル毎のTAGデータにアクセスするクラス
  /// </summary>
  internal class TagDataDao
  {
    #region 定数
    /// <summary>1チャンネルのTAGサイズ</summary>
    internal const int DATA_SIZE = 8;
    /// <summary>チャンネル数</summary>
    internal const int DATA_NUM = 100;
    #endregion 定数

    #region 公開メソッド
    /// <summary>
    /// TAGデータをコピーする
    /// </summary>
    /// <param name="oldIndex">コピー元</param>
    /// <param name="newIndex">コピー先</param>
    internal void MoveChannelTagDat(int oldIndex, int newIndex)
    {
      int oldDataMemoryPosition = getTagDataMemoryPosition(oldIndex);
      int newDataMemoryPosition = getTagDataMemoryPosition(newIndex);
      // If either slot is rejected, nothing is copied, so a partial move never happens.
      if (oldDataMemoryPosition == -1 || newDataMemoryPosition == -1)
      {
        return;
      }

      byte[] binaryData = DataManagerUtil.GetDataManager().BinaryData;
      // Source and destination are the same array; Array.Copy gives the correct result even when
      // the two 8-byte ranges overlap.
      Array.Copy(binaryData, oldDataMemoryPosition, binaryData, newDataMemoryPosition, DATA_SIZE);
    }

    /// <summary>
    /// TAGデータをイメージの同じ位置からコピーする
    /// </summary>
    /// <param name="index">チャンネルインデックス</param>
    /// <param name="setDat">メモリイメージ</param>
    internal void SetChannelTagDat(int index, byte[] setDat)
    {
      int dataMemoryPosition = getTagDataMemoryPosition(index);
      if (dataMemoryPosition == -1)
      {
        return;
      }

      // setDat must be laid out like BinaryData, because the record is read from setDat at the
      // same absolute offset it is written to.
      Array.Copy(setDat, dataMemoryPosition, DataManagerUtil.GetDataManager().BinaryData, dataMemoryPosition, DATA_SIZE);
    }

    /// <summary>
    /// TAGデータのメモリ位置を返す（範囲外は-1）
    /// </summary>
    private int getTagDataMemoryPosition(int index)
    {
      if (index >= DATA_NUM)
      {
        return -1;
      }

      ushort memBlockAddr = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.Tag);
      // The offset of the record inside the Tag block comes from the data manager, given the
      // record size of DATA_SIZE bytes.
      return memBlockAddr + DataManagerUtil.GetDataManager().GetListMemoryPosition(index, DATA_SIZE);
    }
    #endregion 公開メソッド
  }
}
