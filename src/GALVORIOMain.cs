/*
 * Launches the application. Start loads the ini settings, builds and registers a data manager for
 * the current startup mode, and loads channel data into the tone settings. It then creates,
 * initializes and runs the main window. The static fields hold process-wide startup settings whose
 * defaults a subclass may overwrite before Start. Any exception during launch is reported in a
 * message box, and the process exits with -1.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace LanreVel
{
    public class GALVORIOMain
    {
        //********************************
        // 起動モード
        //********************************
        internal static GALVORIOUtility.StartupMode startupMode = GALVORIOUtility.StartupMode.GALVORIO24;
        internal static GALVORIOUtility.StartupType startupType = GALVORIOUtility.StartupType.Normal;
        internal static string modelName = "SR810U/SR820U";
        internal static string fileExtension = "GALVORIO24B";
        internal static string fileHelp = "GALVORIO24B_Help.pdf";

        //新規作成データ
        internal static byte[] initFileData = GALVORIOResources.default_GALVORIO24B;

        //外部プログラムからの起動か判断する
        internal static GALVORIOUtility.StartupExType startupExType = GALVORIOUtility.StartupExType.Normal;

        protected void Start()
        {
            //--------------------
            //共通処理
            //--------------------

            try
            {
                // This must run before any window is created, because WinForms throws if it is
                // called after the first window exists.
                Application.SetCompatibleTextRenderingDefault(false);

                //GALVORIOIniFileControlクラスのオブジェクトを作る
                GALVORIOIniFileControl mGalvorioIni = new GALVORIOIniFileControl();

                //GALVORIO.iniから値を読み込む
                mGalvorioIni.FileReadSet();

                //DataManagerを作る
                DataManager dManager = new DataManager(startupMode);
                uint errcode;
                dManager.createDataManager(out errcode);
                DataManagerUtil.SetDataManager(dManager);

                // ToneSettingにチャネルデータセット
                ChannelDataDao dao = new ChannelDataDao();
                dao.SetChannelDatToTSet();

                //MainFrameのインスタンスを作る
                MainFrame mainFrm = new MainFrame(startupMode, startupType);
                GALVORIOUtility.MainObject = mainFrm;

                //初期化
                if (!mainFrm.Initialize())
                {
                    // If Initialize returns false, the process ends with code -1 without showing
                    // the window or a message.
                    System.Environment.Exit(-1);
                }

                //アプリケーションを実行
                Application.Run(mainFrm);
            }
            catch (Exception exc)
            {
                // Exception.ToString includes the type, message and stack trace, so the user sees
                // the full failure before the process exits.
                MessageBox.Show(exc.ToString(), GALVORIOUtility.CaptionStart, MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.Environment.Exit(-1);
            }
        }
    }
}
