/*
 * Talks to the radio over a serial port for cloning. Each command goes out as one framed packet,
 * and each reply is read byte by byte and checked. Callers must call Start to open the port, then
 * CloneStartCtrl to enter clone mode and learn the band and AK/BK mode. They then read or write
 * blocks of the SerialRecvReadData image or FLASH, and finish with CloneEndCtrl and Close.
 * Transfers are split into frames of at most 16 bytes, and block frames can report progress to a
 * BackgroundWorker. Setting WaitEvent makes any pending reply wait give up as a timeout.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace LanreVel
{
  /// <summary>
  /// 無線機とのクローン通信
  /// </summary>
  /// <remarks>
  /// 送信フレーム：STX, コマンド, アドレス(上位), アドレス(下位), 長さ, データ, サム（コマンド以降の合計の下位8ビット）
  /// 応答：ACK, 長さ, データ, サム（長さ以降の合計の下位8ビット） または NAK
  /// コマンド：'S'開始 'E'終了 'W'/'R' メモリ書込み/読出し 'w'/'r' FLASH書込み/読出し（1フレーム16バイトまで）
  /// </remarks>
  internal class SerialManager
  {
    #region 定数
    /// <summary>
    /// STX opens every outgoing frame. The first reply byte must equal ACK; NAK or any other byte
    /// is treated alike as a refusal.
    /// </summary>
    private const byte STX = 0x02;
    private const byte ACK = 0x06;
    private const byte NAK = 0x15;
    private const byte CMD_START = (byte)'S';
    private const byte CMD_END = (byte)'E';
    private const byte CMD_WRITE = (byte)'W';
    private const byte CMD_READ = (byte)'R';
    private const byte CMD_FLASH_WRITE = (byte)'w';
    private const byte CMD_FLASH_READ = (byte)'r';
    /// <summary>1フレームのデータ数（プログレスの1単位）</summary>
    private const int ROW_SIZE = 16;
    /// <summary>通信速度</summary>
    private const int BAUD_RATE = 19200;
    /// <summary>1回の受信待ち(ms)</summary>
    private const int READ_TIMEOUT = 100;
    /// <summary>応答待ち(ms)</summary>
    private const int ANSWER_TIMEOUT = 2000;
    #endregion 定数

    #region メンバ変数
    /// <summary>シリアルポート</summary>
    private SerialPort _serialPort = null;
    /// <summary>プログレス値</summary>
    private int _progress = 0;
    /// <summary>クローン処理中</summary>
    private bool _cloneStarted = false;
    #endregion メンバ変数

    #region プロパティ
    /// <summary>プログレスを通知するバックグラウンドワーカー</summary>
    internal BackgroundWorker Backgdworker { get; set; }
    /// <summary>プログレス制御モード（true:ブロック転送の16バイト毎に通知）</summary>
    internal bool ProgressMode { get; set; }
    /// <summary>応答待ちを終わらせるイベント</summary>
    internal ManualResetEvent WaitEvent { get; private set; }
    /// <summary>無線機がAK/BKモードか</summary>
    internal bool AKBKMode { get; private set; }
    /// <summary>無線機の周波数帯</summary>
    internal GALVORIOCommonSet.FreqExEnum FreqEx { get; private set; }
    /// <summary>送受信データ（メモリイメージ、ブロック位置に読み書きする）</summary>
    internal byte[] SerialRecvReadData { get; set; }
    #endregion プロパティ

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    internal SerialManager()
    {
      // Created unset. CloneStartCtrl resets it, and another thread can Set it to cut short a wait
      // in readByte.
      WaitEvent = new ManualResetEvent(false);
    }
    #endregion コンストラクタ

    #region メソッド
    /// <summary>
    /// レジストリのCOMポートを開く
    /// </summary>
    /// <returns>true:オープン成功 false:未設定または開けない</returns>
    internal bool Start()
    {
      // The port name comes from the registry. An empty or missing value means no port is
      // configured, so nothing is opened.
      string portName = Convert.ToString(GALVORIOUtility.GetRegistoryData(GALVORIOUtility.RegistoryDataType.COMPort));
      if (string.IsNullOrEmpty(portName))
      {
        return false;
      }

      try
      {
        // Opens at 19200 baud, 8 data bits, no parity and one stop bit. The 100 ms read timeout
        // applies to each ReadByte call; readByte keeps retrying until ANSWER_TIMEOUT has passed
        // in total.
        _serialPort = new SerialPort(portName, BAUD_RATE, Parity.None, 8, StopBits.One);
        _serialPort.ReadTimeout = READ_TIMEOUT;
        _serialPort.Open();
      }
      catch (Exception)
      {
        // Any failure to create or open the port leaves _serialPort null, so Close then has
        // nothing to close.
        _serialPort = null;
        return false;
      }
      return true;
    }

    /// <summary>
    /// COMポートを閉じる
    /// </summary>
    internal void Close()
    {
      if (_serialPort != null)
      {
        _serialPort.Close();
        _serialPort = null;
      }
    }

    /// <summary>
    /// クローン開始（無線機の周波数帯とAK/BKモードを取得）
    /// </summary>
    /// <param name="e">失敗時はResultにエラーメッセージを設定する</param>
    internal SerialUtillty.SerialStatus CloneStartCtrl(DoWorkEventArgs e)
    {
      // Clears any earlier abort so that waits in this session are not cut short at once. The
      // progress count also restarts at 0.
      WaitEvent.Reset();
      _progress = 0;
      byte[] answer;
      SerialUtillty.SerialStatus ret = transfer(CMD_START, 0, null, 0, out answer);
      // The start reply must carry exactly two bytes, band then AK/BK mode. Any other length is
      // reported as a NAK.
      if (ret == SerialUtillty.SerialStatus.Success && answer.Length != 2)
      {
        ret = SerialUtillty.SerialStatus.NakError;
      }
      if (ret != SerialUtillty.SerialStatus.Success)
      {
        e.Result = GALVORIOResources.Dialog00_09;
        return ret;
      }

      // A band byte of 0 gives EX and 1 gives NRL. Any nonzero second byte sets AKBKMode.
      FreqEx = (GALVORIOCommonSet.FreqExEnum)answer[0];
      AKBKMode = answer[1] != 0;
      // Only a successful start sets this flag, and CloneEndCtrl checks it, so ending a session
      // that never started sends nothing.
      _cloneStarted = true;
      return ret;
    }

    /// <summary>
    /// クローン終了（開始していなければ何もしない）
    /// </summary>
    /// <param name="normalEnd">true:正常終了（応答を待つ） false:中断後の終了（応答を待たず、失敗は無視）</param>
    internal SerialUtillty.SerialStatus CloneEndCtrl(bool normalEnd)
    {
      if (!_cloneStarted)
      {
        return SerialUtillty.SerialStatus.Success;
      }
      // The flag is cleared before sending, so a second call does nothing even if this one fails.
      _cloneStarted = false;

      if (normalEnd)
      {
        byte[] answer;
        return transfer(CMD_END, 0, null, 0, out answer);
      }

      // If WaitEvent is still set after an abort, a normal transfer would time out at once. So the
      // end frame is written without waiting for a reply, and any exception is swallowed.
      try
      {
        byte[] frame = makeFrame(CMD_END, 0, null, 0);
        _serialPort.Write(frame, 0, frame.Length);
      }
      catch (Exception)
      {
        // 中断後のため応答・失敗は確認しない
      }
      return SerialUtillty.SerialStatus.Success;
    }

    /// <summary>
    /// メモリにワードを書き込む
    /// </summary>
    internal SerialUtillty.SerialStatus CloneWriteE2PWord(ushort address, ushort data)
    {
      byte[] answer;
      // The word is sent high byte first, so 0x1234 goes out as 0x12, 0x34.
      return transfer(CMD_WRITE, address, new byte[] { (byte)(data >> 8), (byte)data }, 0, out answer);
    }

    /// <summary>
    /// ブロックを無線機から読み出し、SerialRecvReadDataのブロック位置に格納する
    /// </summary>
    /// <param name="blockID">ブロックID</param>
    /// <param name="bak">true:無線機のバックアップ（初期値）から読み出す</param>
    internal SerialUtillty.SerialStatus ReadBlockData(MemoryMapTable.MemMapBlockID blockID, bool bak)
    {
      MemoryMapBlockTableData table = MemoryMapTable.MemMapBlockTable[blockID];
      // With bak, the frames are read from the backup address, but the bytes still land at the
      // block's normal position in SerialRecvReadData, replacing the working copy.
      ushort radioAddress = bak ? table.BakBlockPosition : table.BlockPosition;
      for (int offset = 0; offset < table.Size; offset += ROW_SIZE)
      {
        // Each frame asks for at most 16 bytes. A 0x50-byte block takes five frames, and a size
        // that is not a multiple of 16 ends with a shorter frame.
        int length = Math.Min(ROW_SIZE, table.Size - offset);
        byte[] answer;
        SerialUtillty.SerialStatus ret = transfer(CMD_READ, (ushort)(radioAddress + offset), null, length, out answer);
        if (ret != SerialUtillty.SerialStatus.Success)
        {
          return ret;
        }
        Array.Copy(answer, 0, SerialRecvReadData, table.BlockPosition + offset, length);
        // One progress step is counted for each frame that succeeds.
        reportProgress();
      }
      return SerialUtillty.SerialStatus.Success;
    }

    /// <summary>
    /// SerialRecvReadDataのブロックを無線機に書き込む
    /// </summary>
    /// <param name="blockID">ブロックID</param>
    /// <param name="bak">true:無線機のバックアップにも書き込む（初期値の書き戻し）</param>
    internal SerialUtillty.SerialStatus WriteBlockData(MemoryMapTable.MemMapBlockID blockID, bool bak)
    {
      MemoryMapBlockTableData table = MemoryMapTable.MemMapBlockTable[blockID];
      for (int offset = 0; offset < table.Size; offset += ROW_SIZE)
      {
        byte[] data = new byte[Math.Min(ROW_SIZE, table.Size - offset)];
        Array.Copy(SerialRecvReadData, table.BlockPosition + offset, data, 0, data.Length);
        byte[] answer;
        SerialUtillty.SerialStatus ret = transfer(CMD_WRITE, (ushort)(table.BlockPosition + offset), data, 0, out answer);
        // With bak, the same bytes go next to the backup address at the same offset. For
        // CommonData at offset 0x10, that writes 0x0040 and then 0x1810. The backup write runs
        // only if the first write succeeded.
        if (ret == SerialUtillty.SerialStatus.Success && bak)
        {
          ret = transfer(CMD_WRITE, (ushort)(table.BakBlockPosition + offset), data, 0, out answer);
        }
        if (ret != SerialUtillty.SerialStatus.Success)
        {
          return ret;
        }
        // Progress counts one step per frame even when the backup is also written.
        reportProgress();
      }
      return SerialUtillty.SerialStatus.Success;
    }

    /// <summary>
    /// FLASHを読み出す（data.Lengthバイト）
    /// </summary>
    internal SerialUtillty.SerialStatus CloneReadFLASH(ushort address, ref byte[] data)
    {
      // FLASH transfers report no progress. A failed frame returns at once, leaving data only
      // partly filled.
      for (int offset = 0; offset < data.Length; offset += ROW_SIZE)
      {
        int length = Math.Min(ROW_SIZE, data.Length - offset);
        byte[] answer;
        SerialUtillty.SerialStatus ret = transfer(CMD_FLASH_READ, (ushort)(address + offset), null, length, out answer);
        if (ret != SerialUtillty.SerialStatus.Success)
        {
          return ret;
        }
        Array.Copy(answer, 0, data, offset, length);
      }
      return SerialUtillty.SerialStatus.Success;
    }

    /// <summary>
    /// FLASHに書き込む（data.Lengthバイト）
    /// </summary>
    internal SerialUtillty.SerialStatus CloneWriteFLASH(ushort address, ref byte[] data)
    {
      for (int offset = 0; offset < data.Length; offset += ROW_SIZE)
      {
        byte[] row = new byte[Math.Min(ROW_SIZE, data.Length - offset)];
        Array.Copy(data, offset, row, 0, row.Length);
        byte[] answer;
        // Success here means only that the radio answered with ACK and a correct sum; the written
        // bytes are not read back.
        SerialUtillty.SerialStatus ret = transfer(CMD_FLASH_WRITE, (ushort)(address + offset), row, 0, out answer);
        if (ret != SerialUtillty.SerialStatus.Success)
        {
          return ret;
        }
      }
      return SerialUtillty.SerialStatus.Success;
    }

    /// <summary>
    /// プログレスを1進める
    /// </summary>
    private void reportProgress()
    {
      _progress++;
      // _progress always counts, but it is reported only while ProgressMode is on and a worker is
      // attached. The value sent is the running total of frames.
      if (ProgressMode && Backgdworker != null)
      {
        Backgdworker.ReportProgress(_progress);
      }
    }

    /// <summary>
    /// 送信フレームを作る
    /// </summary>
    private static byte[] makeFrame(byte command, ushort address, byte[] data, int readLength)
    {
      int dataLength = (data == null) ? 0 : data.Length;
      // Six fixed bytes (STX, command, two address bytes, length, sum) plus any data. A read frame
      // carries no data, and its length byte holds the number of bytes wanted.
      byte[] frame = new byte[6 + dataLength];
      frame[0] = STX;
      frame[1] = command;
      frame[2] = (byte)(address >> 8);
      frame[3] = (byte)address;
      // The cast keeps the low 8 bits of the length; frames built by this class carry at most 16.
      frame[4] = (byte)((data == null) ? readLength : dataLength);
      if (data != null)
      {
        Array.Copy(data, 0, frame, 5, dataLength);
      }
      int sum = 0;
      // The sum skips STX at index 0 and the sum slot itself. For example, a 16-byte read at
      // 0x0030 sums 0x52+0x00+0x30+0x10 = 0x92.
      for (int i = 1; i < frame.Length - 1; i++)
      {
        sum += frame[i];
      }
      // Only the low 8 bits of the running total are stored.
      frame[frame.Length - 1] = (byte)sum;
      return frame;
    }

    /// <summary>
    /// 1フレーム送信し、応答を受信する
    /// </summary>
    /// <param name="answer">応答データ</param>
    private SerialUtillty.SerialStatus transfer(byte command, ushort address, byte[] data, int readLength, out byte[] answer)
    {
      answer = null;
      try
      {
        byte[] frame = makeFrame(command, address, data, readLength);
        // Dropping stale input first stops a late reply to an earlier frame from being taken as
        // this frame's answer.
        _serialPort.DiscardInBuffer();
        _serialPort.Write(frame, 0, frame.Length);

        // One stopwatch covers the whole reply, so the 2000 ms limit spans every byte of it rather
        // than restarting for each byte.
        Stopwatch watch = Stopwatch.StartNew();
        if (readByte(watch) != ACK)
        {
          return SerialUtillty.SerialStatus.NakError;
        }
        // The radio sends the reply length, and answer is sized from it. The reply sum starts with
        // the length byte itself.
        int length = readByte(watch);
        int sum = length;
        answer = new byte[length];
        for (int i = 0; i < length; i++)
        {
          answer[i] = readByte(watch);
          sum += answer[i];
        }
        // Compared modulo 256, in the same way that makeFrame truncates its own sum.
        if (readByte(watch) != (byte)sum)
        {
          return SerialUtillty.SerialStatus.SumError;
        }
        return SerialUtillty.SerialStatus.Success;
      }
      catch (TimeoutException)
      {
        // A timeout means either the 2000 ms limit ran out or WaitEvent was set. An IOException
        // covers port faults and a -1 returned by ReadByte.
        return SerialUtillty.SerialStatus.TimeOut;
      }
      catch (IOException)
      {
        return SerialUtillty.SerialStatus.PortError;
      }
    }

    /// <summary>
    /// 1バイト受信する（応答待ち時間を過ぎるか、WaitEventが設定されるとTimeoutException）
    /// </summary>
    private byte readByte(Stopwatch watch)
    {
      // WaitEvent is polled without blocking before every read attempt, so an abort takes effect
      // within one 100 ms read timeout.
      while (!WaitEvent.WaitOne(0))
      {
        try
        {
          int data = _serialPort.ReadByte();
          if (data < 0)
          {
            throw new IOException();
          }
          return (byte)data;
        }
        catch (TimeoutException)
        {
          // Each 100 ms port timeout is retried until the stopwatch passes 2000 ms; then the same
          // exception is rethrown to transfer.
          if (watch.ElapsedMilliseconds > ANSWER_TIMEOUT)
          {
            throw;
          }
        }
      }
      // Reached only when WaitEvent is set, so callers see an abort exactly as they see a timeout.
      throw new TimeoutException();
    }
    #endregion メソッド
  }
}
