/*
 * Holds the base channel frequency tables and the code tables for channel display, and builds the
 * on-screen channel lists from them. Each BasicChannel pairs a slot number with an eight-digit
 * frequency string, and every list builder turns that string into display form by inserting a
 * decimal point after the third digit. Dictionary keys run on across tables: the first 30 or 82
 * base channels come first, and the sky-frequency entries take the next keys. CnvExChannelList
 * uses the same numbering when it moves stored channel data from the five sky slots to the
 * extended sky slots and clears the slots it leaves behind.
 */
using System.Collections.Generic;

namespace LanreVel
{
    class GALVORIOChannel
    {
        #region フィールド定義

        /// <summary>
        /// Channel numbers 83 to 97, minus one, give slots 82 to 96, which are the keys these
        /// entries get right after the 82 base channels in the extended list. The first five
        /// frequencies match the five entries of _BasicSkyFreqChannelList, which CnvExChannelList
        /// moves into slots 82 to 86.
        /// </summary>
        readonly public List<BasicChannel> _BasicSkyFreqExChannelList = new List<BasicChannel>()//20240123  static を外した
        {
              new BasicChannel(83, "35116875")
            , new BasicChannel(84, "35117500")
            , new BasicChannel(85, "35118125")
            , new BasicChannel(86, "35118750")
            , new BasicChannel(87, "35119375")
            , new BasicChannel(88, "35110625")
            , new BasicChannel(89, "35111250")
            , new BasicChannel(90, "35111875")
            , new BasicChannel(91, "35112500")
            , new BasicChannel(92, "35113125")
            , new BasicChannel(93, "35113750")
            , new BasicChannel(94, "35114375")
            , new BasicChannel(95, "35115000")
            , new BasicChannel(96, "35115625")
            , new BasicChannel(97, "35116250")
        };

        /// <summary>
        /// Channel numbers 30 to 34 equal the keys these entries get after the 30 base channels in
        /// the non-extended list, and they are the slots CnvExChannelList empties.
        /// </summary>
        public readonly List<BasicChannel> _BasicSkyFreqChannelList = new List<BasicChannel>()
        {
              new BasicChannel(30, "35116875")
            , new BasicChannel(31, "35117500")
            , new BasicChannel(32, "35118125")
            , new BasicChannel(33, "35118750")
            , new BasicChannel(34, "35119375")
        };

