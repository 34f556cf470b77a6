/*
 * Describes how the radio's memory is laid out in blocks. Each block ID maps to a record giving
 * its start, backup address, size and write flags. SerialManager walks these records to read and
 * write the memory image. Item tables such as ModelInfoDao's add the block start from
 * getMemMapBlockAddr to their offsets inside a block. A second table gives the FLASH backup area,
 * where an address minus 0x8000 is the FLASH address; for example, UserBack at 0x8010 is FLASH
 * address 0x10. ConvType tells the data layer how to decode an item's bytes.
 */
using System;
using System.Collections.Generic;

namespace LanreVel
{
  /// <summary>
  /// 無線機メモリのブロック配置
  /// </summary>
  internal static class MemoryMapTable
  {
    #region 定数
    /// <summary>バックアップなし</summary>
    internal const ushort NO_BACKUP = 0xFFFF;

    /// <summary>FLASHバックアップ領域のアドレス基点（BlockPosition - 0x8000 がFLASHアドレス）</summary>
    internal const ushort FLASH_BASE = 0x8000;
    #endregion 定数

    #region データ型enum
    /// <summary>
    /// 項目の変換タイプ
    /// </summary>
    internal enum ConvType
    {
      /// <summary>ビット（1バイト内、下位に寄せた値）</summary>
      Bit,
      /// <summary>ビット（true/false）</summary>
      Bool,
      /// <summary>1バイト</summary>
      Byte,
      /// <summary>Sizeバイトの整数（ビッグエンディアン）</summary>
      Int,
      /// <summary>BCD（2×Size桁の文字列）</summary>
      BCD,
      /// <summary>ASCII文字列（空白詰め）</summary>
      String
    }

    /// <summary>
    /// ブロックID
    /// </summary>
    internal enum MemMapBlockID
    {
      /// <summary>
      /// The numeric order of these IDs plays no part in addresses; each block's place comes only
      /// from its MemMapBlockTable entry.
      /// </summary>
      ModelInfo,
      /// <summary>
      /// Version is the only block marked as not written to the radio.
      /// </summary>
      Version,
      /// <summary>
      /// CommonData, UserBack and CHSet are the only blocks with a backup copy. Their backups sit
      /// back to back: 0x1800+0x50 gives 0x1850, and 0x1850+0x10 gives 0x1860.
      /// </summary>
      CommonData,
      UserBack,
      BluetoothInfo,
      /// <summary>
      /// MemCH is the only written block whose WriteNml2Ex is false, so it is the one block held
      /// back when normal data goes to an extended-band radio.
      /// </summary>
      MemCH,
      DCRSet,
      ComData,
      UserSet,
      EncryptionID,
      IncomAction,
      SimplicityMenu,
      ExpansionMenu,
      ShortMessageAlloc,
      ShortMessage,
      Allocation,
      CHSet,
      DigitalIDExp,
      TagDigitalExpID,
      TagAnalogID,
      /// <summary>
      /// Tag starts at 0x0800 while TagAnalogID ends at 0x0790+0x20=0x07B0. That leaves
      /// 0x07B0–0x07FF outside every block, which is where the write-permission word at 0x07CE
      /// lies.
      /// </summary>
      Tag,
      CHSetEx,
      AnalogID,
      DigitalID,
      /// <summary>
      /// The last block ends at 0x0F50+0x80=0x0FD0. A memory image indexed by BlockPosition
      /// therefore needs at least 0x0FD0 bytes.
      /// </summary>
      TagDigitalID,
    }
    #endregion データ型enum

