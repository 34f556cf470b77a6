/*
 * Maps each common radio setting named by DaoItemId to a position inside the CommonData memory-map
 * block and reads or writes it through the shared DataManager. Entries in _MemoryMapTable are
 * offsets from the block start. Every access copies an entry, adds the block address from
 * MemoryMapTable and then calls GetData or SetData. SpekerSts is the exception: its value is
 * spread over a 2-bit field in CommonData and a 1-bit field in the UserBack block, which
 * GetItemData joins and SetItemData splits. The two SetBackSpekerSts overloads carry those stored
 * bits into a backup DataManager or into raw bytes supplied by the caller.
 */
using System;
using System.Collections.Generic;


namespace LanreVel
{
    /// <summary>
    /// 共用データDao
    /// </summary>
    internal class CommonDao
    {
        /// <summary>
        /// Keys for GetItemData and SetItemData. StartupMessage and RemotePaBackup have no entry in
        /// _MemoryMapTable, so passing them reaches a dictionary lookup that throws
        /// KeyNotFoundException.
        /// </summary>
        internal enum DaoItemId
        {
	        /// <summary>
	        /// Byte 1 packs this flag at bit 7, with StartupBacklight, CallBacklight,
	        /// MSGCallBacklight, LedEnable, SignalStrengthDisp and BatteryLevelDisp in bits 1 to 6.
	        /// </summary>
	        StartupMessageFlag = 0,
	        StartupMessage,
	        StartupMessageType,
	        /// <summary>
	        /// LCDContrast and LCDLuminance split byte 0 into its low and high 4-bit halves.
	        /// </summary>
	        LCDContrast,
	        LCDLuminance,
	        StartupBacklight,
	        CallBacklight,
	        MSGCallBacklight,
	        SignalStrengthDisp,
	        BatteryLevelDisp,
	        Backlight,
	        BacklightOffTime,
	        MainDispFontSiza,
	        /// <summary>
	        /// Byte 39 holds this 2-bit field at bits 0-1, the Tx and Rx one-bit flags at bits 2
	        /// and 3, and ChUcTime in bits 4-7.
	        /// </summary>
	        ChUcHyouji,
	        TxChUcHyouji,
	        RxChUcHyouji,
	        ChUcTime,
	        LedEnable,
	        CustomLedOnTime,
	        CustomLedOffTime,
	        /// <summary>
	        /// From here to LowLedType, each of bytes 6 to 15 holds a colour in its low nibble and
	        /// a type in its high nibble.
	        /// </summary>
	        TxLedColorDigital,
	        TxLedTypeDigital,
	        RxLedColorDigital,
	        RxLedTypeDigital,
	        TxLedColorAnalog,
	        TxLedTypeAnalog,
	        RxLedColorAnalog,
	        RxLedTypeAnalog,
	        CallLedColor,
	        CallLedType,
	        VoxLedColor,
	        VoxLedType,
	        LowTxLedColor,
	        LowTxLedType,
	        EncryTxLedColor,
	        EncryTxLedType,
	        EncryRxLedColor,
	        EncryRxLedType,
	        LowLedColor,
	        LowLedType,
	        /// <summary>
	        /// The six Mic colours are 2-bit fields, three per byte at bits 0, 2 and 4 of bytes 69
	        /// and 70.
	        /// </summary>
	        TxLedColorMic,
	        RxLedColorMic,
	        CallLedColorMic,
	        LowTxLedColorMic,
	        EncryTxLedColorMic,
	        EncryRxLedColorMic,
	        KeyBeep,
	        KeyBeepLevel,
	        StartupBeep,
	        StartupBeepLevel,
	        Notification,
	        NotificationLevel,
	        WarningBeep,
	        WarningBeepLevel,
	        Announce,
	        AnnounceLevel,
	        Onetouch,
	        OnetouchLevel,
	        MaxVolume,
	        MinVolume,
	        BatteryAlarm,
	        BatteryAlarmTx,
	        BatteryAlarmTime,
	        /// <summary>
	        /// Stored in two blocks rather than one; GetItemData and SetItemData treat it
	        /// specially.
	        /// </summary>
	        SpekerSts,
	        ChgFrontSpk,
	        ChgMicSpk,
	        ChgFrontMicSpk,
	        ChgExtSpk,
	        ChgFrontExtSpk,
	        ChgMicExtSpk,
	        /// <summary>
	        /// The seven Chg speaker flags fill bits 0 to 6 of byte 78, and PaVolume takes bit 7 of
	        /// the same byte.
	        /// </summary>
	        ChgAllSpk,
	        EqualizerRx,
	        EqualizerTx,
	        NoiseCansel,
	        MicLevelExt,
	        MicLevelInt,
	        MicLevelBT,
	        MicExtPttBT,
	        Acctype,
	        AccSupply,
	        AccOut,
	        VoxType,
	        VoxRx,
	        SemiVox,
	        VoxTxWaitTime,
	        VoxLevel,
	        BatteySave,
	        /// <summary>
	        /// Byte 29 packs Acctype in bits 0-1, then BatteryAlarm, BatteryAlarmTx, BatteySave,
	        /// ABS, VoxRx and SemiVox in bits 2 to 7.
	        /// </summary>
	        ABS,
	        APOtime,
            Igni,
            /// <summary>
            /// The only entry read with ConvType.Int, at offset 36 with size 1.
            /// </summary>
            PriorityCH,
            /// <summary>
            /// A 3-bit field at bits 5-7 of byte 18, after Announce in bits 0-1 and Onetouch in
            /// bits 2-3.
            /// </summary>
            SecondaryPtt,
            NoiseCansel2,
            NoiseCansel3,
            ExtSPKMode,
            PaVolume,
            PaVolumeFix,
            RemotePaBackup
        }

