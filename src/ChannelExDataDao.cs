/*
 * Reads and writes per-channel extended settings in the DataManager's binary image. There,
 * DATA_NUM records of DATA_SIZE bytes lie back to back, starting at the CHSetEx block address.
 * getChannelDataMemoryPosition turns a channel index into the start address of its record, or into
 * -1 when the index is too large, and each method that takes an index returns null or does nothing
 * on -1. Field reads and writes copy an entry of the relative item table and add the record start.
 * The byte-array methods copy whole records into, or within, DataManager.BinaryData.
 */
using System;
using System.Collections.Generic;
using LanreVel;

namespace LanreVel
{
  /// <summary>
  /// チャンネル毎の拡張設定値にアクセスするクラスのスーパークラス
  /// </summary>
  internal class ChannelExDataDao
  {
    #region メンバ変数
    /// <summary>
    /// Item offsets relative to the start of one channel record; built in the constructor.
    /// </summary>
    private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable = null;
    #endregion メンバ変数

    #region 定数
    /// <summary>
    /// Bytes per channel record, used both as the index stride and as the copy length of the
    /// whole-record methods.
    /// </summary>
    internal const int DATA_SIZE = 3;
    /// <summary>
    /// Number of channel records; valid indexes are 0 to 99.
    /// </summary>
    internal const int DATA_NUM = 100;
    #endregion 定数

    #region 公開メソッド
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal ChannelExDataDao()
    {
      createMemoryMapTable();
    }

    /// <summary>
    /// メモリマップテーブルを生成する
    /// </summary>
    private void createMemoryMapTable()
    {
      // EncryptionEx is the whole first byte of a record, and RepCH is a Bool of size 1 at offset
      // 1, bit 0; the third byte of each three-byte record has no entry in this table.
      _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>()
      {
        {DaoItemId.EncryptionEx, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 0, 1)},
        {DaoItemId.RepCH, new MemoryMapTableData(MemoryMapTable.ConvType.Bool, 1, 1, 0)},
      };
    }

    /// <summary>
    /// チャンネル拡張情報のリストを返す
    /// </summary>
    /// <returns>戻り値：チャンネル拡張情報のリスト</returns>
    internal List<ChannelExData> GetChannelExListData()
    {
      // チャンネル数文繰り返し
      List<ChannelExData> channelExDataList = new List<ChannelExData>();

      // Every index in this loop is below DATA_NUM, so GetChannelExData never returns null here,
      // and the list always holds 100 entries in index order.
      for (int i = 0; i < DATA_NUM; i++)
      {
        ChannelExData chEx = GetChannelExData(i);

        // チャンネル情報を纏めて、リストに追加する
        channelExDataList.Add(chEx);
      }

      return channelExDataList;
    }

    /// <summary>
    /// 指定したチャンネル拡張アイテムのデータを返す
    /// </summary>
    /// <param name="index">指定したチャンネル</param>
    /// <returns>戻り値：チャンネル拡張情報</returns>
    internal ChannelExData GetChannelExData(int index)
    {
      // チャンネルインデックスからのデータメモリ位置取得
      int dataMemoryPosition = getChannelDataMemoryPosition(index);
      if (dataMemoryPosition == -1)
      {
        return null;
      }

      DataManager dataManager = DataManagerUtil.GetDataManager();
      ChannelExData channelEx = new ChannelExData();
      channelEx.Index = index;

      // 各項目を取り扱える型に変換して変数に格納し、リストを作る
      foreach (var memoryMapTableData in _MemoryMapTable)
      {
        // Example: for channel 2 the record starts 6 bytes into the block, so EncryptionEx is read
        // at block + 6 and RepCH at block + 7.
        MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.Value.DataType, memoryMapTableData.Value.MemoryPosition, memoryMapTableData.Value.Size, memoryMapTableData.Value.BitPosition);
        MtableData.MemoryPosition += dataMemoryPosition;
        switch (memoryMapTableData.Key)
        {
          case DaoItemId.EncryptionEx: // 暗号化拡張データ
            channelEx.EncryptionEx = Convert.ToByte(dataManager.GetData(MtableData));
            // A stored 255 is reported to callers as 0; only the returned object changes, and the
            // byte in the image stays as it was.
            if (channelEx.EncryptionEx == 255)
            {
              channelEx.EncryptionEx = 0;
            }
            break;
          case DaoItemId.RepCH: // RepCH(RF Expert)
            channelEx.RepCH = Convert.ToBoolean(dataManager.GetData(MtableData));
            break;
        }
      }

