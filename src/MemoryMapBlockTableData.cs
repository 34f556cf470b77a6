/*
 * An immutable record for one block of the radio memory map. It holds the start address, the
 * backup copy's address (0xFFFF for none), the byte length and two write flags. MemoryMapTable
 * builds its tables from these, and SerialManager uses them to move the block in 16-byte frames.
 */
using System;

namespace LanreVel
{
  /// <summary>
  /// メモリマップのブロック情報
  /// </summary>
  internal class MemoryMapBlockTableData
  {
    #region プロパティ
    /// <summary>ブロック先頭位置</summary>
    internal ushort BlockPosition { get; private set; }
    /// <summary>バックアップ先頭位置（0xFFFF:バックアップなし）</summary>
    internal ushort BakBlockPosition { get; private set; }
    /// <summary>ブロックサイズ</summary>
    internal ushort Size { get; private set; }
    /// <summary>無線機へ書き込むブロックか</summary>
    internal bool Write { get; private set; }
    /// <summary>通常データを拡張区の無線機へ書き込む時にも書き込むか</summary>
    internal bool WriteNml2Ex { get; private set; }
    #endregion プロパティ

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal MemoryMapBlockTableData(ushort blockPosition, ushort bakBlockPosition, ushort size, bool write, bool writeNml2Ex)
    {
      BlockPosition = blockPosition;
      BakBlockPosition = bakBlockPosition;
      Size = size;
      Write = write;
      WriteNml2Ex = writeNml2Ex;
    }
    #endregion コンストラクタ
  }
}
