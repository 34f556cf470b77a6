/*
 * Holds a radio model's whole memory image as a byte array, and reads or writes single items
 * described by MemoryMapTableData: absolute position, size, bit position and conversion type.
 * GetData and SetData switch on the conversion type, and the DAO classes compute positions and
 * call them. The image either starts zero-filled at the model's size, wraps a given array, or is
 * filled from GALVORIOMain.initFileData by createDataManager.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LanreVel
{
  /// <summary>
  /// 無線機のメモリイメージ全体を保持し、メモリマップ項目単位で読み書きするクラス
  /// </summary>
  internal class DataManager
  {
    #region 定数
    /// <summary>モデル毎のメモリサイズ</summary>
    private static readonly Dictionary<GALVORIOUtility.StartupMode, int> MemorySize = new Dictionary<GALVORIOUtility.StartupMode, int>()
    {
      { GALVORIOUtility.StartupMode.GALVORIO48, 0x2000 },
    };
    #endregion 定数

    #region プロパティ
    /// <summary>メモリイメージ</summary>
    internal byte[] BinaryData { get; private set; }
    /// <summary>無線機から読み込んだデータか</summary>
    internal bool ReadRadio { get; set; }
    /// <summary>無線機へ書込み中か</summary>
    internal bool WrittingRadio { get; set; }
    #endregion プロパティ

    #region コンストラクタ
    /// <summary>
    /// モデルのサイズで0クリアしたイメージを作る
    /// </summary>
    internal DataManager(GALVORIOUtility.StartupMode mode)
    {
      // Only GALVORIO48 has a size (0x2000 bytes); any other mode makes the dictionary indexer
      // throw KeyNotFoundException.
      BinaryData = new byte[MemorySize[mode]];
    }

    /// <summary>
    /// 指定した配列をコピーせずにイメージとして扱う
    /// </summary>
    internal DataManager(byte[] binaryData)
    {
      // Writes through this instance change the caller's array, and the other way round.
      BinaryData = binaryData;
    }
    #endregion コンストラクタ

    #region メソッド
    /// <summary>
    /// 新規作成データをイメージにコピーする
    /// </summary>
    /// <param name="errcode">0:正常 1:新規作成データのサイズ不一致</param>
    internal void createDataManager(out uint errcode)
    {
      // On error the image is left unchanged.
      if (GALVORIOMain.initFileData == null || GALVORIOMain.initFileData.Length != BinaryData.Length)
      {
        errcode = 1;
        return;
      }
      Array.Copy(GALVORIOMain.initFileData, BinaryData, BinaryData.Length);
      errcode = 0;
    }

    /// <summary>
    /// リスト項目の先頭からの位置を返す
    /// </summary>
    internal int GetListMemoryPosition(int index, int size)
    {
      // For example, index 3 of 8-byte entries starts at 24.
      return index * size;
    }

    /// <summary>
    /// 項目の値を取得する
    /// </summary>
    /// <returns>Bit:byte Bool:bool Byte:byte Int:int BCD・String:string</returns>
    internal object GetData(MemoryMapTableData tblData)
    {
      int pos = tblData.MemoryPosition;
      switch (tblData.DataType)
      {
        case MemoryMapTable.ConvType.Bit:
          // Example: Size 2 and BitPosition 4 on a byte of 0x30 give (0x30 >> 4) & 3 = 3.
          return (byte)((BinaryData[pos] >> tblData.BitPosition) & bitMask(tblData.Size));
        case MemoryMapTable.ConvType.Bool:
          return ((BinaryData[pos] >> tblData.BitPosition) & 0x01) != 0;
        case MemoryMapTable.ConvType.Byte:
          return BinaryData[pos];
        case MemoryMapTable.ConvType.Int:
          int value = 0;
          for (int i = 0; i < tblData.Size; i++)
          {
            // Bytes are read big-endian: 0x12 followed by 0x34 yields 0x1234.
            value = (value << 8) | BinaryData[pos + i];
          }
          return value;
        case MemoryMapTable.ConvType.BCD:
          StringBuilder bcd = new StringBuilder();
          for (int i = 0; i < tblData.Size; i++)
          {
            // Each byte becomes two hex digits, so 0x01, 0x23 reads as "0123".
            bcd.AppendFormat("{0:X2}", BinaryData[pos + i]);
          }
          return bcd.ToString();
        default:
          // String, and any other type, reads Size bytes as ASCII.
          return Encoding.ASCII.GetString(BinaryData, pos, tblData.Size);
      }
    }

    /// <summary>
    /// 項目に値を設定する（項目のビット以外は変更しない）
    /// </summary>
    /// <param name="setData">IConvertibleな値（数値、bool、enum、数字の文字列など）</param>
    internal void SetData(MemoryMapTableData tblData, object setData)
    {
      int pos = tblData.MemoryPosition;
      switch (tblData.DataType)
      {
        case MemoryMapTable.ConvType.Bit:
        case MemoryMapTable.ConvType.Bool:
          // Bool takes this path with Size 1; for example, BitPosition 3 gives mask 0x08, and true
          // becomes 1 << 3.
          int mask = bitMask(tblData.Size) << tblData.BitPosition;
          // Value bits above the field width are cut off by the mask.
          int bits = (toInt(setData) << tblData.BitPosition) & mask;
          BinaryData[pos] = (byte)((BinaryData[pos] & ~mask) | bits);
          break;
        case MemoryMapTable.ConvType.Byte:
          BinaryData[pos] = (byte)toInt(setData);
          break;
        case MemoryMapTable.ConvType.Int:
          int intData = toInt(setData);
          // Writes from the last byte backwards, so 0x1234 in two bytes stores 0x12, 0x34; bytes
          // beyond Size are dropped.
          for (int i = tblData.Size - 1; i >= 0; i--)
          {
            BinaryData[pos + i] = (byte)intData;
            intData >>= 8;
          }
          break;
        case MemoryMapTable.ConvType.BCD:
          // "123" with Size 2 pads to "0123" and stores 0x01, 0x23, each digit pair parsed as hex.
          string digits = Convert.ToString(setData).PadLeft(tblData.Size * 2, '0');
          for (int i = 0; i < tblData.Size; i++)
          {
            BinaryData[pos + i] = Convert.ToByte(digits.Substring(i * 2, 2), 16);
          }
          break;
        default:
          // Text is padded with spaces to Size, and Array.Copy takes only Size bytes, so longer
          // text is cut off.
          byte[] text = Encoding.ASCII.GetBytes(Convert.ToString(setData).PadRight(tblData.Size));
          Array.Copy(text, 0, BinaryData, pos, tblData.Size);
          break;
      }
    }

    /// <summary>
    /// 下位sizeビットのマスク
    /// </summary>
    private static int bitMask(int size)
    {
      // For example, bitMask(2) is 3 and bitMask(1) is 1.
      return (1 << size) - 1;
    }

    /// <summary>
    /// 設定値を整数にする（数字の文字列も可）
    /// </summary>
    private static int toInt(object setData)
    {
      // Convert.ToInt32 turns true into 1, an enum value into its number and a numeric string into
      // an integer.
      return Convert.ToInt32(setData);
    }
    #endregion メソッド
  }
}