      return channelEx;
    }

    /// <summary>
    /// 指定したチャンネル拡張アイテムのデータを返す
    /// </summary>
    /// <param name="index">指定したチャンネル</param>
    /// <param name="item">アイテム情報</param>
    /// <returns>戻り値：取得データ</returns>
    internal object GetChannelItemData(int index, DaoItemId item)
    {
      // チャンネルインデックスからのデータメモリ位置取得
      int dataMemoryPosition = getChannelDataMemoryPosition(index);
      if (dataMemoryPosition == -1)
      {
        return null;
      }

      DataManager dataManager = DataManagerUtil.GetDataManager();

      // There is no enum check here, so an item without a table entry throws KeyNotFoundException.
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[item];
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      MtableData.MemoryPosition += dataMemoryPosition;

      return dataManager.GetData(MtableData);
    }

    /// <summary>
    /// チャンネルのデータメモリ位置を返す
    /// </summary>
    /// <param name="index">チャンネルのインデックス番号</param>
    /// <returns>戻り値：チャンネル拡張情報の開始アドレス</returns>
    private int getChannelDataMemoryPosition(int index)
    {
      int dataMemoryPosition = -1;

      // Indexes of DATA_NUM (100) and above return -1; negative indexes are not checked.
      if (index >= DATA_NUM)
      {
        return dataMemoryPosition;
      }

      ushort memBlockAddr = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.CHSetEx);

      // Example: index 5 gives 5 * 3 = 15, so that record starts 15 bytes after the CHSetEx block
      // address.
      int channelDataMemoryPosition = index * DATA_SIZE;
      dataMemoryPosition = memBlockAddr + channelDataMemoryPosition;

      return dataMemoryPosition;
    }

    /// <summary>
    /// 指定したデータ情報をチャンネルに登録する
    /// </summary>
    /// <param name="index">チャンネルインデックス</param>
    /// <param name="item">アイテム情報</param>
    /// <param name="setData">設定する値</param>
    internal void SetChannelExItemData(int index, DaoItemId item, object setData)
    {
      // チャンネルインデックスからのデータメモリ位置取得
      int dataMemoryPosition = getChannelDataMemoryPosition(index);
      if (dataMemoryPosition == -1)
      {
        return;
      }

      MemoryMapTableData memoryMapTableData = _MemoryMapTable[item];
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      MtableData.MemoryPosition += dataMemoryPosition;

      DataManagerUtil.GetDataManager().SetData(MtableData, setData);
    }

    /// <summary>
    /// チャンネルにデータを設定する
    /// </summary>
    /// <param name="index">チャンネルのインデックス</param>
    /// <param name="setDat">設定データ</param>
    internal void SetChannelExData(int index, byte[] setDat)
    {
      // チャンネルインデックスからのデータメモリ位置取得
      int dataMemoryPosition = getChannelDataMemoryPosition(index);
      if (dataMemoryPosition == -1)
      {
        return;
      }

      DataManager dataManager = DataManagerUtil.GetDataManager();

      // The source offset in setDat is the same absolute position as the target, so setDat must
      // reach at least position + 3 bytes, or Array.Copy throws.
      Array.Copy(setDat, dataMemoryPosition, dataManager.BinaryData, dataMemoryPosition, DATA_SIZE);
      dataManager = null;
    }

    /// <summary>
    /// 指定したデータ情報を登録する
    /// </summary>
    /// <param name="index">データ情報を登録するインデックス位置</param>
    /// <param name="setDat">データ情報</param>
    internal void SetChannelDat(int index, byte[] setDat)
    {
      // チャンネルインデックスからのデータメモリ位置取得
      int dataMemoryPosition = getChannelDataMemoryPosition(index);
      if (dataMemoryPosition == -1)
      {
        return;
      }

      DataManager dataManager = DataManagerUtil.GetDataManager();

      // Performs the same record copy as SetChannelExData, reading setDat at the record's absolute
      // position.
      Array.Copy(setDat, dataMemoryPosition, dataManager.BinaryData, dataMemoryPosition, DATA_SIZE);
      dataManager = null;
    }

    /// <summary>
    /// 指定したデータ情報を移動する
    /// </summary>
    /// <param name="oldIndex">データ情報の移動元</param>
    /// <param name="newIndex">データ情報の移動先</param>
    internal void MoveChannelDat(int oldIndex, int newIndex)
    {
      // チャンネルインデックスからのデータメモリ位置取得
      int oldDataMemoryPosition = getChannelDataMemoryPosition(oldIndex);
      if (oldDataMemoryPosition == -1)
      {
        return;
      }

      // チャンネルインデックスからのデータメモリ位置取得
      int newDataMemoryPosition = getChannelDataMemoryPosition(newIndex);
      // Both indexes are checked before anything is copied, so one out-of-range index leaves the
      // image unchanged.
      if (newDataMemoryPosition == -1)
      {
        return;
      }

      DataManager dataManager = DataManagerUtil.GetDataManager();

      // Copies one 3-byte record inside BinaryData and leaves the source record as it was;
      // example: moving 0 to 4 copies block bytes 0–2 onto bytes 12–14.
      Array.Copy(dataManager.BinaryData, oldDataMemoryPosition, dataManager.BinaryData, newDataMemoryPosition, DATA_SIZE);
      dataManager = null;
    }
    #endregion 公開メソッド

    #region 公開データ型
    /// <summary>
    /// チャンネル拡張情報を表すデータ情報
    /// </summary>
    internal enum DaoItemId
    {
      ///<summary>暗号化拡張</summary>
      EncryptionEx = 0,
      ///<summary>RepCH(RFExpert)</summary>
      RepCH = 1,
    }
    #endregion 公開データ型
  }
}
