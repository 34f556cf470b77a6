/*
 * Reads and writes the 256 two-byte analog ID records in the AnalogID memory-map block through the
 * shared DataManager. Each access first turns an index into an absolute position with
 * getAnalogIDDataMemoryPosition. It then copies the relative entries of _MemoryMapTable, shifts
 * them by that position and lets DataManager convert the stored bits. AnalogID is a detached
 * snapshot of one record, and editing it writes nothing back. Updates go through SetItemData, one
 * item at a time. GetAnalogIDGrpStart and GetAnalogIDListData both read records one by one through
 * GetAnalogIDData.
 */
using System;
using System.Collections.Generic;

namespace LanreVel
{
    /// <summary>
    /// Holds the values of one record as read; Index is the record number they came from, and a new
    /// instance starts with UsedFlg false.
    /// </summary>
    class AnalogID
    {
        internal int Index { get; set; }
        internal bool UsedFlg { get; set; }
        internal bool CallMode { get; set; }
        internal bool AllMode { get; set; }
        internal byte IncomAction { get; set; }

        internal AnalogID() 
        {
            this.UsedFlg = false;
        }
    }

    /// <summary>
    /// アナログIDDao
    /// </summary>
    class AnalogIDDao
    {
        /// <summary>
        /// Names one field of a record; used both as the key of _MemoryMapTable and as the item
        /// argument of SetItemData.
        /// </summary>
        internal enum DaoItemId
        {
            UsedFlg = 0,
            CallMode,
            AllMode,
            IncomAction
        }

        /// <summary>
        /// メモリマップ
        /// </summary>
        private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable;

        /// <summary>
        /// アナログID１つあたりのサイズ
        /// </summary>
        internal const int DATA_SIZE = 2;


        /// <summary>
        /// アナログID数
        /// </summary>
        internal const int DATA_NUM = 256;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        internal AnalogIDDao()
        {
            createMemoryMapTable();
        }

        /// <summary>
        /// メモリマップ作成
        /// </summary>
        private void createMemoryMapTable()
        {
            // Offsets are relative to the start of one record: the three flags are bits 0, 1 and 2
            // of byte 0, and IncomAction is the whole of byte 1, filling the DATA_SIZE of 2 bytes.
            _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>
            {
                {DaoItemId.UsedFlg,         new MemoryMapTableData(MemoryMapTable.ConvType.Bool, 0, 1, 0) },
                {DaoItemId.CallMode,        new MemoryMapTableData(MemoryMapTable.ConvType.Bool, 0, 1, 1) },
                {DaoItemId.AllMode,         new MemoryMapTableData(MemoryMapTable.ConvType.Bool, 0, 1, 2) },
                {DaoItemId.IncomAction,     new MemoryMapTableData(MemoryMapTable.ConvType.Byte, 1, 1) },
            };

        }


        /// <summary>
        /// 初期値でないアナログIDのうち先頭のものを取得
        /// </summary>
        /// <param name="grpID">先頭のID</param>
        /// <returns>データの有無（true:ある、false:ない）</returns>
        internal bool GetAnalogIDGrpStart(out int grpID)
        {
            // grpID is left at 0 when nothing matches, so callers must check the return value
            // before trusting it.
            grpID = 0;

            //データを確認
            for (int i = 0; i < AnalogIDDao.DATA_NUM; i++)
            {
                AnalogID analogID = GetAnalogIDData(i);
                // A record is reported as soon as any of these flags differs from UsedFlg false,
                // CallMode true, AllMode false; IncomAction is not looked at. GetAnalogIDData
                // cannot return null here because i stays below DATA_NUM.
                if (analogID.UsedFlg == true || analogID.CallMode != true || analogID.AllMode == true)
                {
                    grpID = i;
                    //先頭のIDを求めた
                    return true;
                }
            }
            //該当するIDはない
            return false;
        }

        /// <summary>
        /// ANALOG ID情報を一括で取得
        /// </summary>
        /// <returns>入力されたオブジェクト</returns>
        internal List<AnalogID> GetAnalogIDListData()
        {
            // The list always ends up with DATA_NUM (256) records in index order, each read
            // separately from DataManager.
            List<AnalogID> analogIDData = new List<AnalogID>();

            for (int i = 0; i < AnalogIDDao.DATA_NUM; i++)
            {
                // 1件ぶんのデータをリストに追加
                analogIDData.Add(GetAnalogIDData(i));
            }

            //設定データを返す
            return analogIDData;
        }