		/// <summary>
		/// メモリマップ
		/// </summary>
		private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapTable;

        /// <summary>
        /// メモリマップ_ユーザーバックアップ部
        /// </summary>
        private Dictionary<DaoItemId, MemoryMapTableData> _MemoryMapUserBackTable;

		/// <summary>
		/// コンストラクタ
		/// </summary>
        internal CommonDao()
        {
            createMemoryMapTable();
        }

		/// <summary>
		/// メモリマップ作成
		/// </summary>
        private void createMemoryMapTable()
        {
            // Offsets are relative to the CommonData block. Bool and Bit entries give an offset, a
            // width in bits and a starting bit, and many settings share a byte. For example, byte
            // 16 holds KeyBeep, StartupBeep, Notification and WarningBeep as 2-bit fields at bits
            // 0, 2, 4 and 6. Byte and Int entries give only an offset and a size of 1.
            _MemoryMapTable = new Dictionary<DaoItemId, MemoryMapTableData>
				{
				    {DaoItemId.StartupMessageFlag,	    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    1,  1,  7) },
				    {DaoItemId.StartupMessageType,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    2,  2,  0) },
				    {DaoItemId.LCDContrast,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    0,  4,  0) },
				    {DaoItemId.LCDLuminance,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    0,  4,  4) },
				    {DaoItemId.StartupBacklight,		new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	1,  1,  1) },
				    {DaoItemId.CallBacklight,	        new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	1,  1,  2) },
				    {DaoItemId.MSGCallBacklight,	    new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	1,  1,  3) },
				    {DaoItemId.SignalStrengthDisp,		new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	1,  1,  5) },
				    {DaoItemId.BatteryLevelDisp,		new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	1,  1,  6) },
				    {DaoItemId.Backlight,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    2,  2,  2) },
				    {DaoItemId.BacklightOffTime,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    2,  4,  4) },
				    {DaoItemId.MainDispFontSiza,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    3,  4,  0) },
				    {DaoItemId.ChUcHyouji,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    39, 2,  0) },
				    {DaoItemId.TxChUcHyouji,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    39, 1,  2) },
				    {DaoItemId.RxChUcHyouji,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    39, 1,  3) },
				    {DaoItemId.ChUcTime,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    39, 4,  4) },
				    {DaoItemId.LedEnable,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	1,  1,  4) },
				    {DaoItemId.CustomLedOnTime,		    new MemoryMapTableData(MemoryMapTable.ConvType.Byte,	4,  1) },
				    {DaoItemId.CustomLedOffTime,		new MemoryMapTableData(MemoryMapTable.ConvType.Byte,	5,  1) },
				    {DaoItemId.TxLedColorDigital,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    6,  4,  0) },
				    {DaoItemId.TxLedTypeDigital,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    6,  4,  4) },
				    {DaoItemId.RxLedColorDigital,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    7,  4,  0) },
				    {DaoItemId.RxLedTypeDigital,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    7,  4,  4) },
				    {DaoItemId.TxLedColorAnalog,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    8,  4,  0) },
				    {DaoItemId.TxLedTypeAnalog,	        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    8,  4,  4) },
				    {DaoItemId.RxLedColorAnalog,	    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    9,  4,  0) },
				    {DaoItemId.RxLedTypeAnalog,	        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    9,  4,  4) },
				    {DaoItemId.CallLedColor,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    10, 4,  0) },
				    {DaoItemId.CallLedType,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    10, 4,  4) },
				    {DaoItemId.VoxLedColor,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    11, 4,  0) },
				    {DaoItemId.VoxLedType,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    11, 4,  4) },
				    {DaoItemId.LowTxLedColor,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    12, 4,  0) },
				    {DaoItemId.LowTxLedType,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    12, 4,  4) },
				    {DaoItemId.EncryTxLedColor,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    13, 4,  0) },
				    {DaoItemId.EncryTxLedType,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    13, 4,  4) },
				    {DaoItemId.EncryRxLedColor,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    14, 4,  0) },
				    {DaoItemId.EncryRxLedType,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    14, 4,  4) },
				    {DaoItemId.LowLedColor,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    15, 4,  0) },
				    {DaoItemId.LowLedType,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    15, 4,  4) },
				    {DaoItemId.TxLedColorMic,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    69, 2,  0) },
				    {DaoItemId.RxLedColorMic,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    69, 2,  2) },
				    {DaoItemId.CallLedColorMic,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    69, 2,  4) },
				    {DaoItemId.LowTxLedColorMic,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    70, 2,  0) },
				    {DaoItemId.EncryTxLedColorMic,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    70, 2,  2) },
				    {DaoItemId.EncryRxLedColorMic,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    70, 2,  4) },
				    {DaoItemId.KeyBeep,		            new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    16, 2, 0) },
				    {DaoItemId.KeyBeepLevel,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    20, 4,  0) },
				    {DaoItemId.StartupBeep,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    16, 2, 2) },
				    {DaoItemId.StartupBeepLevel,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    20, 4,  4) },
				    {DaoItemId.Notification,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    16, 2, 4) },
				    {DaoItemId.NotificationLevel,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    21, 4,  0) },
				    {DaoItemId.WarningBeep,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    16, 2, 6) },
				    {DaoItemId.WarningBeepLevel,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    21, 4,  4) },
				    {DaoItemId.Announce,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    18, 2, 0) },
				    {DaoItemId.AnnounceLevel,		    new MemoryMapTableData(MemoryMapTable.ConvType.Byte,	24, 1) },
				    {DaoItemId.Onetouch,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    18, 2, 2) },
				    {DaoItemId.OnetouchLevel,		    new MemoryMapTableData(MemoryMapTable.ConvType.Byte,	25, 1) },
				    {DaoItemId.MaxVolume,		        new MemoryMapTableData(MemoryMapTable.ConvType.Byte,	26, 1) },
				    {DaoItemId.MinVolume,		        new MemoryMapTableData(MemoryMapTable.ConvType.Byte,	27, 1) },
				    {DaoItemId.BatteryAlarm,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    29, 1,  2) },
				    {DaoItemId.BatteryAlarmTx,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    29, 1,  3) },
				    {DaoItemId.BatteryAlarmTime,		new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    31, 4,  4) },
				    {DaoItemId.SpekerSts,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    28, 2,  6) },
				    {DaoItemId.ChgFrontSpk,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    78, 1,  0) },
				    {DaoItemId.ChgMicSpk,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    78, 1,  1) },
				    {DaoItemId.ChgFrontMicSpk,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    78, 1,  2) },
				    {DaoItemId.ChgExtSpk,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    78, 1,  3) },
				    {DaoItemId.ChgFrontExtSpk,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    78, 1,  4) },
				    {DaoItemId.ChgMicExtSpk,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    78, 1,  5) },
				    {DaoItemId.ChgAllSpk,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    78, 1,  6) },
				    {DaoItemId.EqualizerRx,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    68, 4,  0) },
				    {DaoItemId.EqualizerTx,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    68, 4,  4) },
				    {DaoItemId.NoiseCansel,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	28, 1,  2) },
				    {DaoItemId.MicLevelExt,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    19, 4,  0) },
				    {DaoItemId.MicLevelInt,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    19, 4,  4) },
				    {DaoItemId.MicLevelBT,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    32, 6,  0) },
				    {DaoItemId.MicExtPttBT,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    32, 1,  7) },
				    {DaoItemId.Acctype,		            new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    29, 2,  0) },
				    {DaoItemId.AccSupply,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	28, 1,  3) },
				    {DaoItemId.AccOut,		            new MemoryMapTableData(MemoryMapTable.ConvType.Byte,	62, 1) },
				    {DaoItemId.VoxType,		            new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    31, 4,  0) },
				    {DaoItemId.VoxRx,		            new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	29, 1,  6) },
				    {DaoItemId.SemiVox,		            new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	29, 1,  7) },
				    {DaoItemId.VoxTxWaitTime,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    30, 4,  0) },
				    {DaoItemId.VoxLevel,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    30, 4,  4) },
				    {DaoItemId.BatteySave,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	29, 1,  4) },
				    {DaoItemId.ABS,		                new MemoryMapTableData(MemoryMapTable.ConvType.Bool,	29, 1,  5) },
				    {DaoItemId.APOtime,		            new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    33, 4,  0) },
                    {DaoItemId.Igni,                    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,     74, 1,  0) },
                    {DaoItemId.PriorityCH,              new MemoryMapTableData(MemoryMapTable.ConvType.Int,     36, 1) },
                    {DaoItemId.SecondaryPtt,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    18, 3,  5) },
                    {DaoItemId.NoiseCansel2,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    76, 4,  0) },
                    {DaoItemId.NoiseCansel3,		    new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    76, 4,  4) },
                    {DaoItemId.ExtSPKMode,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    28, 1,  4) },
                    {DaoItemId.PaVolume,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    78, 1,  7) },
                    {DaoItemId.PaVolumeFix,		        new MemoryMapTableData(MemoryMapTable.ConvType.Byte,	79, 1) }
                };

            // SpekerSts is the only item with a second part: a single bit at bit 0 of byte 10 in
            // the UserBack block.
            _MemoryMapUserBackTable = new Dictionary<DaoItemId, MemoryMapTableData>
                {
                    {DaoItemId.SpekerSts,		        new MemoryMapTableData(MemoryMapTable.ConvType.Bit,	    10, 1,  0)}
                };

		}

		/// <summary>
		/// 指定されたコードのデータを取得
		/// </summary>
		/// <param name="tblId">データのID</param>
		/// <returns>入力されたオブジェクト</returns>
        internal object GetItemData(DaoItemId tblId)
        {
            // Enum.IsDefined only rejects values cast from integers outside DaoItemId. A defined
            // ID with no map entry still fails later, at the dictionary indexer.
            if (!Enum.IsDefined(typeof(DaoItemId), tblId))
            {//コードがない
                throw new GALVORIOException("Invalid ID");
            }

            DataManager dataManager = DataManagerUtil.GetDataManager();

            //ブロックポジション取得
            ushort blockPosition = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.CommonData);

            //新しくMemoryMapTableDataを生成
            MemoryMapTableData position = _MemoryMapTable[tblId];
            // A fresh entry is built so that adding the block address does not change the stored
            // relative offset.
            MemoryMapTableData tbldata = new MemoryMapTableData(position.DataType, position.MemoryPosition, position.Size, position.BitPosition);
            //取得してきたブロックポジションを足す
            tbldata.MemoryPosition += blockPosition;

            // SpekerSts is returned as a 3-bit value. The 2-bit CommonData field at byte 28, bits
            // 6-7, supplies the upper bits, and the UserBack bit at byte 10, bit 0, supplies the
            // lowest. Example: a common field of 2 and a user-back bit of 1 give (2 << 1) | 1 = 5.
            if (tblId == DaoItemId.SpekerSts)
            {
                // The cast unboxes, so GetData must hand back a boxed byte for this Bit entry or
                // an InvalidCastException is thrown; the same holds for the UserBack read below.
                byte currentUserSpkSts = (byte)dataManager.GetData(tbldata);

                //ブロックポジション取得
                blockPosition = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.UserBack);

                //新しくMemoryMapTableDataを生成
                position = _MemoryMapUserBackTable[tblId];
                tbldata = new MemoryMapTableData(position.DataType, position.MemoryPosition, position.Size, position.BitPosition);
                //取得してきたブロックポジションを足す
                tbldata.MemoryPosition += blockPosition;

                byte currentUserUgSpkSts = (byte)dataManager.GetData(tbldata);

                return (byte)((currentUserSpkSts << 1) | currentUserUgSpkSts);
            }
            else
            {
                // Other items return whatever object GetData produces for their ConvType, without
                // further conversion.
                return dataManager.GetData(tbldata);
            }
		}

		/// <summary>
		/// 指定されたデータを設定
		/// </summary>
		/// <param name="tblId">設定データのID</param>
		/// <param name="setData">設定データ</param>
        internal void SetItemData(CommonDao.DaoItemId tblId, object setData)
        {
            // Unlike GetItemData there is no Enum.IsDefined check; an unknown ID fails at the
            // dictionary indexer with KeyNotFoundException.
            DataManager dataManager = DataManagerUtil.GetDataManager();

            //ブロックポジション取得
            ushort blockPosition = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.CommonData);

            //新しくMemoryMapTableDataを生成
            MemoryMapTableData position = _MemoryMapTable[tblId];
            MemoryMapTableData tbldata = new MemoryMapTableData(position.DataType, position.MemoryPosition, position.Size, position.BitPosition);
            //取得してきたブロックポジションを足す
            tbldata.MemoryPosition += blockPosition;

            if (tblId == DaoItemId.SpekerSts)
            {
                // setData must be a boxed byte here. It is split the opposite way to GetItemData:
                // a value of 5 writes 5 >> 1 = 2 into the CommonData field and 5 & 0x01 = 1 into
                // the UserBack bit.
                byte changeData = (byte)setData;

                changeData = (byte)(changeData >> 1);
                // The shift drops the lowest bit, which belongs to the UserBack field written
                // next.
                dataManager.SetData(tbldata, changeData);

                //ブロックポジション取得
                blockPosition = MemoryMapTable.getMemMapBlockAddr(MemoryMapTable.MemMapBlockID.UserBack);

                //新しくMemoryMapTableDataを生成
                position = _MemoryMapUserBackTable[tblId];
                tbldata = new MemoryMapTableData(position.DataType, position.MemoryPosition, position.Size, position.BitPosition);
                //取得してきたブロックポジションを足す
                tbldata.MemoryPosition += blockPosition;

                // Taken again from setData because changeData was already shifted; only the low
                // bit is kept.
                changeData = (byte)setData;
                changeData = (byte)(changeData & 0x01);
                dataManager.SetData(tbldata, changeData);
            }
            else
            {
                // Other items are passed to SetData unchanged.
                dataManager.SetData(tbldata, setData);
            }
		}

        /// <summary>
        /// Copies the 1-bit UserBack speaker field from the primary UserBack block of the shared
        /// DataManager into the backup block position (BakBlockPosition) of the same field in dtm.
        /// The read and the write use the same relative entry, and only the block base differs.
        /// </summary>
        internal void SetBackSpekerSts(DataManager dtm)
        {
            DataManager dataManager = DataManagerUtil.GetDataManager();

            //ブロックポジション取得
            MemoryMapBlockTableData blockPositionInfo = MemoryMapTable.MemMapBlockTable[MemoryMapTable.MemMapBlockID.UserBack];

            //新しくMemoryMapTableDataを生成
            MemoryMapTableData position = _MemoryMapUserBackTable[DaoItemId.SpekerSts];
            MemoryMapTableData tbldata = new MemoryMapTableData(position.DataType, position.MemoryPosition, position.Size, position.BitPosition);
            //主メモリのブロックポジションを足す
            tbldata.MemoryPosition += blockPositionInfo.BlockPosition;

            // Read from the shared DataManager, not from dtm; the shared data is only read here.
            byte orgSts = (byte)dataManager.GetData(tbldata);

            //新しくMemoryMapTableDataを生成
            position = _MemoryMapUserBackTable[DaoItemId.SpekerSts];
            tbldata = new MemoryMapTableData(position.DataType, position.MemoryPosition, position.Size, position.BitPosition);
            //バックアップのブロックポジションを足す
            tbldata.MemoryPosition += blockPositionInfo.BakBlockPosition;
            dtm.SetData(tbldata, orgSts);
        }

        /// <summary>
        /// Replaces only the speaker bits of two raw bytes supplied by the caller with the bits
        /// currently stored and keeps every other bit of both arguments. commonSpkSts receives bits
        /// 6-7 of the CommonData byte, and usrSpkSts receives bit 0 of the UserBack byte.
        /// </summary>
        internal void SetBackSpekerSts(ref byte commonSpkSts, ref byte usrSpkSts)
        {
            DataManager dataManager = DataManagerUtil.GetDataManager();

            //ブロックポジション取得
            ushort blockPosition = MemoryMapTable.MemMapBlockTable[MemoryMapTable.MemMapBlockID.CommonData].BlockPosition;

            //新しくMemoryMapTableDataを生成
            MemoryMapTableData position = _MemoryMapTable[DaoItemId.SpekerSts];
            MemoryMapTableData tbldata = new MemoryMapTableData(position.DataType, position.MemoryPosition, position.Size, position.BitPosition);
            //取得してきたブロックポジションを足す
            tbldata.MemoryPosition += blockPosition;

            // Size is treated as a bit width here: Size 2 at BitPosition 6 gives ((1 << 2) - 1) <<
            // 6 = 0xC0. Example: commonSpkSts 0x15 with a stored byte of 0x80 becomes (0x15 &
            // 0x3F) | (0x80 & 0xC0) = 0x95.
            byte mask = (byte)(((1 << position.Size) - 1) << position.BitPosition);
            byte orgCommonSpkSts = (byte)(commonSpkSts & ~mask);
            // BinaryData is indexed directly, so the raw stored byte is used with no ConvType
            // conversion.
            byte backCommonSpkSts = (byte)(dataManager.BinaryData[tbldata.MemoryPosition] & mask);
            commonSpkSts = (byte)(orgCommonSpkSts | backCommonSpkSts);

            // The primary BlockPosition of UserBack is used here, not its backup position.
            blockPosition = MemoryMapTable.MemMapBlockTable[MemoryMapTable.MemMapBlockID.UserBack].BlockPosition;

            //新しくMemoryMapTableDataを生成
            position = _MemoryMapUserBackTable[DaoItemId.SpekerSts];
            tbldata = new MemoryMapTableData(position.DataType, position.MemoryPosition, position.Size, position.BitPosition);
            //取得してきたブロックポジションを足す
            tbldata.MemoryPosition += blockPosition;

            // Size 1 at BitPosition 0 gives a mask of 0x01, so only bit 0 of usrSpkSts is
            // replaced; the reused local names now hold user-back values.
            mask = (byte)(((1 << position.Size) - 1) << position.BitPosition);
            orgCommonSpkSts = (byte)(usrSpkSts & ~mask);
            backCommonSpkSts = (byte)(dataManager.BinaryData[tbldata.MemoryPosition] & mask);
            usrSpkSts = (byte)(orgCommonSpkSts | backCommonSpkSts);
        }

	}
}
