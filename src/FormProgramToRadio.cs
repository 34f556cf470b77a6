/*
 * Runs a modal write of program data from this application to a radio over a serial link, with a
 * progress bar and a cancel button. A caller creates the form with a write mode and an optional
 * callback, calls Init to open the serial link and get the user's confirmation, then shows the
 * form. Load calls programToRadio, which records the data's frequency band, raises the writing
 * flag, wires the worker and calls initWriteToRadio. initWriteToRadio picks the block IDs and the
 * progress maximum, then starts the worker. DoWork runs serialCommunicate on the worker thread,
 * and RunWorkerCompleted closes the link, sets DialogResult, reports the outcome and clears the
 * flag.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management;


using Microsoft.VisualBasic.CompilerServices;

//********************************************************************************
/// <summary>
/// TELRIDEX
/// </summary>
/// <remarks></remarks>
/// <history>
/// V3.0.0.20(V2.0.0.20)  2016/11/29    新規作成
/// </history>
//********************************************************************************
namespace LanreVel
{
    //アプリケーションプログラムＰＣに追加
    public class FormProgramToRadio : System.Windows.Forms.Form
    {

        //ローカルクラス変数定義
		private SerialManager _serialManager;
        /// <summary>
        /// Chooses the block set in initWriteToRadio, the write path in serialCommunicate, and the
        /// caption and messages. The parameterless constructor leaves it at ALL.
        /// </summary>
        private SerialUtillty.WriteMode _writeMode = SerialUtillty.WriteMode.ALL;             //書き込みモード
        /// <summary>
        /// Memory-map block IDs to send. It stays null for DebugALL on a first run; both write
        /// paths then return Success without writing a block.
        /// </summary>
        private MemoryMapTable.MemMapBlockID[] _blockID =null;      //ブロックＩＤ
        /// <summary>
        /// Runs at the end of RunWorkerCompleted for every outcome: cancelled, failed or completed.
        /// </summary>
        private AfterMethod _afterMethod = null;                    //処理後関数
        /// <summary>
        /// Set only inside serialCommunicateForDataInit, and set back to null on every exit from
        /// that method once its reads have begun.
        /// </summary>
        private DataManager _dataManager;
		/// <summary>
		/// Band taken from the model info in programToRadio. serialCommunicate and
		/// serialCommunicateForItem compare it with the band the serial manager reports after clone
		/// start.
		/// </summary>
		private GALVORIOCommonSet.FreqExEnum _dataFreqEx = GALVORIOCommonSet.FreqExEnum.NRL;			//モデル情報データ：周波数帯

        //コントロール定義
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Its DoWork, ProgressChanged and RunWorkerCompleted handlers are wired in
        /// InitializeComponent. DoWork runs on a pool thread while the other two run on the UI
        /// thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerProgramToRadio;
        private System.Windows.Forms.ProgressBar progressBarProgramToRadio;
        private System.Windows.Forms.Label labelProgramToRadio;
        private System.Windows.Forms.Button buttonProgramToRadioCancel;

        //デリゲート処理定義
        public delegate void AfterMethod();                       //処理後に行う関数定義

        /// <summary>
        /// Sets no window caption. Only the mode constructors set the Text used as the title of
        /// every message box.
        /// </summary>
        public FormProgramToRadio()
        {
            InitializeComponent();
            labelProgramToRadio.Text = GALVORIOResources.Dialog00_05;
        }

        /*'-----------------------------------------------------------------------------
         '機　能：コンストラクタ
                  無線機に書き込みモードの指定による書き込み処理
         '引　数：mode - 書き込みモード
         '戻り値：なし
        '-----------------------------------------------------------------------------*/
        internal FormProgramToRadio(SerialUtillty.WriteMode mode) : this()
        {
            // Stored before the caption is chosen, because the caption test below reads the field.
            this._writeMode = mode;
            // Only DataInit gets the data-init caption. Every other mode, DebugALL included, gets
            // the program-to-radio caption.
            if (_writeMode != SerialUtillty.WriteMode.DataInit)
            {
                this.Text = GALVORIOResources.CaptionProgramToRadio;
            }
            else
            {
                this.Text = GALVORIOResources.CaptionDataInit;
            }
        }

        /*'-----------------------------------------------------------------------------
         '機　能：コンストラクタ
                  無線機に書き込みモードの指定による書き込み処理
         '引　数：mode - 書き込みモード
                   afterMethod - 処理後に実行する関数
         '戻り値：なし
        '-----------------------------------------------------------------------------*/
        internal FormProgramToRadio(SerialUtillty.WriteMode mode , AfterMethod afterMethod) : this(mode)
        {
            // Chained through this(mode), so the caption and mode are already set when the
            // callback is stored.
            this._afterMethod = afterMethod;
        }

        /*'-----------------------------------------------------------------------------
         '機　能：メインフォームロード
                  処理開始（) 
         '引　数：sender -  イベント発生させたオブジェクト
         '     　 e - イベントクラスのインスタンスを格納したオブジェクト
         '戻り値：なし
        '-----------------------------------------------------------------------------*/
        private void FormProgramToRadio_Load(System.Object sender, System.EventArgs e)
        {
            // Writing starts as soon as the form loads. Init must already have succeeded, because
            // programToRadio uses _serialManager without a null check.
            programToRadio();                           // 書き込み
        }

          /**
          * <summary>
          * シリアル通信初期化
          * </summary>
          * <param name="bStartEnabled">true : シリアル通信開始許可
          *                             false : シリアル通信開始禁止</param>
          * <param name="bCompMessage">true : シリアル通信がオープンするまで
         *                                       シリアル通信開始許可を監視する
         *                            false :  無線機と一致判定</param>
         * <returns></returns>
         * <remarks></remarks>
         */
        internal bool Init(bool bStartEnabled = true, bool bCompMessage = true)
        {
            //シリアル通信初期化
            _serialManager = new SerialManager();
            // On failure a warning is shown and false returned without asking the user.
            // _serialManager stays assigned, and FormClosing closes it if the form is later
            // closed.
            bool ret = _serialManager.Start(); 
            //シリアル通信失敗
            if(! ret)
            {
                MessageBox.Show(this , GALVORIOResources.Dialog00_07 , this.Text , MessageBoxButtons.OK , MessageBoxIcon.Warning);
                return ret;
            }

            //書き込み
            string msg = string.Empty;
			// Only the confirmation wording depends on the mode. The Yes/No check that follows is
			// the same for every mode.
			if (_writeMode != SerialUtillty.WriteMode.DataInit)
			{
	            msg = GALVORIOResources.Dialog00_04;
			}
			else
			{
	            msg = GALVORIOResources.Dialog00_16;
			}
            // Answering No closes the port and clears the reference, so FormClosing and
            // RunWorkerCompleted skip their own Close calls.
            if(MessageBox.Show(this , msg , this.Text , MessageBoxButtons.YesNo , MessageBoxIcon.Question) == DialogResult.No)
            {
                _serialManager.Close();
                _serialManager = null;
                return false;
            }

            // True means the link is open and the user agreed. The caller is then expected to show
            // the form, which starts the write on Load.
            return true;
        }

        /// <summary>
        /// 書き込み
        /// </summary>
        public void programToRadio()
        {
            // すでにバックグラウンド処理を行っていたら処理しない。
            if (backgroundWorkerProgramToRadio.IsBusy)
            {
                // Guards against re-entry. RunWorkerAsync throws InvalidOperationException on a
                // busy worker, and this return prevents that second start.
                return;
            }

            //モデル情報から周波数帯を取得
			ModelInfoDao modelInfoDao = new ModelInfoDao();
            // The value read here is what serialCommunicate later compares with the radio's FreqEx
            // to reject a write or convert channels.
            _dataFreqEx = (GALVORIOCommonSet.FreqExEnum)modelInfoDao.GetItemData(ModelInfoDao.DaoItemId.FreqEx);
            modelInfoDao = null;

            //ラジオ機にデータ書き込み中フラグを立てる
            DataManagerUtil.GetDataManager().WrittingRadio = true;

            // The writing flag set just above is cleared only at the very end of
            // RunWorkerCompleted.
            buttonProgramToRadioCancel.Enabled = true;                              //書き込み中止ボタン有効化
            progressBarProgramToRadio.Minimum = 0;                                  //プログレスバーの最小値0

            // The serial manager gets this worker and starts with ProgressMode false.
            // initWriteToRadio sets ProgressMode to true before the worker runs.
            _serialManager.Backgdworker = backgroundWorkerProgramToRadio ;               //バックグラウンドワーカー
            _serialManager.ProgressMode = false;                                         //プログレス制御モード

            backgroundWorkerProgramToRadio.WorkerReportsProgress = true;            //プログレス機能有効化
            // Cancellation goes through the cancel button, which signals the serial manager's
            // WaitEvent, and not through the worker's own cancellation.
            backgroundWorkerProgramToRadio.WorkerSupportsCancellation = false;      //バックグラウンド処理中止機能を無効化

            //書き込み開始
            initWriteToRadio();
        }

        /*'-----------------------------------------------------------------------------
         '機　能：書き込み初期化
                 書き込みモード、バックグランドワーカー引数設定処理
         '引　数：なし
         '戻り値：なし
        '-----------------------------------------------------------------------------*/
        public void initWriteToRadio()
        {
            // Stays 0 unless the mode is DebugALL or a block list is built below. It becomes both
            // the progress bar maximum and the worker argument.
            ushort maxValue = 0;                           //最大値

            _serialManager.ProgressMode = true;
			// Each forced-setting mode names a fixed one- or two-block list, while ALL and
			// DataInit build their lists from the memory map table.
			switch (_writeMode)
			{
				//全項目書込み
				case SerialUtillty.WriteMode.ALL:
					//ブロックＩＤ配列生成
					setWriteALLBlockID();                  //全項目のブロックＩＤ配列生成
					break;
				case SerialUtillty.WriteMode.DigitalID:	
                    //強制設定用、以下項目を即時反映する
					_blockID = new MemoryMapTable.MemMapBlockID[2];
					_blockID[0] = MemoryMapTable.MemMapBlockID.DigitalID;
					_blockID[1] = MemoryMapTable.MemMapBlockID.TagDigitalID;
					break;
				case SerialUtillty.WriteMode.DigitalIDExp:	
                    //強制設定用、以下項目を即時反映する
					_blockID = new MemoryMapTable.MemMapBlockID[2];
					_blockID[0] = MemoryMapTable.MemMapBlockID.DigitalIDExp;
					_blockID[1] = MemoryMapTable.MemMapBlockID.TagDigitalExpID;
					break;
				case SerialUtillty.WriteMode.AnalogID:			//強制設定用、以下項目を即時反映する
                    _blockID = new MemoryMapTable.MemMapBlockID[2];
					_blockID[0] = MemoryMapTable.MemMapBlockID.AnalogID;
					_blockID[1] = MemoryMapTable.MemMapBlockID.TagAnalogID;
					break;
				case SerialUtillty.WriteMode.EncryptionID:	
                    //強制設定用、以下項目を即時反映する
                    _blockID = new MemoryMapTable.MemMapBlockID[1];
					_blockID[0] = MemoryMapTable.MemMapBlockID.EncryptionID;
					break;
                case SerialUtillty.WriteMode.IncomAction:       //強制設定用、以下項目を即時反映する
                    _blockID = new MemoryMapTable.MemMapBlockID[1];
                    _blockID[0] = MemoryMapTable.MemMapBlockID.IncomAction;
                    break;
				case SerialUtillty.WriteMode.ShortMessage:		//強制設定用、以下項目を即時反映する 
                    _blockID = new MemoryMapTable.MemMapBlockID[2];
					_blockID[0] = MemoryMapTable.MemMapBlockID.ShortMessageAlloc;
					_blockID[1] = MemoryMapTable.MemMapBlockID.ShortMessage;
					break;
				case SerialUtillty.WriteMode.SimplicityMenu:    //強制設定用、以下項目を即時反映する 	
                    _blockID = new MemoryMapTable.MemMapBlockID[1];
					_blockID[0] = MemoryMapTable.MemMapBlockID.SimplicityMenu;
					break;
				case SerialUtillty.WriteMode.ExpansionMenu:	    //強制設定用、以下項目を即時反映する 
                    _blockID = new MemoryMapTable.MemMapBlockID[1];
					_blockID[0] = MemoryMapTable.MemMapBlockID.ExpansionMenu;
					break;
				case SerialUtillty.WriteMode.DebugALL:			//デバッグ専用(デバッガー強制転送)

					// This case leaves _blockID unchanged, so the item write path only writes if
					// an earlier run on this form left a list behind.
					maxValue = 65535;							//最大値設定
					break;
				case SerialUtillty.WriteMode.DataInit:
					setWriteDataInitBlockID();                  //全項目のブロックＩＤ配列生成
					break;
				default:
					// Modes not listed return before RunWorkerAsync, so neither DoWork nor
					// RunWorkerCompleted runs.
					return;
			}


            //無線機のサイズを合計し、プログレスバーの最大値設定
            if (_blockID != null )
            {
                // Replaces any fixed maximum with the chunk count of the chosen blocks.
                maxValue = getWriteItemNum();
            }

            progressBarProgramToRadio.Maximum = maxValue;
            // The maximum also travels as the worker argument. DoWork reports this same Maximum
            // when it finishes so the bar fills.
            backgroundWorkerProgramToRadio.RunWorkerAsync(maxValue);
        }

		/*'-----------------------------------------------------------------------------
         '機　能：無線機に転送するブロックＩＤ生成
         '引　数：なし
         '戻り値：なし
        '-----------------------------------------------------------------------------*/
        private void setWriteALLBlockID()
        {
            //イニシャライズ時のBT-Function設定のためのインスタンス生成（保存場所はメモリーマップ通りとする）
            BluetoothInfoDao btInfoDao = new BluetoothInfoDao();
			// Sets the BT-Function item to NOTSET before the full-write block list is built.
			btInfoDao.SetItemData(BluetoothInfoDao.DaoItemId.BTFunction, GALVORIOCommonSet.CD0048Enum.NOTSET);

			ushort blockCount = 0;
            // tempID is sized for every table entry and then trimmed to the blockCount entries that
            // were kept.
            MemoryMapTable.MemMapBlockID[] tempID =new MemoryMapTable.MemMapBlockID [MemoryMapTable.MemMapBlockTable.Count];
			// A block is kept only if it has a nonzero size and its Write flag set. Kept blocks
			// are stored in the order the table enumerates them.
			foreach (KeyValuePair<MemoryMapTable.MemMapBlockID, MemoryMapBlockTableData> de in MemoryMapTable.MemMapBlockTable)
            {
                MemoryMapBlockTableData table = de.Value;
                if (table.Size != 0 && table.Write)
                {
                    tempID[blockCount++] = de.Key;
                }
            }

			// Copies just the first blockCount kept entries. With no blocks kept the result is an
			// empty array rather than null, so getWriteItemNum returns 0.
			_blockID = new MemoryMapTable.MemMapBlockID[blockCount];
			System.Array.Copy(tempID, 0 ,_blockID , 0 , blockCount);
        }

		/*'-----------------------------------------------------------------------------
		 '機　能：無線機に転送するブロックＩＤ生成
                　初期値書き込み（ＭＭＤＳあり）
		 '引　数：なし
		 '戻り値：なし
		'-----------------------------------------------------------------------------*/
		private void setWriteDataInitBlockID()
		{
			ushort blockCount = 0;
			MemoryMapTable.MemMapBlockID[] tempID = new MemoryMapTable.MemMapBlockID[MemoryMapTable.MemMapBlockTable.Count];
			foreach (KeyValuePair<MemoryMapTable.MemMapBlockID, MemoryMapBlockTableData> de in MemoryMapTable.MemMapBlockTable)
			{
				MemoryMapBlockTableData Table = de.Value;
				// Adds one condition to the full-write rule: the block must also have a backup
				// position (BakBlockPosition not NO_BACKUP).
				if (Table.Size != 0 && Table.BakBlockPosition != MemoryMapTable.NO_BACKUP && Table.Write)
				{
					tempID[blockCount++] = de.Key;
				}
			}

            // Same trimming as setWriteALLBlockID: an empty array, not null, when nothing matches.
            _blockID = new MemoryMapTable.MemMapBlockID[blockCount];
            System.Array.Copy(tempID, 0, _blockID, 0, blockCount);
        }

              
        /*'-----------------------------------------------------------------------------
           '機　能：無線機の総数を取得
           '引　数：なし
           '戻り値：総数
         '-----------------------------------------------------------------------------*/
        private ushort getWriteItemNum()
        {
            // Totals each block's size in 16-byte chunks, rounded up, and counts the chunks twice
            // when the block has a backup position. Example: Size 40 gives 2 chunks with remainder
            // 8, so 3, and a backup position makes it 6. The ushort additions wrap past 65535.
            ushort maxValue = 0;
            ushort size;

			for (int iCnt = 0; iCnt < _blockID.Length; iCnt++)
			{
				MemoryMapBlockTableData w_blockTable = MemoryMapTable.MemMapBlockTable[_blockID[iCnt]];
				size = (ushort)(w_blockTable.Size / 16 ) ;
				// Rounds the chunk count up for a partial final chunk. Size 16 gives 1 chunk and
				// Size 17 gives 2.
				if(w_blockTable.Size % 16 != 0)
				{
					size = (ushort)(size+1 );
				}
				maxValue = (ushort)(maxValue + size);
				// Blocks with a backup position count their chunks a second time, once for the
				// block and once for its backup copy.
				if(w_blockTable.BakBlockPosition != MemoryMapTable.NO_BACKUP)
				{
					maxValue = (ushort)(maxValue + size );
				}
			}

            return maxValue;
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonProgramToRadioCancel_Click(System.Object sender, System.EventArgs e)
        {
            // Signals the serial manager's WaitEvent before the form closes.
            _serialManager.WaitEvent.Set();
			// Close then raises FormClosing, which closes the port and nulls _serialManager. An
			// exception the worker hits after that makes the DoWork catch report cancellation.
			this.DialogResult = DialogResult.Cancel ;
            this.Close();
        }

        /// <summary>
        /// クローズ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormProgramToRadio_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            //バックグラウンド処理を行っていたら解放する
            if (backgroundWorkerProgramToRadio.IsBusy)
            {
                backgroundWorkerProgramToRadio.CancelAsync();
            }

            //シリアル通信が行われていたら開放する。
            if(_serialManager != null)
            {
                // Nulling the reference is what the DoWork catch tests to tell a user-closed link
                // from a failure.
                _serialManager.Close();
                _serialManager = null; 
            }
        }

        /// <summary>
        /// バックグラウンド処理(Data → Radio)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorkerProgramToRadio_DoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
			// A null Result means success. Failures store a message string here, and
			// RunWorkerCompleted shows it.
			e.Result = null;                            //処理エラー情報初期化
			BackgroundWorker w_bgWorker = (BackgroundWorker)sender;
			try
			{
				serialCommunicate(sender, e);
				//クローン処理終了			
                _serialManager.CloneEndCtrl(true);
				// Reports Maximum so the bar fills. ProgressChanged accepts it only when it is
				// above the current value.
				w_bgWorker.ReportProgress(progressBarProgramToRadio.Maximum);
			}
			catch
			{
                // Any exception is mapped to cancellation if the port was already closed by the
                // form, and otherwise to the generic write-failure message Dialog00_09.
                if (_serialManager == null)
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Result = GALVORIOResources.Dialog00_09;
                }

			}


        }

        /// <summary>
        /// シリアル通信処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void serialCommunicate(object sender, DoWorkEventArgs e)
        {
			BackgroundWorker w_bgWorker = (BackgroundWorker)sender;

			// --------------------------------------------------------------------- 
			//'書き込み動作指定
			// --------------------------------------------------------------------- 
			//クローン処理開始
			if (this._serialManager.CloneStartCtrl(e) != SerialUtillty.SerialStatus.Success)
			{
				// Every check and write below runs only after clone start succeeds, because the
				// radio's FreqEx is read from the serial manager afterwards.
				return;
			}

			//無線機が特定小電力無線で、取込みが通常非対応（000）の場合はエラー表示する（ＹＣＥが異モデルになる為）
			//※ただし無線機のＭＭＤＳ値が、ＹＣＥ起動時の値と異なっていればエラーにしない
			if (this._dataFreqEx == GALVORIOCommonSet.FreqExEnum.EX && this._serialManager.FreqEx == GALVORIOCommonSet.FreqExEnum.NRL)
			{
				// EX data cannot go to an NRL radio. The write stops before any block is sent.
				e.Result = GALVORIOResources.Dialog00_08;
				return;
			}

            //モデル名が一致しているかチェックを行う
            ModelInfoDao modelInfoDao = new ModelInfoDao();
            // A model-name mismatch uses the same message as the band mismatch and also stops
            // before any write.
            if (GALVORIOUtility.ChkModelName(Convert.ToString(modelInfoDao.GetItemData(ModelInfoDao.DaoItemId.ModelName))) == false)
            {
                e.Result = GALVORIOResources.Dialog00_08;
                return ;
            }

            //EX->通常に切替える時の対応
			if (this._dataFreqEx == GALVORIOCommonSet.FreqExEnum.NRL && this._serialManager.FreqEx == GALVORIOCommonSet.FreqExEnum.EX)
			{
				//既存EXチャンネル情報を通常LCH情報に変換
				GALVORIOChannel SYCEChannel = new GALVORIOChannel();
				// In the opposite case, NRL data to an EX radio, the EX channel list is converted
				// first, and serialCommunicateForItem then skips blocks whose WriteNml2Ex is
				// false.
				SYCEChannel.CnvExChannelList();
			}

            //書込み許可
            if (this._serialManager.CloneWriteE2PWord(1998, 65535) != SerialUtillty.SerialStatus.Success)
            {
                e.Result = GALVORIOResources.Dialog00_09;
                return;
            }

			//無線機側へ書き込む
			SerialUtillty.SerialStatus writeRet;
			// DataInit uses the read-then-rewrite path. Every other mode writes from the
			// application's current data.
			if(this._writeMode != SerialUtillty.WriteMode.DataInit)
			{
                writeRet = serialCommunicateForItem(w_bgWorker, e);
			}
			else
			{
				writeRet = serialCommunicateForDataInit(w_bgWorker, e);
			}
            // This runs after either write path, whatever that path returned. A failure of the
            // write path or of this step sets the error message.
            if (this._serialManager.CloneWriteE2PWord(1998 , 42330) != SerialUtillty.SerialStatus.Success || writeRet != SerialUtillty.SerialStatus.Success)
            {
                e.Result = GALVORIOResources.Dialog00_09;
            }
        }

		/// <summary>
		/// シリアル通信処理（項目指定書込み）
		/// </summary>
		/// <param name="bgWorker"></param>
		/// <param name="e"></param>
		private SerialUtillty.SerialStatus serialCommunicateForItem(BackgroundWorker bgWorker, DoWorkEventArgs e)
		{
			// The status of the last write attempted. It stays Success if every listed block is
			// skipped.
			SerialUtillty.SerialStatus ret = SerialUtillty.SerialStatus.Success;

			if (this._blockID == null)
			{
				// Null appears in DebugALL mode, and the method then reports success without
				// writing.
				return SerialUtillty.SerialStatus.Success;
			}

			//データ配列初期化
			DataManager dataManager = DataManagerUtil.GetDataManager();
			// Points the serial manager's buffer at the application's DataManager data. The
			// UserBack and CHSet steps below change that buffer before their blocks are written.
			_serialManager.SerialRecvReadData = dataManager.BinaryData;

			//ブロックID単位に書込み処理
			for (int iItemCnt = 0; iItemCnt < this._blockID.Length; iItemCnt++)
			{
				//指定ブロックＩＤが存在すれば書き込み処理を行う
				if (MemoryMapTable.MemMapBlockTable.ContainsKey(this._blockID[iItemCnt]))
				{
					MemoryMapBlockTableData w_blockTable = MemoryMapTable.MemMapBlockTable[this._blockID[iItemCnt]];
					// This skips a block only in the NRL-data / EX-radio case of
					// serialCommunicate, and only when the block has WriteNml2Ex false.
					if (!(_dataFreqEx == GALVORIOCommonSet.FreqExEnum.NRL && this._serialManager.FreqEx == GALVORIOCommonSet.FreqExEnum.EX && w_blockTable.WriteNml2Ex == false))
					{
						//========================================================================
						//ブロックID:UserBackは書き込み個所が大きいため、ＣＰＵプロパティにFuller51STを指定して
						// バックアップを指定できないＯｐｔｉｏｎＲＯＭに書き込めるＦＬＡＳＨを有効にする場合、
						//書込みが失敗した場合は、ＯｐｔｉｏｎＲＯＭ領域をバックアップしてクローン機で読み出し
						//書込み失敗時は、バックアップしたＯｐｔｉｏｎＲＯＭ領域を書き戻すしてリトライ
						if (this._blockID[iItemCnt] == MemoryMapTable.MemMapBlockID.UserBack)
						{
							// The FLASH backup steps run before UserBack is written. Any failure
							// there aborts the remaining blocks and returns that status.
							ret = serialUserBackBackUpWrite(e);
							//ＯｐｔｉｏｎＲＯＭのバックアップ失敗
							if (ret != SerialUtillty.SerialStatus.Success)
							{
								return ret;
							}
							// The buffer is reassigned after the FLASH steps.
							// serialUserBackDefaultSet then copies default UserBack bytes into it
							// before the block write below.
							_serialManager.SerialRecvReadData = dataManager.BinaryData;
							this.serialUserBackDefaultSet();
						}
						else if (this._blockID[iItemCnt] == MemoryMapTable.MemMapBlockID.CHSet)
						{
							//AKBKの場合、AllChannel情報のコンパンダを対応する値に書き換える 
							serialChConvSet();
						}

						//書込み
						ret = this._serialManager.WriteBlockData(this._blockID[iItemCnt], false);
						// The first failed block ends the loop, so later blocks in the list are
						// not written.
						if (ret != SerialUtillty.SerialStatus.Success)
						{
							return ret;
						}
					}
				}
			}
			// Success here means every listed block was written or skipped.
			return ret;
		}

		/// <summary>
		/// UserBackの初期設定
		/// </summary>
		private void serialUserBackDefaultSet()
		{
            uint errcode;
		
			// A separate DataManager built from the startup mode supplies default values without
			// touching the application's data.
			DataManager TempDataManager =new DataManager(GALVORIOMain.startupMode);
            TempDataManager.createDataManager(out errcode);
			
			CommonDao commonDao =new CommonDao(); 
			// Applies the back-speaker state to the temporary data, whose backup area is then
			// copied.
			commonDao.SetBackSpekerSts(TempDataManager);
			byte[] recv = TempDataManager.BinaryData;

            MemoryMapBlockTableData w_blockTable = MemoryMapTable.MemMapBlockTable[MemoryMapTable.MemMapBlockID.UserBack];
			// Copies Size bytes from the default data's backup position into the serial buffer at
			// the block's own position. Example: BakBlockPosition 0x100, BlockPosition 0x40 and
			// Size 4 copy recv[0x100..0x103] into buffer[0x40..0x43].
			ushort iBuffCnt = w_blockTable.BlockPosition;
			for (int iBakCnt = w_blockTable.BakBlockPosition; iBakCnt < w_blockTable.BakBlockPosition + w_blockTable.Size; iBakCnt++)
			{
				_serialManager.SerialRecvReadData[iBuffCnt++] = recv[iBakCnt];
			}
		}

        /// <summary>
        /// ユーザ領域ブロックＩＤをクローン機へ書き込み
        /// クローン機の領域をバックアップ後　ＦＬＡＳＨをＦＵＬＬＥＲ５１で書き込み
        /// 書込みに失敗すると、クローン機のバックアップ領域から、ＦＬＡＳＨへ書き戻しリトライ
        /// 書き戻し処理でも失敗すると、リトライ終了して失敗を返す
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
		private SerialUtillty.SerialStatus serialUserBackBackUpWrite(DoWorkEventArgs e)
		{
			//CommonDataバックアップ用ＦＬＡＳＨ領域をクローン機へ読み出し
            MemoryMapBlockTableData w_blockTable = MemoryMapTable.MemMapBackBlockTable[MemoryMapTable.MemMapBlockID.CommonData];
			byte[] commonBak = new byte[w_blockTable.Size];
			// BlockPosition must be at least FLASH_BASE, otherwise the ushort subtraction wraps. For
			// example, 0x9000 gives 0x1000.
			ushort backAddress = (ushort)(w_blockTable.BlockPosition - MemoryMapTable.FLASH_BASE);  //０x8000アドレスを加算しない
			// Both regions are read before either is changed. A failed read returns at once and
			// nothing is written back to FLASH.
			SerialUtillty.SerialStatus sendRet= _serialManager.CloneReadFLASH(backAddress,ref commonBak);
            if (sendRet != SerialUtillty.SerialStatus.Success)
			{
				return sendRet;
			}

			
			//ユーザ領域バックアップ用ＦＬＡＳＨ領域をクローン機へ読み出し
			w_blockTable = MemoryMapTable.MemMapBackBlockTable[MemoryMapTable.MemMapBlockID.UserBack];
			byte[] userBackBak = new byte[w_blockTable.Size];
			// Same address rule as above, using the UserBack entry of the backup table.
			backAddress = (ushort)(w_blockTable.BlockPosition - MemoryMapTable.FLASH_BASE);  //０x8000アドレスを加算しない
			sendRet = _serialManager.CloneReadFLASH(backAddress, ref userBackBak);
            if (sendRet != SerialUtillty.SerialStatus.Success)
			{
				return sendRet;
			}

            //スピーカ設定情報はProgram.binの値から取得する
            CommonDao commonDao = new CommonDao();
			// The speaker state is updated in the two read copies, passed by reference through
			// their first bytes, before both are written back.
			commonDao.SetBackSpekerSts(ref commonBak[0] , ref userBackBak[0]);

            //CommonDataバックアップ用ＦＬＡＳＨをクローン機へ書き込み
			backAddress = (ushort)(MemoryMapTable.MemMapBackBlockTable[MemoryMapTable.MemMapBlockID.CommonData].BlockPosition - MemoryMapTable.FLASH_BASE);  //０x8000アドレスを加算しない
			// The addresses are computed again from the tables, in the same way as the reads.
			sendRet = _serialManager.CloneWriteFLASH(backAddress , ref commonBak);
            if(sendRet != SerialUtillty.SerialStatus.Success)
			{
				return sendRet;
			}

            //ユーザ領域バックアップ用ＦＬＡＳＨをクローン機へ書き込み
			backAddress = (ushort)(MemoryMapTable.MemMapBackBlockTable[MemoryMapTable.MemMapBlockID.UserBack].BlockPosition - MemoryMapTable.FLASH_BASE);  //０x8000アドレスを加算しない
			// If the CommonData write succeeded but this one fails, only the CommonData region has
			// been updated, and this status is returned.
			sendRet = _serialManager.CloneWriteFLASH(backAddress , ref userBackBak);
			return sendRet;
		}

        /// <summary>
        /// シリアル通信処理（チャンネル情報コンパンダ値変換）
        /// </summary>
        private void serialChConvSet()
		{
			//AKBKの場合、AllChannel情報のコンパンダを対応する値に書き換える
			//予めクローズアップで読み出したデータは、SerialManager上の_serialRecvReadDataにあり悪さをする
			if(!_serialManager.AKBKMode) return;
			// Runs only when the serial manager is in AKBK mode and the model info reports an AKBK
			// type other than None. Otherwise the CHSet block is written unchanged.
			ModelInfoDao modelInfoDao = new ModelInfoDao();
			if(modelInfoDao.CheckAKBKType() == GALVORIOCommonSet.AKBKType.None) return;

			//DataMangerを一時的に生成
			DataManager tempDataManager = new DataManager(_serialManager.SerialRecvReadData);
			//チャンネル情報書き換え
			ChannelDataDao channelDataDao = new ChannelDataDao();
			// Rewrites the channel compander values in a DataManager built over the serial buffer,
			// just before the CHSet block is written.
			channelDataDao.SetChannelDatCompanderSet(tempDataManager);

			tempDataManager = null;
		}

		/// <summary>
		/// シリアル通信処理（初期値転送）
		/// </summary>
		/// <param name="bgWorker"></param>
		/// <param name="e"></param>
		private SerialUtillty.SerialStatus serialCommunicateForDataInit(BackgroundWorker bgWorker, DoWorkEventArgs e)
		{
			// As in the item path, a null block list, which DebugALL leaves on a first run,
			// returns success without any serial traffic.
			SerialUtillty.SerialStatus ret = SerialUtillty.SerialStatus.Success;

			if (this._blockID == null)
			{
				return SerialUtillty.SerialStatus.Success;
			}

			//データ配列初期化
			this._dataManager = new DataManager(GALVORIOMain.startupMode);
			// Points the serial buffer at a fresh DataManager, so the application's current data
			// is not the write source in this mode.
			_serialManager.SerialRecvReadData = this._dataManager.BinaryData;

			//データを先に読み込み、情報をクリアするようにする
			for (int iItemCnt = 0; iItemCnt < this._blockID.Length; iItemCnt++)
			{
                // ブロックＩＤ読込み書込み（データのクリア）
                ret = this._serialManager.ReadBlockData(this._blockID[iItemCnt] , true);
				// Every block is read before any is written. A failed read returns before the
				// channel step and before any block write.
				if (ret != SerialUtillty.SerialStatus.Success)
				{
					this._dataManager = null;
					return ret;
				}
			}

			//ブロックＩＤかつチャンネル情報を指定して初期化しＴスコードを付加する
			ChannelDataDao channelDataDao = new ChannelDataDao();
			// Channel data in the freshly read buffer is changed between the read pass and the
			// write pass.
			channelDataDao.SetChannelDatToTSet(this._dataManager);

			//ブロックＩＤ単位に書込み処理
			for (int iItemCnt = 0 ; iItemCnt < this._blockID.Length ; iItemCnt++)
			{
				//ブロックＩＤ単位に書込み
				ret = this._serialManager.WriteBlockData(this._blockID[iItemCnt] , true);
				// The first failed block write stops the pass. Blocks already written stay
				// written.
				if (ret != SerialUtillty.SerialStatus.Success)
				{
                    _dataManager = null;
					return ret;
				}
			}
            _dataManager = null;

            return ret;
		}

        /// <summary>
        /// バックグラウンド処理（プロセス）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorkerProgramToRadio_ProgressChanged(System.Object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            //プログレスバー更新
            if (progressBarProgramToRadio.Value < e.ProgressPercentage && e.ProgressPercentage <= progressBarProgramToRadio.Maximum)
            {
                progressBarProgramToRadio.Value = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// バックグラウンド処理完了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorkerProgramToRadio_RunWorkerCompleted(System.Object sender, RunWorkerCompletedEventArgs e)
        {
            //書き込み中止ボタン無効化
            buttonProgramToRadioCancel.Enabled = false;
            // Form非表示
            this.Hide();
            //クローン処理終了今後サイズ注意メッセージで無線機リセットするように変更したので注意
            if (this._serialManager != null)
            {
                // The DoWork path has already called CloneEndCtrl(true) on its normal exit. This
                // second call, with false, is skipped if the form closed the port.
                _serialManager.CloneEndCtrl(false);
            }

            //シリアル通信が行われていたら解放する。
            if (_serialManager != null)
            {
                _serialManager.Close();
                _serialManager = null ;
            }
			//Form表示(回線選択Formを最前面に表示
			this.Activate();
			// Keeps the form in front after it was hidden above, so the message boxes below are
			// owned by a topmost window.
			this.TopMost = true;


			// Cancelled is checked first because reading Result on a cancelled run throws
			// InvalidOperationException.
			if (e.Cancelled == true)
			{
				this.DialogResult = DialogResult.Cancel;							//キャンセル
				
			}
			//シリアル通信で異常が発生した場合はエラー情報を格納する
			else if( e.Result != null)
			{
				this.DialogResult = DialogResult.Abort;
				// Every Result this form sets is a message string, so the cast holds for the
				// values set in DoWork and serialCommunicate.
				string errorMes = (string)e.Result;
				//エラーメッセージ
				MessageBox.Show(this,errorMes,this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);                
			}
			//バックグラウンドで異常が起きた場合はエラー情報を格納する
			else if(e.Error != null)
			{
				this.DialogResult = DialogResult.Abort;

				//エラーメッセージ
				MessageBox.Show(this ,GALVORIOResources.Dialog00_09, this.Text ,MessageBoxButtons.OK , MessageBoxIcon.Error);                
			}
			else
			{
				this.DialogResult = DialogResult.OK;                                    //完了
                string message = string.Empty;
                // The success message wording follows the write mode, as the confirmation in Init
                // did.
                if(this._writeMode != SerialUtillty.WriteMode.DataInit)
	            {
		            message = GALVORIOResources.Dialog00_06;
	            }
	            else
	            {
		            message = GALVORIOResources.Dialog00_17;
                }
                MessageBox.Show(this , message , this.Text , MessageBoxButtons.OK , MessageBoxIcon.Information);
            }
			// The callback runs for every outcome and before the writing flag is cleared, so it
			// still sees WrittingRadio set to true.
			if (_afterMethod != null)
            {
                _afterMethod();
            }
			
            //ラジオ機からデータ書き込み中フラグを降ろす
			DataManagerUtil.GetDataManager().WrittingRadio = false;
        }

        /// <summary>
        /// 閉じるボタン無効化
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                // Adds the Win32 window class style 0x200, CS_NOCLOSE, which disables the
                // title-bar close box. Closing then happens through the cancel button or code.
                cp.ClassStyle = cp.ClassStyle | 0x200;
                return cp;
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose(), not from a
            // finalizer, then lets the base form release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProgramToRadio));
            this.backgroundWorkerProgramToRadio = new System.ComponentModel.BackgroundWorker();
            this.progressBarProgramToRadio = new System.Windows.Forms.ProgressBar();
            this.labelProgramToRadio = new System.Windows.Forms.Label();
            this.buttonProgramToRadioCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // backgroundWorkerProgramToRadio
            // 
            this.backgroundWorkerProgramToRadio.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerProgramToRadio_DoWork);
            this.backgroundWorkerProgramToRadio.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerProgramToRadio_ProgressChanged);
            this.backgroundWorkerProgramToRadio.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerProgramToRadio_RunWorkerCompleted);
            // 
            // progressBarProgramToRadio
            // 
            this.progressBarProgramToRadio.Location = new System.Drawing.Point(43, 62);
            this.progressBarProgramToRadio.Name = "progressBarProgramToRadio";
            this.progressBarProgramToRadio.Size = new System.Drawing.Size(218, 20);
            this.progressBarProgramToRadio.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarProgramToRadio.TabIndex = 5;
            // 
            // labelProgramToRadio
            // 
            this.labelProgramToRadio.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProgramToRadio.Location = new System.Drawing.Point(15, 14);
            this.labelProgramToRadio.Name = "labelProgramToRadio";
            this.labelProgramToRadio.Size = new System.Drawing.Size(278, 35);
            this.labelProgramToRadio.TabIndex = 4;
            this.labelProgramToRadio.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonProgramToRadioCancel
            // 
            this.buttonProgramToRadioCancel.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.buttonProgramToRadioCancel.Location = new System.Drawing.Point(94, 102);
            this.buttonProgramToRadioCancel.Name = "buttonProgramToRadioCancel";
            this.buttonProgramToRadioCancel.Size = new System.Drawing.Size(100, 28);
            this.buttonProgramToRadioCancel.TabIndex = 6;
            this.buttonProgramToRadioCancel.Text = "キャンセル";
            this.buttonProgramToRadioCancel.UseVisualStyleBackColor = true;
            this.buttonProgramToRadioCancel.Visible = false;
            // 
            // FormProgramToRadio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 139);
            this.Controls.Add(this.buttonProgramToRadioCancel);
            this.Controls.Add(this.progressBarProgramToRadio);
            this.Controls.Add(this.labelProgramToRadio);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProgramToRadio";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormProgramToRadio_FormClosing);
            this.Load += new System.EventHandler(this.FormProgramToRadio_Load);
            this.ResumeLayout(false);

        }
    }
}