        /// <summary>
        /// Each channel number equals its list index, which GetBaseChannel relies on. The frequency
        /// strings step by 625, rising from 35120000 at 0 to 35163125 at 69; entries 70 to 81 then
        /// run from 35103125 to 35110000.
        /// </summary>
        readonly public List<BasicChannel> _BasicChannelList = new List<BasicChannel>()//20240123  static を外した
        {
              new BasicChannel(0, "35120000")
            , new BasicChannel(1, "35120625")
            , new BasicChannel(2, "35121250")
            , new BasicChannel(3, "35121875")
            , new BasicChannel(4, "35122500")
            , new BasicChannel(5, "35123125")
            , new BasicChannel(6, "35123750")
            , new BasicChannel(7, "35124375")
            , new BasicChannel(8, "35125000")
            , new BasicChannel(9, "35125625")
            , new BasicChannel(10, "35126250")
            , new BasicChannel(11, "35126875")
            , new BasicChannel(12, "35127500")
            , new BasicChannel(13, "35128125")
            , new BasicChannel(14, "35128750")
            , new BasicChannel(15, "35129375")
            , new BasicChannel(16, "35130000")
            , new BasicChannel(17, "35130625")
            , new BasicChannel(18, "35131250")
            , new BasicChannel(19, "35131875")
            , new BasicChannel(20, "35132500")
            , new BasicChannel(21, "35133125")
            , new BasicChannel(22, "35133750")
            , new BasicChannel(23, "35134375")
            , new BasicChannel(24, "35135000")
            , new BasicChannel(25, "35135625")
            , new BasicChannel(26, "35136250")
            , new BasicChannel(27, "35136875")
            , new BasicChannel(28, "35137500")
            , new BasicChannel(29, "35138125")
            , new BasicChannel(30, "35138750")
            , new BasicChannel(31, "35139375")
            , new BasicChannel(32, "35140000")
            , new BasicChannel(33, "35140625")
            , new BasicChannel(34, "35141250")
            , new BasicChannel(35, "35141875")
            , new BasicChannel(36, "35142500")
            , new BasicChannel(37, "35143125")
            , new BasicChannel(38, "35143750")
            , new BasicChannel(39, "35144375")
            , new BasicChannel(40, "35145000")
            , new BasicChannel(41, "35145625")
            , new BasicChannel(42, "35146250")
            , new BasicChannel(43, "35146875")
            , new BasicChannel(44, "35147500")
            , new BasicChannel(45, "35148125")
            , new BasicChannel(46, "35148750")
            , new BasicChannel(47, "35149375")
            , new BasicChannel(48, "35150000")
            , new BasicChannel(49, "35150625")
            , new BasicChannel(50, "35151250")
            , new BasicChannel(51, "35151875")
            , new BasicChannel(52, "35152500")
            , new BasicChannel(53, "35153125")
            , new BasicChannel(54, "35153750")
            , new BasicChannel(55, "35154375")
            , new BasicChannel(56, "35155000")
            , new BasicChannel(57, "35155625")
            , new BasicChannel(58, "35156250")
            , new BasicChannel(59, "35156875")
            , new BasicChannel(60, "35157500")
            , new BasicChannel(61, "35158125")
            , new BasicChannel(62, "35158750")
            , new BasicChannel(63, "35159375")
            , new BasicChannel(64, "35160000")
            , new BasicChannel(65, "35160625")
            , new BasicChannel(66, "35161250")
            , new BasicChannel(67, "35161875")
            , new BasicChannel(68, "35162500")
            , new BasicChannel(69, "35163125")
            , new BasicChannel(70, "35103125")
            , new BasicChannel(71, "35103750")
            , new BasicChannel(72, "35104375")
            , new BasicChannel(73, "35105000")
            , new BasicChannel(74, "35105625")
            , new BasicChannel(75, "35106250")
            , new BasicChannel(76, "35106875")
            , new BasicChannel(77, "35107500")
            , new BasicChannel(78, "35108125")
            , new BasicChannel(79, "35108750")
            , new BasicChannel(80, "35109375")
            , new BasicChannel(81, "35110000")

        };

        /// <summary>
        /// Pairs a channel number with its frequency as an eight-digit string without a decimal
        /// point. Display code inserts the point after the third digit, so "35120625" becomes
        /// "351.20625".
        /// </summary>
        internal class BasicChannel
        {
            internal int _ChannelNo { get; set; }
            internal string _Frequency { get; set; }

            public BasicChannel(int ChannelNo, string Frequecy)
            {
                this._ChannelNo = ChannelNo;
                this._Frequency = Frequecy;
            }
        }

        #endregion

        #region 定数定義
        /// <summary>
        /// Count of base channels shown when the extended range is off; the list builders stop at
        /// index 29.
        /// </summary>
        internal const int DIGITAL_CH_NUM = 30;
        /// <summary>
        /// Equals the 82 entries of _BasicChannelList, so the extended range shows every base
        /// channel before the extended sky entries.
        /// </summary>
        internal const int DIGITAL_CH_NUM_EX = 82;
        /// <summary>
        /// Zero matches the empty result that GetBaseChannelList returns for Analog.
        /// </summary>
        internal const int ANALOG_CH_NUM = 0;

        /// <summary>
        /// CnvExChannelList leaves a stored transmit frequency with this value unchanged when it
        /// renumbers moved channels.
        /// </summary>
        internal const int TX_FREQ_INHI = 255;
        internal const string TX_FREQ_INHI_DISP = "---.-----";

        internal static readonly string PriCHDisp = "○";      /* 優先CH指定時の表示文字 */
        /// <summary>
        /// The ##0 pattern prints at least one digit, so 0 shows as "No 0" and 12 as "No 12".
        /// </summary>
        internal static readonly string CHDispFormat = "No {0:##0}";    /* CH表示フォーマット */
        /// <summary>
        /// CnvExChannelList likewise leaves a receive frequency holding this value unchanged.
        /// </summary>
        internal static readonly byte CHDisable = 0xFF;       /* CH未定義時の値 */
        internal static readonly string CHDisableDisp = "未設定";       /* CH未定義時の表示文字 */

