/*
 * Runs the program's write-to-radio dialog end to end against a Python radio script joined to it
 * by a socat pseudo-terminal pair, then checks the memory file that script saves. Radio starts
 * socat and the script, waits for the script's first output line, points the stored COM port
 * registry value at the program's end, and Dispose kills both processes and restores or deletes
 * that registry value. Each test builds a fresh image with TestImage.New, runs write in one
 * WriteMode under a Dialogs scope that answers message boxes, and compares blocks of the saved
 * memory sliced by MemoryMapTable positions and sizes. The shared image, registry value and ports
 * are why tests run one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Block = LanreVel.MemoryMapTable.MemMapBlockID;
using Mode = LanreVel.SerialUtillty.WriteMode;

namespace LanreVel.Tests
{
    /// <summary>
    /// The radio stand-in (stubs/radio.py) on a socat pty pair, stored as the program's COM port.
    /// Its memory file holds the image (0x2000 bytes) then the FLASH (0x1000 bytes).
    /// </summary>
    internal sealed class Radio : IDisposable
    {
        /// <summary>
        /// A unique temporary directory per Radio keeps the pty links and memory file of one test
        /// from meeting another's.
        /// </summary>
        internal readonly string Dir = Path.Combine(Path.GetTempPath(), "lanrevel-test-" + Guid.NewGuid().ToString("N"));
        private readonly Process _socat, _radio;
        /// <summary>
        /// The COM port in use before the test is captured at construction so Dispose can put it
        /// back.
        /// </summary>
        private readonly object _oldPort = GALVORIOUtility.GetRegistoryData(GALVORIOUtility.RegistoryDataType.COMPort);

        internal Radio(string options = "")
        {
            // Walks up parent directories from the test output folder until one contains
            // stubs/radio.py.
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(stubs, "stubs", "radio.py"))) stubs = Path.GetDirectoryName(stubs);
            Directory.CreateDirectory(Dir);
            // socat joins two raw ptys, linked as pc for the program and dev for the script.
            _socat = start("socat", string.Format("pty,raw,echo=0,link={0}/pc pty,raw,echo=0,link={0}/dev", Dir));
            // Polls up to 100 times at 50 ms, about 5 seconds, for the dev link before starting
            // the script on it.
            for (int i = 0; i < 100 && !File.Exists(Dir + "/dev"); i++) Thread.Sleep(50);
            _radio = start("python3", string.Format("{0}/stubs/radio.py --port {1}/dev --save {1}/memory.bin {2}", stubs, Dir, options));
            _radio.StandardOutput.ReadLine(); // "radio on ..." once its end of the pty is open
            // Draining the rest of the output on a background thread keeps the redirected pipe
            // from filling and blocking the script.
            new Thread(() => _radio.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
            GALVORIOUtility.SetRegistoryData(GALVORIOUtility.RegistoryDataType.COMPort, Dir + "/pc");
        }

        /// <summary>
        /// Reads the saved file anew on each access, so a test sees the state after the last write.
        /// </summary>
        internal byte[] Memory { get { return File.ReadAllBytes(Dir + "/memory.bin"); } }

        /// <summary>The radio stops answering; its port stays.</summary>
        internal void Stop()
        {
            // Only the script is killed; socat keeps both links, so the port still opens but
            // nothing answers.
            _radio.Kill();
            _radio.WaitForExit();
        }

        private static Process start(string file, string args)
        {
            // UseShellExecute must be false for standard output to be redirected.
            return Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
        }

        public void Dispose()
        {
            if (!_radio.HasExited) _radio.Kill();
            _socat.Kill();
            if (_oldPort != null) GALVORIOUtility.SetRegistoryData(GALVORIOUtility.RegistoryDataType.COMPort, _oldPort);
            else ClearPort();
        }

        internal static void ClearPort()
        {
            // CreateSubKey opens the key or creates it, and DeleteValue with false does not throw
            // when the value is absent.
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(GALVORIOUtility.RegSubKey))
                key.DeleteValue(GALVORIOResources.RegName03, false);
        }
    }

    public class SerialTests
    {
        private static readonly MemoryMapBlockTableData UserBack = MemoryMapTable.MemMapBlockTable[Block.UserBack];

        /// <summary>Runs a write from the program's write dialog, answering its message boxes.</summary>
        private static FormProgramToRadio write(Mode mode, Dialogs dialogs)
        {
            FormProgramToRadio form = new FormProgramToRadio(mode);
            // ShowDialog runs only when Init succeeds; otherwise the form comes back unshown and
            // tests read its DialogResult as it stands.
            if (form.Init())
            {
                form.ShowDialog();
            }
            return form;
        }

        private static byte[] block(byte[] memory, Block id)
        {
            MemoryMapBlockTableData table = MemoryMapTable.MemMapBlockTable[id];
            // Slices a block by its BlockPosition and Size, used on both the source image and the
            // saved memory.
            return memory.Skip(table.BlockPosition).Take(table.Size).ToArray();
        }

        [Fact]
        public void WriteAllSendsEveryWritableBlock()
        {
            DataManager data = TestImage.New();
            new CommonDao().SetItemData(CommonDao.DaoItemId.SpekerSts, (byte)4); // common field 2, backup bit 0
            data.BinaryData[UserBack.BlockPosition] = 0x55;                      // replaced by the new-data default
            using (Radio radio = new Radio())
            using (Dialogs dialogs = new Dialogs("Yes"))
            {
                // A full write answers two confirmations in this order and closes with OK.
                Assert.Equal(DialogResult.OK, write(Mode.ALL, dialogs).DialogResult);
                Assert.Equal(new[] { GALVORIOResources.Dialog00_04, GALVORIOResources.Dialog00_06 }, dialogs.Texts);
                byte[] memory = radio.Memory;
                // Every block marked Write must reach the radio byte for byte as it is in the
                // source image.
                foreach (var table in MemoryMapTable.MemMapBlockTable.Where(t => t.Value.Write))
                {
                    Assert.Equal(block(data.BinaryData, table.Key), block(memory, table.Key));
                }
                Assert.Equal(0, memory[UserBack.BlockPosition]);
                Assert.Equal(0xC0, memory[MemoryMapTable.getMemMapBlockAddr(Block.BluetoothInfo)]); // BTFunction NOTSET
                Assert.Equal(0xBF, memory[0x2000]);          // FLASH CommonData backup: speaker bits 10
                Assert.Equal(0xFE, memory[0x2000 + 0x10]);   // FLASH UserBack backup: speaker bit 0
                // Reads bytes 1998 and 1999 as one big-endian 16-bit value and checks it against a
                // fixed number.
                Assert.Equal(42330, memory[1998] << 8 | memory[1999]);
            }
        }

        [Fact]
        public void NrlDataToExRadioIsConverted()
        {
            DataManager data = TestImage.New();
            data.BinaryData[MemoryMapTable.getMemMapBlockAddr(Block.MemCH)] = 0x33;
            // These options make the script report an EX radio and AK/BK, so normal data is
            // converted on the way.
            using (Radio radio = new Radio("--freq-ex EX --akbk"))
            using (Dialogs dialogs = new Dialogs("Yes"))
            {
                write(Mode.ALL, dialogs);
                // The saved image is registered as the shared DataManager so the DAOs read what
                // the radio received.
                DataManagerUtil.SetDataManager(new DataManager(radio.Memory.Take(0x2000).ToArray()));
                ChannelDataDao channel = new ChannelDataDao();
                Assert.Equal((byte)82, channel.GetChannelItemData(82, ChannelDataDao.DaoItemId.TxFreq));
                Assert.Equal(GALVORIOCommonSet.FreqExEnum.EX, new ModelInfoDao().GetItemData(ModelInfoDao.DaoItemId.FreqEx));
                Assert.Equal(0, radio.Memory[MemoryMapTable.getMemMapBlockAddr(Block.MemCH)]); // WriteNml2Ex false: not sent
                // AK/BK radio and AK data: every channel's compander is set before CHSet is sent
                Assert.All(Enumerable.Range(0, 100), i => Assert.Equal((byte)1, channel.GetChannelItemData(i, ChannelDataDao.DaoItemId.Compander)));
            }
        }

        [Fact]
        public void ExDataToNrlRadioIsRefused()
        {
            TestImage.New();
            // The image is marked EX while the script reports a normal radio, so the write is
            // aborted.
            new ModelInfoDao().SetItemData(ModelInfoDao.DaoItemId.FreqEx, GALVORIOCommonSet.FreqExEnum.EX);
            using (Radio radio = new Radio())
            using (Dialogs dialogs = new Dialogs("Yes"))
            {
                Assert.Equal(DialogResult.Abort, write(Mode.ALL, dialogs).DialogResult);
                Assert.Equal(GALVORIOResources.Dialog00_08, dialogs.Texts.Last());
                // The first 0x2000 saved bytes still equal initFileData, so no block was written.
                Assert.Equal(GALVORIOMain.initFileData, radio.Memory.Take(0x2000));
            }
        }

        [Fact]
        public void ImmediateModesSendOnlyTheirBlocks()
        {
            // Each entry gives a mode, the blocks it alone must change, and the progress bar
            // maximum expected for it.
            var modes = new[]
            {
                Tuple.Create(Mode.DigitalID, new[] { Block.DigitalID, Block.TagDigitalID }, 24),
                Tuple.Create(Mode.DigitalIDExp, new[] { Block.DigitalIDExp, Block.TagDigitalExpID }, 12),
                Tuple.Create(Mode.AnalogID, new[] { Block.AnalogID, Block.TagAnalogID }, 34),
                Tuple.Create(Mode.EncryptionID, new[] { Block.EncryptionID }, 2),
                Tuple.Create(Mode.IncomAction, new[] { Block.IncomAction }, 2),
                Tuple.Create(Mode.ShortMessage, new[] { Block.ShortMessageAlloc, Block.ShortMessage }, 18),
                Tuple.Create(Mode.SimplicityMenu, new[] { Block.SimplicityMenu }, 2),
                Tuple.Create(Mode.ExpansionMenu, new[] { Block.ExpansionMenu }, 2),
            };
            DataManager data = TestImage.New();
            // Flipping every byte after the first 0x20 makes each block differ from the radio's
            // memory, so every block sent shows up as a change.
            for (int i = 0x20; i < 0x2000; i++) data.BinaryData[i] ^= 0x5A; // all but ModelInfo
            using (Radio radio = new Radio())
            using (Dialogs dialogs = new Dialogs("Yes"))
            {
                // The radio is taken to start from initFileData, the baseline for the first mode.
                byte[] before = GALVORIOMain.initFileData;
                foreach (var mode in modes)
                {
                    FormProgramToRadio form = write(mode.Item1, dialogs);
                    ProgressBar bar = (ProgressBar)typeof(FormProgramToRadio).GetField("progressBarProgramToRadio", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    Assert.Equal(mode.Item3, bar.Maximum);
                    byte[] after = radio.Memory;
                    // Lists the blocks whose bytes differ between the previous snapshot and now;
                    // moving before forward judges each mode on its own write only.
                    Block[] changed = MemoryMapTable.MemMapBlockTable.Keys.Where(id => !block(before, id).SequenceEqual(block(after, id))).ToArray();
                    Assert.Equal(mode.Item2.OrderBy(id => id), changed.OrderBy(id => id));
                    before = after;
                }
            }
        }
    
        [Fact]
        public void DataInitWritesTheRadiosOwnInitialDataBack()
        {
            TestImage.New();
            // Cloned so the edits below do not alter the shared initFileData.
            byte[] image = (byte[])GALVORIOMain.initFileData.Clone();
            MemoryMapBlockTableData chSet = MemoryMapTable.MemMapBlockTable[Block.CHSet];
            image[chSet.BakBlockPosition] = 0x10;     // initial slot 0: CTCSS
            image[chSet.BakBlockPosition + 3] = 2;    // tone index 2
            image[chSet.BlockPosition + 1] = 7;       // the user's slot 0 TxFreq
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, image);
            // The script starts from this edited image instead of its default memory.
            using (Radio radio = new Radio("--image " + path))
            using (Dialogs dialogs = new Dialogs("Yes"))
            {
                write(Mode.DataInit, dialogs);
                Assert.Equal(new[] { GALVORIOResources.Dialog00_16, GALVORIOResources.Dialog00_17 }, dialogs.Texts);
                DataManagerUtil.SetDataManager(new DataManager(radio.Memory.Take(0x2000).ToArray()));
                ChannelDataDao channel = new ChannelDataDao();
                // TxFreq 0 rather than the 7 placed in the user's slot shows slot 0 was rewritten
                // from the backup area.
                Assert.Equal((byte)0, channel.GetChannelItemData(0, ChannelDataDao.DaoItemId.TxFreq));
                Assert.Equal(770, channel.GetChannelItemData(0, ChannelDataDao.DaoItemId.ToneCode));
            }
        }

        [Fact]
        public void RefusedBlockWriteIsReportedAndWritingClosed()
        {
            TestImage.New();
            // Makes the script refuse the write at the CHSet block's address, given in hex.
            using (Radio radio = new Radio("--refuse 0x" + MemoryMapTable.getMemMapBlockAddr(Block.CHSet).ToString("x")))
            using (Dialogs dialogs = new Dialogs("Yes"))
            {
                Assert.Equal(DialogResult.Abort, write(Mode.ALL, dialogs).DialogResult);
                Assert.Equal(GALVORIOResources.Dialog00_09, dialogs.Texts.Last());
                // The same 16-bit value as after a full write is found even though the write
                // failed part way.
                Assert.Equal(42330, radio.Memory[1998] << 8 | radio.Memory[1999]);
            }
        }

        [Fact]
        public void WriteStopsWithoutPortConfirmationOrAnswer()
        {
            TestImage.New();
            using (Radio radio = new Radio())
            using (Dialogs dialogs = new Dialogs("No"))
            {
                // Answering No at the port confirmation makes Init fail before anything is sent.
                Assert.False(new FormProgramToRadio(Mode.ALL).Init());
                Assert.False(File.Exists(radio.Dir + "/memory.bin"));   // nothing sent, not even the clone end
                radio.Stop();
                dialogs.Texts.Clear();
                // With the stored port removed, Init fails again and shows only Dialog00_07.
                Radio.ClearPort();
                Assert.False(new FormProgramToRadio(Mode.ALL).Init());
                Assert.Equal(new[] { GALVORIOResources.Dialog00_07 }, dialogs.Texts);
            }
            using (Radio radio = new Radio())
            using (Dialogs dialogs = new Dialogs("Yes"))
            {
                // The port exists but the script no longer answers, so the write aborts with
                // Dialog00_09.
                radio.Stop();
                Assert.Equal(DialogResult.Abort, write(Mode.ALL, dialogs).DialogResult);
                Assert.Equal(GALVORIOResources.Dialog00_09, dialogs.Texts.Last());
            }
        }
    }
}
