/*
 * Reads and writes the digital encryption settings in the DCRSet block of the shared memory image.
 * The constructor fills a template table of offsets and types. getTableData copies an entry and
 * adds the block start, and GetItemData and SetItemData pass that item to the shared DataManager
 * for conversion.
 */
using System;
using System.Collections.Generic;

namespace LanreVel
{
  /// <summary>
  /// デジタル暗号化設定（DCRSet）を参照するためのクラス
  /// </summary>
  internal class DCRSetDataDao
  {
    #region メンバ変数
    /// <summary>
    /// DCRSetブロック内の位置
    /// </summary>
    private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable = null;
    #endregion メンバ変数

    #region Publicメソッド
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal DCRSetDataDao()
    {
      createMemoryMapTable();
    }

    /// <summary>
    /// メモリマップテーブルを生成する
    /// </summary>
    private void createMemoryMapTable()
    {
      _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>()
      {
        { DaoItemId.DigitalEncryEnable, new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 0, 1, 0) },
        { DaoItemId.DigitalEncryType, new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 0, 1, 1) },
        { DaoItemId.DigitalEncryCodeAll, new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 1, 1) },
        { DaoItemId.DigitalEncryCodeInput, new MemoryMapTableData(MemoryMapTable.ConvType.Int, 2, 2) },
      };
    }

    /// <summary>
    /// 指定したアイテムのデータを返す
    /// </summary>
    /// <param name="tblId">データ指定</param>
    /// <returns>データ取得(結果) DigitalEncryCodeInputはint</returns>
    internal object GetItemData(DaoItemId tblId)
    {
      // An undefined enum value is reported as GALVORIOException here. SetItemData has no such
      // check, so there the dictionary lookup raises KeyNotFoundException.
      if (!Enum.IsDefined(typeof(DaoItemId), tblId))
      {
        throw new GALVORIOException("Invalid ID");
      }

      // Bit items and the code-all item come back as byte, and the individual code comes back as
      // an int read big-endian from two bytes; for example, 0x01, 0x2C gives 300.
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
      ushort blockAddress = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.DCRSet);
      MemoryMapTableData memoryMapTableData = _MemoryMapTable[tblId];
      MemoryMapTableData MtableData = new MemoryMapTableData(memoryMapTableData.DataType, memoryMapTableData.MemoryPosition, memoryMapTableData.Size, memoryMapTableData.BitPosition);
      // Only the block start is added, since template positions are relative to the block.
      MtableData.MemoryPosition += blockAddress;
      return MtableData;
    }
    #endregion Publicメソッド

    #region DataTypeEnum
    /// <summary>
    /// デジタル暗号化設定を表すデータ情報
    /// </summary>
    internal enum DaoItemId
    {
      ///<summary>暗号化（GALVORIODigitalSet.CD016）</summary>
      DigitalEncryEnable = 0,
      ///<summary>暗号化コード設定区分（GALVORIODigitalSet.CD017）</summary>
      DigitalEncryType = 1,
      ///<summary>暗号化コード(全体)</summary>
      DigitalEncryCodeAll = 2,
      ///<summary>暗号化コード(個別入力) 0:入力なし</summary>
      DigitalEncryCodeInput = 3,
    }
    #endregion DataTypeEnum
  }
}