        #endregion

        #region 機能定義
        /// <summary>
        /// コードCD028 コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD028 = new Dictionary<byte, string>()
        {
              { 1, "L" }
            , { 2, "M" }
            , { 3, "H" }
        };

        /// <summary>
        /// CD026 CH種類 コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD026 = new Dictionary<byte, string>()
        {
              { 0, "D" }
            , { 1, "A" }
        };

        /// <summary>
        /// CD036 送受信条件　 コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD036 = new Dictionary<byte, string>()
        {
              { (byte)GALVORIOChannel.CD036Code.OFF, "------" }
            , { (byte)GALVORIOChannel.CD036Code.CTCSS, "C-" }
            , { (byte)GALVORIOChannel.CD036Code.DCS, "D-" }
            , { (byte)GALVORIOChannel.CD036Code.OFF2, "------" }
        };

        /// <summary>
        /// CD027 UC/個別 コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD027 = new Dictionary<byte, string>()
        {
              { (byte)CD027Code.OFF, "UC" }
            , { (byte)CD027Code.Individual, "個別" }
        };

        /// <summary>
        /// CD205 スケルチ コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD205 = new Dictionary<byte, string>()
        {
              { (byte)CD205Code.Normal, "Normal" }
            , { (byte)CD205Code.Tight, "Tight" }
            , { (byte)CD205Code.Threshold, "Threshold" }
            , { (byte)CD205Code.Open, "Open" }
        };

        /// <summary>
        /// CD207 スケルチレベル設定対応表 コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD207 = new Dictionary<byte, string>()
        {
              { (byte)CD207Code.Open, "0(OPEN)" }
            , { (byte)CD207Code.SqlLv1, "1" }
            , { (byte)CD207Code.SqlLv2, "2" }
            , { (byte)CD207Code.Threshold, "3(Threshold)" }
            , { (byte)CD207Code.SqlLv4, "4" }
            , { (byte)CD207Code.Normal, "5(Normal)" }
            , { (byte)CD207Code.SqlLv6, "6" }
            , { (byte)CD207Code.Tight, "7(Tight)" }
        };

        /// <summary>
        /// CD207→CD205 スケルチレベル変換テーブル
        /// </summary>
        static internal List<CD205Code> CD207ToCD205 = new List<CD205Code>()
        {
              CD205Code.Open            // (byte)CD207Code.Open            // 0
            , CD205Code.Threshold       // (byte)CD207Code.SqlLv1;         // 1
            , CD205Code.Threshold       // (byte)CD207Code.SqlLv2;         // 2
            , CD205Code.Threshold       // (byte)CD207Code.Threshold;      // 3
            , CD205Code.Normal          // (byte)CD207Code.SqlLv4;         // 4
            , CD205Code.Normal          // (byte)CD207Code.Normal;         // 5
            , CD205Code.Normal          // (byte)CD207Code.SqlLv6;         // 6
            , CD205Code.Tight           // (byte)CD207Code.Tight;          // 7

        };

        /// <summary>
        /// CD205→CD207 スケルチレベル変換テーブル
        /// </summary>
        static internal List<CD207Code> CD205ToCD207 = new List<CD207Code>()
        {
              CD207Code.Normal          // (byte)CD205Code.Normal;      // 0
            , CD207Code.Tight           // (byte)CD205Code.Tight;       // 1
            , CD207Code.Threshold       // (byte)CD205Code.Threshold;   // 2
            , CD207Code.Open            // (byte)CD205Code.Open;        // 3
        };

        /// <summary>
        /// CTCSS トーン設定対応表
        /// </summary>
        static internal List<ushort> CtcssToneList = new List<ushort>()
        {
                670
            ,   719
            ,   770
            ,   825
            ,   885
            ,   948
            ,  1000
            ,  1035
            ,  1072
            ,  1109
            ,  1148
            ,  1188
            ,  1230
            ,  1273
            ,  1318
            ,  1365
            ,  1413
            ,  1462
            ,  1514
            ,  1567
            ,  1622
            ,  1679
            ,  1738
            ,  1799
            ,  1862
            ,  1928
            ,  2035
            ,  2107
            ,  2181
            ,  2257
            ,  2336
            ,  2418
            ,  2503
        };

