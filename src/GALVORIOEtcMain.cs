/*
 * Entry point for the 48-mode variant. Main turns a sole "-dev" argument into the ADJ startup
 * type. The constructor then replaces the base class's static startup settings before Start runs
 * the shared launch sequence.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace LanreVel
{
    public class GALVORIOEtcMain : GALVORIOMain
    {
        [STAThread]
        public static void Main(string[] args)
        {
            //開発用かどうかで判断する
            if (args.Length == 1)
            {
                // Only an exact, case-sensitive "-dev" given as the only argument selects ADJ;
                // anything else keeps Normal.
                if (String.Equals(args[0], "-dev"))
                {
                    startupType = GALVORIOUtility.StartupType.ADJ;
                }
            }

            GALVORIOEtcMain galvorioMain = new GALVORIOEtcMain();
            galvorioMain.Start();
        }

        public GALVORIOEtcMain()
        {
            // These are base-class statics, so they override the defaults for the whole process
            // and must be set before Start reads them.
            startupMode = GALVORIOUtility.StartupMode.GALVORIO48;
            GALVORIOUtility.MenkyoMode = false;
            GALVORIOUtility.MobileMode = true;
            modelName = "FTM320R";
            fileExtension = "GALVORIO48B";
            fileHelp = "GALVORIO48B_Help.pdf";
            initFileData = GALVORIO48Resources.default_GALVORIO48B;
        }
    }
}
