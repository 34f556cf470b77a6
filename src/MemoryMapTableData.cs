/*
 * Describes one item inside the memory image: how to decode it, where it sits, how long it is and,
 * for bit items, its bit position. Only MemoryPosition can be set after construction. That lets a
 * DAO copy an item and shift its block-relative offset to an absolute address, as
 * ModelInfoDao.getTableData does.
 */
using System;

namespace LanreVel
{
  /// <summary>
  /// メモリマップの1項目（変換タイプ・位置・サイズ・ビット位置）
  /// </summary>
  internal class MemoryMapTableData
  {
    #region プロパティ
    /// <summary>変換タイプ</summary>
    internal MemoryMapTable.ConvType DataType { get; private set; }
    /// <summary>メモリ位置（ブロック先頭を足すまではブロック内の位置）</summary>
    internal int MemoryPosition { get; set; }
    /// <summary>サイズ（Bit・Boolはビット数、それ以外はバイト数）</summary>
    internal int Size { get; private set; }
    /// <summary>ビット位置（Bit・Boolのみ）</summary>
    internal int BitPosition { get; private set; }
    #endregion プロパティ

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal MemoryMapTableData(MemoryMapTable.ConvType dataType, int memoryPosition, int size, int bitPosition = 0)
    {
      DataType = dataType;
      MemoryPosition = memoryPosition;
      Size = size;
      BitPosition = bitPosition;
    }
    #endregion コンストラクタ
  }
}