        /// <summary>
        /// DCS コード設定対応表
        /// </summary>
        static internal List<ushort> DcsToneList = new List<ushort>()
        {
                  23
                , 25
                , 26
                , 31
                , 32
                , 43
                , 47
                , 51
                , 54
                , 65
                , 71
                , 72
                , 73
                , 74
                , 114
                , 115
                , 116
                , 125
                , 131
                , 132
                , 134
                , 143
                , 152
                , 155
                , 156
                , 162
                , 165
                , 172
                , 174
                , 205
                , 223
                , 226
                , 243
                , 244
                , 245
                , 251
                , 261
                , 263
                , 265
                , 271
                , 306
                , 311
                , 315
                , 331
                , 343
                , 346
                , 351
                , 364
                , 365
                , 371
                , 411
                , 412
                , 413
                , 423
                , 431
                , 432
                , 445
                , 464
                , 465
                , 466
                , 503
                , 506
                , 516
                , 532
                , 546
                , 565
                , 606
                , 612
                , 624
                , 627
                , 631
                , 632
                , 654
                , 662
                , 664
                , 703
                , 712
                , 723
                , 731
                , 732
                , 734
                , 743
                , 754
        };

        #endregion

        #region 機能：コード値関係
        /// <summary>
        /// コードCD036 送受信条件 値
        /// </summary>
        internal enum CD036Code
        {
            /// <summary>
            /// OFF and OFF2 both map to the same dashes in CD036, so the two codes look alike on
            /// screen.
            /// </summary>
            OFF = 0,
            CTCSS = 1,
            DCS = 2,
            OFF2 = 3
        }

        /// <summary>
        /// コードCD027 UC/個別 値
        /// </summary>
        internal enum CD027Code
        {
            OFF = 0,
            Individual = 1
        }

        /// <summary>
        /// コードCD205 スケルチ 値
        /// </summary>
        internal enum CD205Code : byte
        {
            /// <summary>
            /// CD205ToCD207 is indexed by these values, so Normal (0) converts to CD207Code.Normal,
            /// level 5. A CD207 level of 4 converts through CD207ToCD205 to Normal and back to 5,
            /// so levels 1, 2, 4 and 6 do not survive a round trip.
            /// </summary>
            Normal = 0,
            Tight = 1,
            Threshold = 2,
            Open = 3
        }

        /// <summary>
        /// コードCD207 スケルチレベル設定対応表 値
        /// </summary>
        internal enum CD207Code : byte
        {
            /// <summary>
            /// CD207ToCD205 is indexed by these values, so its eight entries must stay in order 0
            /// to 7. Levels 1 to 3 collapse to Threshold and levels 4 to 6 to Normal.
            /// </summary>
            Open        = 0,
            SqlLv1      = 1,
            SqlLv2      = 2,
            Threshold   = 3,
            SqlLv4      = 4,
            Normal      = 5,
            SqlLv6      = 6,
            Tight       = 7
        }

        #endregion

        #region CH選択画面表示モード
        /// <summary>
        /// CH選択画面表示モード
        /// </summary>
        internal enum FreqModeItem
        {
            /// <summary>
            /// Only Analog changes the result of GetBaseChannelList, which then returns nothing;
            /// ALL and every other mode get the same 30 digital entries.
            /// </summary>
            Digital             = 0,     // デジタル

            Analog              = 1,     // アナログ

            ALL                 = 2,     // Digital + Analog

            ALLSpec1            = 3,     // Digital + Analog 出荷時設定の特別設定

            DigitalNoData       = 4,     // ﾃﾞｰﾀ未接続の場合はﾃﾞｼﾞﾀﾙのみで表示

            DigitalEx           = 5,     // デジタル（拡張含む）

            DigExRepRX          = 6,     // デジタル（拡張含む 中継機用）受信

            DigExRepTX          = 7      // デジタル（拡張含む 中継機用）送信
        }
        #endregion

