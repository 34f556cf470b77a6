/*
 * Tests the data-access classes, the channel list conversion, the utility functions and the data
 * manager against a fresh memory image. Every test begins with TestImage.New(). The manager it
 * returns holds the BinaryData that the DAOs read and write, so a test can set values through a
 * DAO and then check the raw bytes at absolute offsets, or the reverse. The assertions thereby fix
 * the memory layout: block start addresses, record sizes and bit positions. Tests that change
 * process-wide state, such as the startup mode, the init image or the registry, restore it in
 * finally blocks.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using Xunit;
using Alloc = LanreVel.AlllocationDataDao.DaoItemId;
using BtId = LanreVel.BluetoothInfoDao.DaoItemId;
using AId = LanreVel.AnalogIDDao.DaoItemId;
using CId = LanreVel.CommonDao.DaoItemId;
using ChId = LanreVel.ChannelDataDao.DaoItemId;
using ExId = LanreVel.ChannelExDataDao.DaoItemId;
using FreqEx = LanreVel.GALVORIOCommonSet.FreqExEnum;
using MId = LanreVel.MemCHDataDao.DaoItemId;
using Mode = LanreVel.GALVORIOChannel.FreqModeItem;
using Model = LanreVel.ModelInfoDao.DaoItemId;
using Util = LanreVel.GALVORIOUtility;

namespace LanreVel.Tests
{
  public class CommonDaoTests
  {
    // CommonData block at 0x30, UserBack at 0x80 with its backup at 0x1850
    const int Common = 0x30, UserBack = 0x80;

    [Fact]
    public void SetThenGetItemsIncludingSplitSpeakerStatus()
    {
      var b = TestImage.New().BinaryData;
      var dao = new CommonDao();
      // MaxVolume takes a whole byte at offset 26 of the CommonData block, so the raw byte equals
      // the value.
      dao.SetItemData(CId.MaxVolume, (byte)20);
      Assert.Equal(20, b[Common + 26]);
      Assert.Equal((byte)20, dao.GetItemData(CId.MaxVolume));
      // SpekerSts 5 (binary 101) is split across two blocks. Bits 7-6 of CommonData byte 28 get 2,
      // and bit 0 of UserBack byte 10 gets 1. The read-back recombines them as 2 << 1 | 1 = 5.
      dao.SetItemData(CId.SpekerSts, (byte)5);
      Assert.Equal(2, b[Common + 28] >> 6);
      Assert.Equal(1, b[UserBack + 10]);
      Assert.Equal((byte)5, dao.GetItemData(CId.SpekerSts));
    }

    [Fact]
    public void BitFieldLeavesNeighboursInSameByte()
    {
      var b = TestImage.New().BinaryData;
      var dao = new CommonDao();
      // With byte 29 preset to 0xFF, clearing Acctype gives 0xFC, so Acctype owns bits 0-1.
      // BatteryAlarm still reads 1, and clearing it gives 0xF8, so it owns bit 2 alone.
      b[Common + 29] = 0xFF;
      dao.SetItemData(CId.Acctype, (byte)0);
      Assert.Equal(0xFC, b[Common + 29]);
      Assert.Equal((byte)1, dao.GetItemData(CId.BatteryAlarm));
      dao.SetItemData(CId.BatteryAlarm, (byte)0);
      Assert.Equal(0xF8, b[Common + 29]);
    }

    [Fact]
    public void SetBackSpekerStsCopiesOnlySpeakerBits()
    {
      TestImage.New();
      var dao = new CommonDao();
      dao.SetItemData(CId.SpekerSts, (byte)5); // CommonData bits 7-6 = 10, UserBack bit 0 = 1
      // temp is a second data manager built from the startup image. SetBackSpekerSts(temp) writes
      // the speaker low bit into temp's backup copy at 0x1850 + 10 and leaves temp's own UserBack
      // byte at 0.
      var temp = new DataManager(GALVORIOMain.startupMode);
      uint err;
      temp.createDataManager(out err);
      dao.SetBackSpekerSts(temp);
      Assert.Equal(1, temp.BinaryData[0x1850 + 10]);
      Assert.Equal(0, temp.BinaryData[UserBack + 10]);
      // The ref overload writes the current value 5 into the given bytes. 0x7F keeps bits 5-0 and
      // takes 10 in bits 7-6, giving 0xBF. 0xFE keeps bits 7-1 and gains bit 0, giving 0xFF.
      byte common = 0x7F, usr = 0xFE;
      dao.SetBackSpekerSts(ref common, ref usr);
      Assert.Equal(0xBF, common);
      Assert.Equal(0xFF, usr);
    }

    [Fact]
    public void GetItemDataRejectsUndefinedId()
    {
      TestImage.New();
      // An ID outside the enum surfaces as GALVORIOException; Assert.Throws requires exactly that
      // type.
      Assert.Throws<GALVORIOException>(() => new CommonDao().GetItemData((CId)999));
    }
  }

  public class AnalogIdDaoTests
  {
    [Fact]
    public void ListHas256EntriesFromImage()
    {
      TestImage.New();
      var dao = new AnalogIDDao();
      // In the fresh image all 256 entries have CallMode on and the other two flags off. Only
      // entry 3 is changed here, and only its IncomAction.
      dao.SetItemData(3, AId.IncomAction, (byte)9);
      var list = dao.GetAnalogIDListData();
      Assert.Equal(256, list.Count);
      Assert.True(list.All(a => a.CallMode && !a.UsedFlg && !a.AllMode));
      Assert.Equal(9, list[3].IncomAction);
    }

    [Fact]
    public void GrpStartFindsFirstNonDefaultEntry()
    {
      TestImage.New();
      var dao = new AnalogIDDao();
      int id;
      // On the fresh image no entry differs from the default, so no start is found. Entries 200
      // (CallMode off) and 100 (AllMode on) both differ, and the lower index, 100, wins. Marking
      // entry 7 as used then moves the start to 7.
      Assert.False(dao.GetAnalogIDGrpStart(out id));
      dao.SetItemData(200, AId.CallMode, false);
      dao.SetItemData(100, AId.AllMode, true);
      Assert.True(dao.GetAnalogIDGrpStart(out id));
      Assert.Equal(100, id);
      dao.SetItemData(7, AId.UsedFlg, true);
      dao.GetAnalogIDGrpStart(out id);
      Assert.Equal(7, id);
    }

    [Fact]
    public void Index256ReadsNullAndWritesNothing()
    {
      var dm = TestImage.New();
      var dao = new AnalogIDDao();
      // Index 256 is one past the last entry. Comparing a copy of the whole image proves that the
      // rejected write changed no byte anywhere.
      var before = (byte[])dm.BinaryData.Clone();
      Assert.Null(dao.GetAnalogIDData(256));
      dao.SetItemData(256, AId.IncomAction, (byte)1);
      Assert.Equal(before, dm.BinaryData);
    }
  }

  public class BluetoothAndMemChDaoTests
  {
    [Fact]
    public void BTFunctionUsesBits6And7Only()
    {
      var dm = TestImage.New();
      var dao = new BluetoothInfoDao();
      // 0x3F has bits 6-7 clear. Writing 2 sets only bit 7, so the byte becomes 0x3F | 0x80 =
      // 0xBF.
      dm.BinaryData[0x90] = 0x3F;
      dao.SetItemData(BtId.BTFunction, (byte)2);
      Assert.Equal(0xBF, dm.BinaryData[0x90]);
      Assert.Equal((byte)2, dao.GetItemData(BtId.BTFunction));
    }

    [Fact]
    public void MemChItemsAndSharedLedByte()
    {
      var dm = TestImage.New();
      var dao = new MemCHDataDao();
      dao.SetItemData(MId.MemoryCh3, (byte)12);
      Assert.Equal(12, dm.BinaryData[0xA0 + 5]);
      Assert.Equal((byte)12, dao.GetItemData(MId.MemoryCh3));
      // Both LED items share byte 10 of the block at 0xA0. LED1 5 fills the low nibble and LED2 10
      // the high nibble, giving 0xA5.
      dao.SetItemData(MId.MemoryChLed1, (byte)5);
      dao.SetItemData(MId.MemoryChLed2, (byte)10);
      Assert.Equal(0xA5, dm.BinaryData[0xA0 + 10]);
      Assert.Equal((byte)10, dao.GetItemData(MId.MemoryChLed2));
    }
  }

  public class ChannelExDataDaoTests
  {
    /// <summary>
    /// Start of the CHSetEx block. Each channel record is 3 bytes, so channel n starts at CHSetEx +
    /// n * 3.
    /// </summary>
    const int CHSetEx = 0xB20;

    [Fact]
    public void ListAndItemsReadWhatWasSet()
    {
      var dm = TestImage.New();
      var dao = new ChannelExDataDao();
      dao.SetChannelExItemData(5, ExId.EncryptionEx, (byte)3);
      dao.SetChannelExItemData(5, ExId.RepCH, true);
      var list = dao.GetChannelExListData();
      Assert.Equal(100, list.Count);
      Assert.Equal(3, list[5].EncryptionEx);
      Assert.True(list[5].RepCH);
      // EncryptionEx is the first byte of channel 5's record, at 5 * 3 = 15.
      Assert.Equal(3, dm.BinaryData[CHSetEx + 15]);
      // stored 255 means unset: the record shows 0, the item the raw byte
      Assert.Equal(0, list[0].EncryptionEx);
      Assert.Equal((byte)255, dao.GetChannelItemData(0, ExId.EncryptionEx));
    }

    [Fact]
    public void MoveChannelDatCopiesThreeByteRecord()
    {
      var b = TestImage.New().BinaryData;
      b[CHSetEx + 6] = 7; b[CHSetEx + 7] = 1; b[CHSetEx + 8] = 0x55;
      // Channel 2's record at offset 6 goes to channel 40 at offset 120. Byte 123 keeps the
      // image's 0xFF, which shows that exactly 3 bytes move, and the source keeps its bytes.
      new ChannelExDataDao().MoveChannelDat(2, 40);
      Assert.Equal(new byte[] { 7, 1, 0x55, 0xFF }, b.Skip(CHSetEx + 120).Take(4));
      Assert.Equal(new byte[] { 7, 1, 0x55 }, b.Skip(CHSetEx + 6).Take(3));
    }

    [Fact]
    public void Index100IsOutOfRange()
    {
      // the bound check was index > DATA_NUM, which let 100 through
      var dm = TestImage.New();
      var dao = new ChannelExDataDao();
      var before = (byte[])dm.BinaryData.Clone();
      Assert.Null(dao.GetChannelExData(100));
      Assert.Null(dao.GetChannelItemData(100, ExId.EncryptionEx));
      dao.SetChannelExItemData(100, ExId.EncryptionEx, (byte)1);
      // Comparing the full image catches a write from any of the rejected calls anywhere, not only
      // in the CHSetEx block.
      Assert.Equal(before, dm.BinaryData);
    }
  }

  public class ChannelListDaoTests
  {
    static string[] Listed(Mode mode)
    {
      // Each listed channel becomes its slot index and channel label joined by a colon, for
      // example "20:No.21".
      return new ChannelListDao(mode).GetChannelNoListData().Select(c => c.Index + ":" + c.CHNo).ToArray();
    }

    // slots 0..n-1 except the given ones, labelled by slot number
    static string[] Slots(int n, params int[] except)
    {
      // Slots(35, 20) yields "0:No.1" to "34:No.35" without "20:No.21"; each label is the slot
      // number plus one.
      return Enumerable.Range(0, n).Except(except).Select(i => i + ":No." + (i + 1)).ToArray();
    }

    [Fact]
    public void AllListsEveryAllocatedSlot()
    {
      TestImage.New();
      // An allocation byte of 0xFF on slot 20 drops it from the ALL list, and the other 34 of the
      // 35 slots remain.
      new AlllocationDataDao().SetAlllocationData(Alloc.CH, 20, (byte)0xFF);
      Assert.Equal(Slots(35, 20), Listed(Mode.ALL));
    }

    [Fact]
    public void AllSpec1LeavesOutSkyAndMonitorChannels()
    {
      TestImage.New();
      // ALLSpec1 lists only slots 0-29, leaving out the Sky slots 30-34, and it also omits slot 3
      // once that slot is a monitor channel.
      new ChannelDataDao().SetChannelItemData(3, ChId.MonitorCh, true);
      Assert.Equal(Slots(30, 3), Listed(Mode.ALLSpec1));
    }

    [Fact]
    public void AnalogAndDigitalModesSplitOnAnalogFlag()
    {
      TestImage.New();
      // With slot 10 flagged analog, Analog lists only that slot and Digital lists the other 34.
      new ChannelDataDao().SetChannelItemData(10, ChId.Analog, true);
      Assert.Equal(new[] { "10:No.11" }, Listed(Mode.Analog));
      Assert.Equal(Slots(35, 10), Listed(Mode.Digital));
    }
  }

  public class VersionDaoTests
  {
    [Fact]
    public void TitleShowsVersionsOnlyAfterRadioRead()
    {
      var dm = TestImage.New();
      // The CPU version comes from bytes 0x20-0x21 and the DSP version from 0x2C-0x2D, each byte
      // printed as two hex digits, so 0x10 shows as "10". Until ReadRadio is set, the title shows
      // "--.--".
      dm.BinaryData[0x20] = 0x03; dm.BinaryData[0x21] = 0x04;
      dm.BinaryData[0x2C] = 0x05; dm.BinaryData[0x2D] = 0x10;
      var dao = new VersionDao();
      Assert.Equal("--.--", dao.GetTitleDispData().CPUVer);
      dm.ReadRadio = true;
      var v = dao.GetTitleDispData();
      Assert.Equal("03.04", v.CPUVer);
      Assert.Equal("05.10", v.DSPVer);
    }

    [Fact]
    public void ChecksReadGivenBytesWithVersionBlockAtStart()
    {
      TestImage.New();
      var dao = new VersionDao();
      var buf = new byte[16];
      // An all-zero buffer fails the custom check, which passes once byte 5 is 1. Offsets in buf
      // are relative to the version block. 03.05 in bytes 0x0C-0x0D fails the DCR check, while
      // 03.04 passes.
      Assert.False(dao.ChkCustomData(buf));
      buf[0x0C] = 0x03; buf[0x0D] = 0x05;
      Assert.False(dao.ChkDCRVersionData(buf));
      buf[5] = 1; buf[0x0D] = 0x04;
      Assert.True(dao.ChkCustomData(buf));
      Assert.True(dao.ChkDCRVersionData(buf));
    }
  }

  public class GalvorioChannelTests
  {
    [Fact]
    public void BaseChannelListHas30DigitalAndNoAnalog()
    {
      TestImage.New();
      var ch = new GALVORIOChannel();
      // In ALL mode the base list has keys 0-29 and starts at 351.20000; Analog mode gives no
      // channels.
      var list = ch.GetBaseChannelList(Mode.ALL);
      Assert.Equal(Enumerable.Range(0, 30), list.Keys);
      Assert.Equal("351.20000", list[0]);
      Assert.Empty(ch.GetBaseChannelList(Mode.Analog));
    }

    [Fact]
    public void BaseExChannelListFollowsFreqEx()
    {
      TestImage.New();
      var ch = new GALVORIOChannel();
      // NRL adds the five Sky channels as keys 30-34 after the 30 base ones. EX has 97 keys, with
      // the first Sky frequency at key 82.
      var nrl = ch.GetBaseExChannelList(FreqEx.NRL);
      Assert.Equal(Enumerable.Range(0, 35), nrl.Keys);
      Assert.Equal("351.20000", nrl[0]);
      Assert.Equal("351.16875", nrl[30]); // first Sky channel
      Assert.Equal(35, ch.GetBaseChannelItemNum(FreqEx.NRL));
      var ex = ch.GetBaseExChannelList(FreqEx.EX);
      Assert.Equal(Enumerable.Range(0, 97), ex.Keys);
      Assert.Equal("351.16875", ex[82]);
      Assert.Equal(97, ch.GetBaseChannelItemNum(FreqEx.EX));
    }

    [Fact]
    public void AdjListIsKeyedFromOne()
    {
      TestImage.New();
      // Keys run from 1 to 30 rather than from 0 to 29. From 351.20000 to 351.38125 over 29 steps
      // gives 0.18125 / 29 = 0.00625 MHz per channel.
      var list = new GALVORIOChannel().GetADJBaseChannelList();
      Assert.Equal(Enumerable.Range(1, 30), list.Keys);
      Assert.Equal("CH1 (351.20000MHz)", list[1]);
      Assert.Equal("CH30 (351.38125MHz)", list[30]);
    }

    [Fact]
    public void CnvExChannelListMovesSkyChannelsAndResetsTheRest()
    {
      var b = TestImage.New().BinaryData;
      var img = GALVORIOMain.initFileData;
      var alloc = new AlllocationDataDao();
      var chDao = new ChannelDataDao();
      var exDao = new ChannelExDataDao();
      var tag = new byte[] { 0x41, 0x42, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48 };
      // Each NRL Sky slot from 30 to 34 gets a distinct mark: Scan1 on 30, a tag on 31 in the tag
      // block at 0x800 (8 bytes per channel), EncryptionEx on 32, an inhibited Tx on 31 and a
      // disabled Rx on 33. Slots 50 and 90 are changed outside that range.
      alloc.SetAlllocationData(Alloc.Scan1, 30, (byte)1);
      Array.Copy(tag, 0, b, 0x800 + 31 * 8, 8);
      exDao.SetChannelExItemData(32, ExId.EncryptionEx, (byte)9);
      alloc.SetAlllocationData(Alloc.CH, 50, (byte)0);
      chDao.SetChannelItemData(90, ChId.TxFreq, 5);
      chDao.SetChannelItemData(31, ChId.TxFreq, GALVORIOChannel.TX_FREQ_INHI);
      chDao.SetChannelItemData(33, ChId.RxFreq, GALVORIOChannel.CHDisable);

      new GALVORIOChannel().CnvExChannelList();

      var model = new ModelInfoDao();
      Assert.Equal((byte)97, model.GetItemData(Model.MaxCH));
      Assert.Equal(FreqEx.EX, (FreqEx)model.GetItemData(Model.FreqEx));
      // The Sky slots move by 52, from 30-34 to 82-86. Each new slot is allocated with SkyCh set,
      // and its Tx and Rx frequency numbers equal its slot. The exceptions are the carried-over
      // marks stored as 255: Tx from 31 to 83 and Rx from 33 to 85.
      for (int i = 82; i <= 86; i++)
      {
        Assert.Equal(0, alloc.GetAlllocationData(Alloc.CH, i));
        Assert.Equal(true, chDao.GetChannelItemData(i, ChId.SkyCh));
        Assert.Equal((byte)(i == 83 ? 255 : i), chDao.GetChannelItemData(i, ChId.TxFreq));
        Assert.Equal((byte)(i == 85 ? 255 : i), chDao.GetChannelItemData(i, ChId.RxFreq));
      }
      // The Scan1, tag and EncryptionEx marks follow the same shift: 30 to 82, 31 to 83 and 32 to
      // 84.
      Assert.Equal(1, alloc.GetAlllocationData(Alloc.Scan1, 82));
      Assert.Equal(tag, b.Skip(0x800 + 83 * 8).Take(8));
      Assert.Equal((byte)9, exDao.GetChannelItemData(84, ExId.EncryptionEx));
      // the sources (30-34) and slots 50 and 90 are back to the new-data image
      Assert.Equal(img[0x280 + 100 + 30], alloc.GetAlllocationData(Alloc.Scan1, 30));
      Assert.Equal(img.Skip(0x800 + 31 * 8).Take(8), b.Skip(0x800 + 31 * 8).Take(8));
      Assert.Equal(img[0xB20 + 32 * 3], b[0xB20 + 32 * 3]);
      Assert.Equal(img[0x280 + 50], alloc.GetAlllocationData(Alloc.CH, 50));
      Assert.Equal(img[0x3B0 + 90 * 8 + 1], chDao.GetChannelItemData(90, ChId.TxFreq));
    }
  }

  public class GalvorioUtilityTests
  {
    [Fact]
    public void ChkModelNameMatchesStartupModeModels()
    {
      TestImage.New();
      // The model name read from the fresh image, trailing padding included, is accepted in the
      // GALVORIO48 startup mode, while an unrelated name is rejected.
      var name = Convert.ToString(new ModelInfoDao().GetItemData(Model.ModelName));
      Assert.True(Util.ChkModelName(name)); // "FTM320R " with its padding
      Assert.False(Util.ChkModelName("SR810U"));
      // Restoring GALVORIO48 in finally keeps the process-wide mode for the tests that follow,
      // even when the assertion fails.
      GALVORIOMain.startupMode = Util.StartupMode.USER; // mode without a model list
      try { Assert.False(Util.ChkModelName(name)); }
      finally { GALVORIOMain.startupMode = Util.StartupMode.GALVORIO48; }
    }

    [Fact]
    public void RegistryRoundTripsComPort()
    {
      TestImage.New();
      var type = Util.RegistoryDataType.COMPort;
      // The current COMPort value is saved first. The finally block then puts it back, or deletes
      // the value if there was none, so the user's registry is left as it was.
      var old = Util.GetRegistoryData(type);
      try
      {
        Util.SetRegistoryData(type, "/tmp/test-port");
        Assert.Equal("/tmp/test-port", Util.GetRegistoryData(type));
      }
      finally
      {
        if (old != null)
          Util.SetRegistoryData(type, old);
        else
          using (var key = Registry.CurrentUser.OpenSubKey(Util.RegSubKey, true))
            key.DeleteValue("COMPort", false);
      }
    }

    [Fact]
    public void GetStringDataConvCutsWithoutSplittingDoubleByteChar()
    {
      TestImage.New();
      string s4 = "ab漢字", s3 = "ab漢字", shorter = "ab";
      // The limit counts Shift_JIS bytes: "ab" is 2 bytes and 漢 adds 2. A limit of 4 keeps "ab漢",
      // a limit of 3 drops 漢 rather than cut it, and a string already within the limit is
      // unchanged.
      Util.GetStringDataConv(ref s4, 4);
      Util.GetStringDataConv(ref shorter, 4);
      Util.GetStringDataConv(ref s3, 3);
      Assert.Equal("ab漢", s4);
      Assert.Equal("ab", shorter);
      Assert.Equal("ab", s3); // 3 bytes end inside 漢 (2 bytes in Shift_JIS)
    }

    [Fact]
    public void GetNumPosFindsLastRunOfMatches()
    {
      TestImage.New();
      int start;
      ushort keta;
      // In "A1B23" the last run of digits is "23", which starts at index 3 and has 2 digits; the
      // earlier "1" is passed over. A string with no digit returns false.
      Assert.True(Util.GetNumPos("A1B23", "[0-9]", out start, out keta));
      Assert.Equal(3, start);
      Assert.Equal(2, keta);
      Assert.False(Util.GetNumPos("CH", "[0-9]", out start, out keta));
    }

    [Fact]
    public void ConvertsDigitsBetweenHalfAndFullWidth()
    {
      TestImage.New();
      // In these strings only the digits change width; the letters CH stay as they are in both
      // directions.
      Assert.Equal("CH１２", Util.ConvHanToZen("CH12"));
      Assert.Equal("CH12", Util.ConvZenToHan("CH１２"));
    }
  }

  public class DataManagerTests
  {
    [Fact]
    public void SetDataConvertsValuesAndWritesOnlyFieldBits()
    {
      var dm = TestImage.New();
      var b = dm.BinaryData;
      // A Bit entry at 0x100 with size 2 and bit position 3 covers the mask 0x18. From 0xFF,
      // writing 0 gives 0xE7. ushort 1 puts 0x08 in the field, giving 0xEF. The enum value 2 puts
      // 0x10 there, giving 0xF7.
      var bits = new MemoryMapTableData(MemoryMapTable.ConvType.Bit, 0x100, 2, 3); // bits 3-4
      b[0x100] = 0xFF;
      dm.SetData(bits, (byte)0);
      Assert.Equal(0xE7, b[0x100]);
      dm.SetData(bits, (ushort)1);
      Assert.Equal(0xEF, b[0x100]);
      dm.SetData(bits, GALVORIOCommonSet.AKBKType.AK); // 2
      Assert.Equal(0xF7, b[0x100]);
      b[0x100] = 0;
      // 0x1FF is cut to the field width, giving 3, so only 0x18 is set and no neighbouring bit
      // changes.
      dm.SetData(bits, 0x1FF); // wider than the field
      Assert.Equal(0x18, b[0x100]);
      dm.SetData(new MemoryMapTableData(MemoryMapTable.ConvType.Bool, 0x101, 1, 7), true);
      Assert.Equal(0x80, b[0x101]);
      // A 2-byte Int at 0x102 accepts the string "00042" and reads back as 42. Byte 0x104 keeps
      // 0x77, so the write stays within its two bytes.
      var num = new MemoryMapTableData(MemoryMapTable.ConvType.Int, 0x102, 2);
      b[0x104] = 0x77;
      dm.SetData(num, "00042");
      Assert.Equal(42, dm.GetData(num));
      Assert.Equal(0x77, b[0x104]);
    }

    [Fact]
    public void CreateDataManagerRejectsWrongSizeImage()
    {
      TestImage.New();
      var saved = GALVORIOMain.initFileData;
      var dm = new DataManager(Util.StartupMode.GALVORIO48);
      uint err;
      try
      {
        // A 10-byte image and a null image both make createDataManager report error code 1. After
        // the finally block restores the saved image, the last call reports 0 and BinaryData
        // equals the saved image element by element.
        GALVORIOMain.initFileData = new byte[10];
        dm.createDataManager(out err);
        Assert.Equal(1u, err);
        GALVORIOMain.initFileData = null;
        dm.createDataManager(out err);
        Assert.Equal(1u, err);
      }
      finally { GALVORIOMain.initFileData = saved; }
      dm.createDataManager(out err);
      Assert.Equal(0u, err);
      Assert.Equal(saved, dm.BinaryData);
    }
  }
}