    #region ブロックテーブル
    /// <summary>
    /// ブロックテーブル（位置, バックアップ位置, サイズ, 書込み, 通常→拡張時の書込み）
    /// 1998(0x07CE)のワードは書込み許可ワードのため、どのブロックにも含めない
    /// </summary>
    internal static readonly Dictionary<MemMapBlockID, MemoryMapBlockTableData> MemMapBlockTable = new Dictionary<MemMapBlockID, MemoryMapBlockTableData>()
    {
      { MemMapBlockID.ModelInfo,         new MemoryMapBlockTableData(0x0000, NO_BACKUP, 0x0020, true,  true) },
      { MemMapBlockID.Version,           new MemoryMapBlockTableData(0x0020, NO_BACKUP, 0x0010, false, false) },
      { MemMapBlockID.CommonData,        new MemoryMapBlockTableData(0x0030, 0x1800,    0x0050, true,  true) },
      { MemMapBlockID.UserBack,          new MemoryMapBlockTableData(0x0080, 0x1850,    0x0010, true,  true) },
      { MemMapBlockID.BluetoothInfo,     new MemoryMapBlockTableData(0x0090, NO_BACKUP, 0x0010, true,  true) },
      { MemMapBlockID.MemCH,             new MemoryMapBlockTableData(0x00A0, NO_BACKUP, 0x0010, true,  false) },
      { MemMapBlockID.DCRSet,            new MemoryMapBlockTableData(0x00B0, NO_BACKUP, 0x0010, true,  true) },
      { MemMapBlockID.ComData,           new MemoryMapBlockTableData(0x00C0, NO_BACKUP, 0x0010, true,  true) },
      { MemMapBlockID.UserSet,           new MemoryMapBlockTableData(0x00D0, NO_BACKUP, 0x0010, true,  true) },
      { MemMapBlockID.EncryptionID,      new MemoryMapBlockTableData(0x00E0, NO_BACKUP, 0x0020, true,  true) },
      { MemMapBlockID.IncomAction,       new MemoryMapBlockTableData(0x0100, NO_BACKUP, 0x0020, true,  true) },
      { MemMapBlockID.SimplicityMenu,    new MemoryMapBlockTableData(0x0120, NO_BACKUP, 0x0020, true,  true) },
      { MemMapBlockID.ExpansionMenu,     new MemoryMapBlockTableData(0x0140, NO_BACKUP, 0x0020, true,  true) },
      { MemMapBlockID.ShortMessageAlloc, new MemoryMapBlockTableData(0x0160, NO_BACKUP, 0x0020, true,  true) },
      { MemMapBlockID.ShortMessage,      new MemoryMapBlockTableData(0x0180, NO_BACKUP, 0x0100, true,  true) },
      { MemMapBlockID.Allocation,        new MemoryMapBlockTableData(0x0280, NO_BACKUP, 0x0130, true,  true) },
      { MemMapBlockID.CHSet,             new MemoryMapBlockTableData(0x03B0, 0x1860,    0x0320, true,  true) },
      { MemMapBlockID.DigitalIDExp,      new MemoryMapBlockTableData(0x06D0, NO_BACKUP, 0x0080, true,  true) },
      { MemMapBlockID.TagDigitalExpID,   new MemoryMapBlockTableData(0x0750, NO_BACKUP, 0x0040, true,  true) },
      { MemMapBlockID.TagAnalogID,       new MemoryMapBlockTableData(0x0790, NO_BACKUP, 0x0020, true,  true) },
      { MemMapBlockID.Tag,               new MemoryMapBlockTableData(0x0800, NO_BACKUP, 0x0320, true,  true) },
      { MemMapBlockID.CHSetEx,           new MemoryMapBlockTableData(0x0B20, NO_BACKUP, 0x0130, true,  true) },
      { MemMapBlockID.AnalogID,          new MemoryMapBlockTableData(0x0C50, NO_BACKUP, 0x0200, true,  true) },
      { MemMapBlockID.DigitalID,         new MemoryMapBlockTableData(0x0E50, NO_BACKUP, 0x0100, true,  true) },
      { MemMapBlockID.TagDigitalID,      new MemoryMapBlockTableData(0x0F50, NO_BACKUP, 0x0080, true,  true) },
    };

    /// <summary>
    /// FLASHバックアップ領域テーブル（先頭バイトはスピーカ設定のあるバイトの写し）
    /// </summary>
    internal static readonly Dictionary<MemMapBlockID, MemoryMapBlockTableData> MemMapBackBlockTable = new Dictionary<MemMapBlockID, MemoryMapBlockTableData>()
    {
      { MemMapBlockID.CommonData,        new MemoryMapBlockTableData(0x8000, NO_BACKUP, 0x0010, true,  true) },
      { MemMapBlockID.UserBack,          new MemoryMapBlockTableData(0x8010, NO_BACKUP, 0x0010, true,  true) },
    };
    #endregion ブロックテーブル

    #region メソッド
    /// <summary>
    /// ブロックの先頭位置を返す
    /// </summary>
    /// <param name="blockID">ブロックID</param>
    /// <returns>先頭位置</returns>
    internal static ushort getMemMapBlockAddr(MemMapBlockID blockID)
    {
      // Throws KeyNotFoundException for an ID not in the table, although every MemMapBlockID has
      // an entry. For example, ModelInfo gives 0x0000 and CHSet gives 0x03B0.
      return MemMapBlockTable[blockID].BlockPosition;
    }
    #endregion メソッド
  }
}