        internal static readonly byte VHFAnalogCHStart = 20;

        /// <summary>
        /// 基本Ch情報取得
        /// </summary>
        internal List<BasicChannel> GetBasicChannelList()
        {
            // Returns the instance's own list rather than a copy, so changes a caller makes show
            // up in later lookups.
            return this._BasicChannelList;
        }

        /// <summary>
        /// 引き数のXCHに対応する基本Ch情報を返す
        /// </summary>
        internal BasicChannel GetBaseChannel(int channelNo)
        {
            // Because channel numbers equal list indices, slots 0 to 81 map straight to an entry;
            // any other number, including the extended sky slots 82 to 96, returns null.
            if (channelNo >= 0 && channelNo < this._BasicChannelList.Count)
            {
                return this._BasicChannelList[channelNo];
            }

            return null;
        }

        /// <summary>
        /// 表示用の基本Ch情報取得
        /// </summary>
        internal Dictionary<int, string> GetBaseChannelList(FreqModeItem item)
        {
            // Start and End bound the slots taken from _BasicChannelList; the sky tables are never
            // added here.
            int Start = 0;
            int End = DIGITAL_CH_NUM;
            if (FreqModeItem.Analog == item)
            {
                // With Start equal to End the loop runs zero times, so Analog returns an empty
                // dictionary.
                Start = DIGITAL_CH_NUM;
                End = DIGITAL_CH_NUM;
            }
            else if (FreqModeItem.ALL == item)
            {
                End = DIGITAL_CH_NUM;
            }

            Dictionary<int, string> ReturnData = new Dictionary<int, string>();

            for (int i=Start; i < End; i++)
            {
                // Keys are slot numbers and values are display strings; for example, slot 1 gives
                // "351.20625".
                string OutFreq = this._BasicChannelList[i]._Frequency.Insert(3, ".");
                ReturnData.Add(i, OutFreq);
            }

            return ReturnData;
        }

        /// <summary>
        /// 表示用の基本Ch情報取得（拡張含む）
        /// </summary>
        internal Dictionary<int, string> GetBaseExChannelList(GALVORIOCommonSet.FreqExEnum freqEx)
        {
            // The result size matches GetBaseChannelItemNum: 30 base plus 5 sky entries (keys 0 to
            // 34), or, when freqEx is EX, 82 base plus 15 extended sky entries (keys 0 to 96).
            int Start = 0;
            int End = DIGITAL_CH_NUM;
            Dictionary<int, string> ReturnData = new Dictionary<int, string>();

            // Only EX widens the base range; any other FreqExEnum value keeps 30.
            if (freqEx == GALVORIOCommonSet.FreqExEnum.EX)
            {
                End = DIGITAL_CH_NUM_EX;
            }

            // Entry is declared outside the loop so that the sky entries continue numbering from
            // where the base channels stopped, at 30 or 82.
            int Entry = Start;
            for (; Entry < End; Entry++)
            {
                string OutFreq = this._BasicChannelList[Entry]._Frequency.Insert(3, ".");
                ReturnData.Add(Entry, OutFreq);
            }

            // Exactly one sky table is appended: the 15-entry extended one for EX, otherwise the
            // 5-entry one.
            if (freqEx == GALVORIOCommonSet.FreqExEnum.EX)
            {
                foreach (BasicChannel channel in this._BasicSkyFreqExChannelList)
                {
                    string OutFreq = channel._Frequency.Insert(3, ".");
                    // The sky table's own channel numbers are not used as keys. The next free key
                    // is used instead, which for the extended table equals each channel number
                    // minus one.
                    ReturnData.Add(Entry++, OutFreq);
                }
            }
            else
            {
                foreach (BasicChannel channel in this._BasicSkyFreqChannelList)
                {
                    string OutFreq = channel._Frequency.Insert(3, ".");
                    ReturnData.Add(Entry++, OutFreq);
                }
            }

            return ReturnData;
        }