        /// <summary>
        /// アナログID情報を取得
        /// </summary>
        /// <returns>入力されたオブジェクト</returns>
        internal AnalogID GetAnalogIDData(int index)
        {

            // データからブロックポジションを取得
            int blockPosition = getAnalogIDDataMemoryPosition(index);
            // -1 comes only from an index of DATA_NUM or more, and the caller then gets null
            // instead of a record.
            if (blockPosition == -1)
                return null;

            DataManager dataManager = DataManagerUtil.GetDataManager();

            AnalogID analogID = new AnalogID();

            analogID.Index = index;

            //メモリマップを取得
            foreach (KeyValuePair<DaoItemId, MemoryMapTableData> data in _MemoryMapTable)
            {
                //新しくMemoryMapTableDataを生成
                MemoryMapTableData tbldata = new MemoryMapTableData(data.Value.DataType, data.Value.MemoryPosition, data.Value.Size, data.Value.BitPosition);
                //先頭ブロックポジションを足す
                tbldata.MemoryPosition += blockPosition;

                // tbldata is a fresh entry, so adding blockPosition leaves the relative offsets in
                // _MemoryMapTable unchanged for the next call. Example: for index 5, UsedFlg is
                // read from bit 0 of the byte at that record's position and IncomAction from the
                // byte one further on.
                switch(data.Key)
                {
                    // Convert.ToBoolean makes any nonzero numeric result true.
                    case DaoItemId.UsedFlg:     analogID.UsedFlg = Convert.ToBoolean(dataManager.GetData(tbldata)); break;
                    case DaoItemId.CallMode:    analogID.CallMode = Convert.ToBoolean(dataManager.GetData(tbldata)); break;
                    case DaoItemId.AllMode:     analogID.AllMode = Convert.ToBoolean(dataManager.GetData(tbldata)); break;
                    case DaoItemId.IncomAction: analogID.IncomAction = Convert.ToByte(dataManager.GetData(tbldata)); break;
                }
            }

            //データを返す
            return analogID;
        }

        /// <summary>
        /// アナログID情報のメモリポジションを返す
        /// </summary>
        /// <param name="index">アナログIDのインデックス</param>
        /// <returns>メモリポジション（ない場合は-1）</returns>
        private int getAnalogIDDataMemoryPosition(int index)
        {
            //返却データ
            int blockPosition = -1;

            // An index of DATA_NUM (256) or more yields -1, which GetAnalogIDData and SetItemData
            // treat as no record.
            if (index >= DATA_NUM)
                return blockPosition;

            DataManager dataManager = DataManagerUtil.GetDataManager();

            //ブロックポジション取得
            ushort topBlockPosition = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.AnalogID);
            // DataManager computes the record's offset inside the block from the index and the
            // 2-byte record size; adding the block start gives the absolute position.
            int listMemoryPosition = dataManager.GetListMemoryPosition(index, DATA_SIZE);

            //先頭ブロックポジションを足す
            blockPosition = topBlockPosition + listMemoryPosition;

            return blockPosition;
        }

        /// <summary>
        /// アナログIDの行データを書き込む
        /// </summary>
        /// <param name="index">書き込みたいデータがある行</param>
        /// <param name="item">書き込みたい項目</param>
        /// <param name="setData">書き込みたいデータ</param>
        internal void SetItemData(int index, DaoItemId item, object setData)
        {
            //先に位置を返す
            int blockPosition = getAnalogIDDataMemoryPosition(index);
            // An index out of range makes the write do nothing, with no error.
            if (blockPosition == -1)
                return;

            //メモリマップを取得
            MemoryMapTableData position = _MemoryMapTable[item];

            //新しくMemoryMapTableDataを生成
            MemoryMapTableData tbldata = new MemoryMapTableData(position.DataType, position.MemoryPosition, position.Size, position.BitPosition);
            //先頭ブロックポジションを足す
            tbldata.MemoryPosition += blockPosition;

            //指定されたデータタイプを更新
            DataManager dataManager = DataManagerUtil.GetDataManager();
            // setData is handed over as given; no conversion to the item's ConvType happens here.
            dataManager.SetData(tbldata, setData);
        }

    }
}
