/*
 * Reads and writes fields of the 100 eight-byte channel records in the CHSet block of a memory
 * image. A template dictionary gives each field's offset, size, bit position and conversion type
 * within one record. getChannelDataMemoryPosition turns a channel index into the record start, and
 * getTableData adds that start to a copy of the template. The public single-item methods work on
 * the shared DataManager, while the private overloads take a DataManager so the two bulk methods
 * can rewrite every channel of a given image. An index of DATA_NUM or above is ignored on write
 * and reads back as null.
 */
using System;
using System.Collections.Generic;

namespace LanreVel
{
  /// <summary>
  /// チャンネル情報（CHSet）にアクセスするクラス
  /// </summary>
  internal class ChannelDataDao
  {
    #region メンバ変数
    /// <summary>
    /// 1チャンネル分のレコード内の位置
    /// </summary>
    private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable = null;
    #endregion メンバ変数

    #region 定数
    /// <summary>1チャンネルのサイズ</summary>
    internal const int DATA_SIZE = 8;
    /// <summary>チャンネル数</summary>
    internal const int DATA_NUM = 100;
    #endregion 定数

    #region 公開メソッド
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal ChannelDataDao()
    {
      createMemoryMapTable();
    }

    /// <summary>
    /// メモリマップテーブルを生成する
    /// </summary>
    private void createMemoryMapTable()
    {
      // Byte 0 of a record packs flags: bits 0–2 are SkyCh, MonitorCh and Analog, bit 3 is
      // Compander, and bits 4–5 hold the two-bit ToneType. Bytes 1–3 are single-byte fields,
      // ToneCode is a two-byte integer at bytes 4–5, and bytes 6 and 7 are not mapped here.
      _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>()
      {
        {DaoItemId.SkyCh, new MemoryMapTableData(MemoryMapTable.ConvType.Bool, 0, 1, 0)},
        {DaoItemId.MonitorCh, new MemoryMapTableData(MemoryMapTable.ConvType.Bool, 0, 1, 1)},
        {DaoItemId.Analog, new MemoryMapTableData(MemoryMapTable.ConvType.Bool, 0, 1, 2)},
        {DaoItemId.Compander, new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 0, 1, 3)},
        {DaoItemId.ToneType, new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 0, 2, 4)},
        {DaoItemId.TxFreq, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 1, 1)},
        {DaoItemId.RxFreq, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 2, 1)},
        {DaoItemId.ToneIndex, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 3, 1)},
        {DaoItemId.ToneCode, new MemoryMapTableData(MemoryMapTable.ConvType.Int, 4, 2)},
      };
    }

    /// <summary>
    /// 指定したチャンネルアイテムのデータを返す
    /// </summary>
    /// <param name="index">指定したチャンネル</param>
    /// <param name="item">アイテム情報</param>
    /// <returns>戻り値：取得データ（範囲外はnull）</returns>
    internal object GetChannelItemData(int index, DaoItemId item)
    {
      return GetChannelItemData(DataManagerUtil.GetDataManager(), index, item);
    }

    /// <summary>
    /// 指定したデータ情報をチャンネルに登録する
    /// </summary>
    /// <param name="index">チャンネルインデックス</param>
    /// <param name="item">アイテム情報</param>
    /// <param name="setData">設定する値</param>
    internal void SetChannelItemData(int index, DaoItemId item, object setData)
    {
      SetChannelItemData(DataManagerUtil.GetDataManager(), index, item, setData);
    }

    /// <summary>
    /// 指定したデータ情報を登録する（イメージの同じ位置からコピー）
    /// </summary>
    /// <param name="index">データ情報を登録するインデックス位置</param>
    /// <param name="setDat">メモリイメージ</param>
    internal void SetChannelDat(int index, byte[] setDat)
    {
      int dataMemoryPosition = getChannelDataMemoryPosition(index);
      if (dataMemoryPosition == -1)
      {
        return;
      }

      // Copies the whole eight-byte record from the same position in setDat, so setDat must share
      // the shared image's layout.
      Array.Copy(setDat, dataMemoryPosition, DataManagerUtil.GetDataManager().BinaryData, dataMemoryPosition, DATA_SIZE);
    }

    /// <summary>
    /// 指定したデータ情報をコピーする
    /// </summary>
    /// <param name="oldIndex">データ情報の移動元</param>
    /// <param name="newIndex">データ情報の移動先</param>
    internal void MoveChannelDat(int oldIndex, int newIndex)
    {
      int oldDataMemoryPosition = getChannelDataMemoryPosition(oldIndex);
      int newDataMemoryPosition = getChannelDataMemoryPosition(newIndex);
      if (oldDataMemoryPosition == -1 || newDataMemoryPosition == -1)
      {
        return;
      }

      byte[] binaryData = DataManagerUtil.GetDataManager().BinaryData;
      // The source record is left in place, so despite the method name this copies rather than
      // moves.
      Array.Copy(binaryData, oldDataMemoryPosition, binaryData, newDataMemoryPosition, DATA_SIZE);
    }

    /// <summary>
    /// ToneSettingにチャネルデータセット
    /// 全チャンネルのトーンコードをトーン種別とトーン番号から設定する
    /// </summary>
    /// <param name="dm">対象のデータ（省略時は共用データ）</param>
    internal void SetChannelDatToTSet(DataManager dm = null)
    {
      if (dm == null)
      {
        dm = DataManagerUtil.GetDataManager();
      }

      for (int i = 0; i < DATA_NUM; i++)
      {
        // ToneIndex is stored as one byte and is widened to int so it can index the tone lists.
        int toneIndex = Convert.ToInt32(GetChannelItemData(dm, i, DaoItemId.ToneIndex));
        ushort toneCode = 0;
        // ToneType is two bits wide, giving 0–3; any value that is neither CTCSS nor DCS leaves
        // toneCode at 0.
        switch ((GALVORIOChannel.CD036Code)Convert.ToInt32(GetChannelItemData(dm, i, DaoItemId.ToneType)))
        {
          case GALVORIOChannel.CD036Code.CTCSS:
            toneCode = GALVORIOChannel.CtcssToneList[toneIndex];
            break;
          case GALVORIOChannel.CD036Code.DCS:
            toneCode = GALVORIOChannel.DcsToneList[toneIndex];
            break;
        }
        // The code is written big-endian into bytes 4–5 of the record.
        SetChannelItemData(dm, i, DaoItemId.ToneCode, toneCode);
      }
    }

    /// <summary>
    /// 全チャンネルのコンパンダをAK/BKタイプに対応する値に書き換える
    /// </summary>
    /// <param name="dm">対象のデータ</param>
    internal void SetChannelDatCompanderSet(DataManager dm)
    {
      GALVORIOUtility.AKBKType compander = GALVORIOUtility.AKBKType.BK;
      // Only an AK result selects AK; every other result keeps the BK default.
      if ((new ModelInfoDao()).CheckAKBKType() == GALVORIOCommonSet.AKBKType.AK)
      {
        compander = GALVORIOUtility.AKBKType.AK;
      }

      for (int i = 0; i < DATA_NUM; i++)
      {
        // Compander is a one-bit field, so SetData keeps only the lowest bit of the enum's integer
        // value and leaves the other flags in byte 0 untouched.
        SetChannelItemData(dm, i, DaoItemId.Compander, compander);
      }
    }
    #endregion 公開メソッド

    #region 非公開メソッド
    /// <summary>
    /// 指定したデータのチャンネルアイテムを返す
    /// </summary>
    private object GetChannelItemData(DataManager dm, int index, DaoItemId item)
    {
      int dataMemoryPosition = getChannelDataMemoryPosition(index);
      if (dataMemoryPosition == -1)
      {
        return null;
      }

      // An out-of-range index returns null instead of throwing; Convert.ToInt32 turns that null
      // into 0 in SetChannelDatToTSet.
      return dm.GetData(getTableData(dataMemoryPosition, item));
    }

    /// <summary>
    /// 指定したデータのチャンネルアイテムに設定する
    /// </summary>
    private void SetChannelItemData(DataManager dm, int index, DaoItemId item, object setData)
    {
      int dataMemoryPosition = getChannelDataMemoryPosition(index);
      if (dataMemoryPosition == -1)
      {
        return;
      }

      dm.SetData(getTableData(dataMemoryPosition, item), setData);
    }

    /// <summary>
    /// チャンネル先頭を足したメモリマップ項目を返す
    /// </summary>
    private MemoryMapTableData getTableData(int dataMemoryPosition, DaoItemId item)
    {
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[item];
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      MtableData.MemoryPosition += dataMemoryPosition;
      return MtableData;
    }

    /// <summary>
    /// チャンネルのデータメモリ位置を返す
    /// </summary>
    /// <param name="index">チャンネルのインデックス番号（0～99）</param>
    /// <returns>戻り値：チャンネル情報の開始アドレス（範囲外は-1）</returns>
    private int getChannelDataMemoryPosition(int index)
    {
      // Index 100 and above give -1; otherwise the record starts at block + index × 8, so index 3
      // begins 24 bytes into CHSet.
      if (index >= DATA_NUM)
      {
        return -1;
      }

      ushort memBlockAddr = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.CHSet);
      return memBlockAddr + index * DATA_SIZE;
    }
    #endregion 非公開メソッド

    #region 公開データ型
    /// <summary>
    /// チャンネル情報を表すデータ情報
    /// </summary>
    internal enum DaoItemId
    {
      ///<summary>SKY CH</summary>
      SkyCh = 0,
      ///<summary>モニタチャンネル</summary>
      MonitorCh = 1,
      ///<summary>アナログ</summary>
      Analog = 2,
      ///<summary>コンパンダ（GALVORIOUtility.AKBKType）</summary>
      Compander = 3,
      ///<summary>トーン種別（GALVORIOChannel.CD036Code）</summary>
      ToneType = 4,
      ///<summary>送信周波数（基本Ch番号、255:送信禁止）</summary>
      TxFreq = 5,
      ///<summary>受信周波数（基本Ch番号）</summary>
      RxFreq = 6,
      ///<summary>トーン番号（CTCSS・DCS表の位置）</summary>
      ToneIndex = 7,
      ///<summary>トーンコード</summary>
      ToneCode = 8,
    }
    #endregion 公開データ型
  }
}