        /// <summary>
        /// 拡張区選択時に使用
        /// </summary>
        internal ushort GetBaseChannelItemNum(GALVORIOCommonSet.FreqExEnum freqEx)
        {
            // Counts the entries GetBaseExChannelList produces: 30 + 5 = 35 normally, and 82 + 15
            // = 97 for EX.
            ushort ItemNum = GALVORIOChannel.DIGITAL_CH_NUM;

            if (freqEx == GALVORIOCommonSet.FreqExEnum.EX)
            {
                ItemNum = GALVORIOChannel.DIGITAL_CH_NUM_EX;
                // EX starts from 82 rather than 30 because the extended range shows every base
                // channel.
                ItemNum += (ushort)this._BasicSkyFreqExChannelList.Count;
            }
            else
            {
                ItemNum += (ushort)this._BasicSkyFreqChannelList.Count;
            }

            return ItemNum;
        }


        /// <summary>
        /// 拡張チャンネルにデータを移動させる
        /// </summary>
        internal void CnvExChannelList()
        {
            // Switches the stored model data to the extended range in four steps. First it writes
            // the maximum channel count and the range flag. Then it moves sky slots 30 to 34 to
            // slots 82 to 86 and clears slots 87 to 96. Finally it clears slots 30 to 81.
            // dmClass.BinaryData serves as the clearing value.
            DataManager dmClass = new DataManager(GALVORIOMain.startupMode);
            uint errcode;
            dmClass.createDataManager(out errcode);

            // MaxCh is 97 here: 82 base slots plus 15 extended sky entries.
            ushort MaxCh = this.GetBaseChannelItemNum(GALVORIOCommonSet.FreqExEnum.EX);
            ModelInfoDao modelDao = new ModelInfoDao();
            modelDao.SetItemData(ModelInfoDao.DaoItemId.MaxCH, MaxCh);
            modelDao.SetItemData(ModelInfoDao.DaoItemId.FreqEx, GALVORIOCommonSet.FreqExEnum.EX);
            ChannelDataDao ChDataDao = new ChannelDataDao();
            TagDataDao TagDao = new TagDataDao();
            AlllocationDataDao AlloDao = new AlllocationDataDao();
            ChannelExDataDao chExDao = new ChannelExDataDao();

            // MovedCh walks _BasicSkyFreqExChannelList in step with the sky list, so after the
            // loop it is 5 and marks the first extended slot that received no data.
            int MovedCh = 0;
            int MoveIndex = 0;
            int EmptyCh = 0;
            byte AlloData;
            foreach (var orgCh in this._BasicSkyFreqChannelList)
            {
                // For the first sky channel, 30, this picks extended entry 83 and target slot 82,
                // which is the key that entry has in GetBaseExChannelList.
                MoveIndex = _BasicSkyFreqExChannelList[MovedCh++]._ChannelNo - 1;
                // The source slot is the sky channel's number itself, since keys 30 to 34 equal
                // those numbers.
                EmptyCh = orgCh._ChannelNo;
                //チャンネル割り付け
                AlloData = AlloDao.GetAlllocationData(AlllocationDataDao.DaoItemId.CH, EmptyCh);
                // The Channel, Scan1 and Scan2 allocation bytes are copied one by one from the old
                // slot to the new one.
                AlloDao.SetAlllocationData(AlllocationDataDao.DaoItemId.CH, MoveIndex, AlloData);
                AlloData = AlloDao.GetAlllocationData(AlllocationDataDao.DaoItemId.Scan1, EmptyCh);
                AlloDao.SetAlllocationData(AlllocationDataDao.DaoItemId.Scan1, MoveIndex, AlloData);
                AlloData = AlloDao.GetAlllocationData(AlllocationDataDao.DaoItemId.Scan2, EmptyCh);
                AlloDao.SetAlllocationData(AlllocationDataDao.DaoItemId.Scan2, MoveIndex, AlloData);

                // 周波数データ
                ChDataDao.MoveChannelDat(EmptyCh, MoveIndex);
                // After the copy, the frequency fields are set to the target slot index, so the
                // moved channel points at its new extended frequency and not at the old one. A
                // field holding the transmit-inhibit or undefined value keeps it.
                if (System.Convert.ToInt32(ChDataDao.GetChannelItemData(MoveIndex, ChannelDataDao.DaoItemId.TxFreq)) != TX_FREQ_INHI)
                {
                    // For slot 82 the stored transmit frequency becomes 82, which the extended
                    // list shows as 351.16875, the same frequency sky channel 30 had.
                    ChDataDao.SetChannelItemData(MoveIndex, ChannelDataDao.DaoItemId.TxFreq, MoveIndex);
                }
                if (System.Convert.ToByte(ChDataDao.GetChannelItemData(MoveIndex, ChannelDataDao.DaoItemId.RxFreq)) != CHDisable)
                {
                    ChDataDao.SetChannelItemData(MoveIndex, ChannelDataDao.DaoItemId.RxFreq, MoveIndex);
                }

                // TAGデータ
                TagDao.MoveChannelTagDat(EmptyCh, MoveIndex);

                // ch拡張データ
                chExDao.MoveChannelDat(EmptyCh, MoveIndex);
            }

            // 未使用chクリア
            for (int Entry = MovedCh; Entry < this._BasicSkyFreqExChannelList.Count; Entry++)
            {
                // Slots 87 to 96 have no source channel, so every table gets dmClass.BinaryData
                // instead of moved data.
                MoveIndex = _BasicSkyFreqExChannelList[Entry]._ChannelNo - 1;

                //チャンネル割り付け
                AlloDao.SetAlllocationData(AlllocationDataDao.DaoItemId.CH, MoveIndex, dmClass.BinaryData);
                AlloDao.SetAlllocationData(AlllocationDataDao.DaoItemId.Scan1, MoveIndex, dmClass.BinaryData);
                AlloDao.SetAlllocationData(AlllocationDataDao.DaoItemId.Scan2, MoveIndex, dmClass.BinaryData);

                // 周波数データ
                ChDataDao.SetChannelDat(MoveIndex, dmClass.BinaryData);

                // TAGデータ
                TagDao.SetChannelTagDat(MoveIndex, dmClass.BinaryData);

                // ch拡張データ
                chExDao.SetChannelDat(MoveIndex, dmClass.BinaryData);
            }

            // 初そとデータクリア
            for (int Entry = GALVORIOChannel.DIGITAL_CH_NUM; Entry < GALVORIOChannel.DIGITAL_CH_NUM_EX; Entry++)
            {
                // This clearing must follow the move loop: slots 30 to 34 lie within 30 to 81, and
                // clearing them first would lose the data that has to be moved.
                AlloDao.SetAlllocationData(AlllocationDataDao.DaoItemId.CH, Entry, dmClass.BinaryData);
                AlloDao.SetAlllocationData(AlllocationDataDao.DaoItemId.Scan1, Entry, dmClass.BinaryData);
                AlloDao.SetAlllocationData(AlllocationDataDao.DaoItemId.Scan2, Entry, dmClass.BinaryData);

                // 周波数データ
                ChDataDao.SetChannelDat(Entry, dmClass.BinaryData);

                // TAGデータ
                TagDao.SetChannelTagDat(Entry, dmClass.BinaryData);

                // ch拡張データ
                chExDao.SetChannelDat(Entry, dmClass.BinaryData);
            }

            // Setting these locals to null only drops the references; nothing else is released
            // here.
            ChDataDao = null;
            dmClass = null;
        }


        /// <summary>
        /// 調整（送信出力調整）部専用のチャンネル情報一覧
        /// </summary>
        internal Dictionary<int, string> GetADJBaseChannelList()
        {
            // Only the 30 non-extended base channels are listed; the loop breaks once TotalNum
            // reaches DIGITAL_CH_NUM.
            int TotalNum = 0;
            int ChNum = 1;
            Dictionary<int, string> ReturnData = new Dictionary<int, string>();

            foreach (var item in this._BasicChannelList)
            {
                string OutFreq = item._Frequency.Insert(3, ".");
                string Chx = string.Format("CH{0} ({1}MHz)", ChNum++, OutFreq);
                // Keys start at 1, not 0, so slot 0 appears as key 1 with the text "CH1
                // (351.20000MHz)".
                ReturnData.Add(ChNum - 1, Chx);
                TotalNum++;
                
                if (TotalNum >= DIGITAL_CH_NUM)
                {
                    break;
                }
            }

            return ReturnData;
        }
         
    }
}
