/*
 * Constants, code-value tables and helpers for the digital encryption screen. EncrCodeNum fixes
 * sixteen codes, numbered 0–15 internally. The next value, 16, is named both EncrNoManual and
 * EncrNoALLManual and stands for manual input. EncrCmbGet builds the drop-down choices that
 * FormEncryption binds to. GetEncryptionDisp decides which of those values to show from the
 * overall code, any individual input code and the Ex flag.
 */
using System.Collections.Generic;

namespace LanreVel
{
    class GALVORIODigitalSet
    {
        #region フィールド定義

        /// <summary>
        /// 暗号化画面の項目名（FormTreeDigitalEncryption.TreeDataItemの順）
        /// </summary>
        internal static readonly List<string> _LabelEncryptionDispData = new List<string>()
        {
              "暗号化"
            , "暗号化コード設定区分"
            , "暗号化Ex設定区分(全体)"
            , "暗号化コード(全体)"
            , "暗号化コード(個別入力)"
            , "暗号化Ex設定区分(各TI/CI)"
        };

        /// <summary>暗号化コードの数</summary>
        internal const int EncrCodeNum = 16;

        /// <summary>暗号化コード(全体)の手動入力（個別入力コードを使う）</summary>
        internal const int EncrNoManual = EncrCodeNum;

        /// <summary>暗号化設定画面で選ばれた手動入力（全体の手動入力と同じ値）</summary>
        internal const int EncrNoALLManual = EncrNoManual;

        #endregion

        #region 機能定義
        /// <summary>
        /// CD016 暗号化 コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD016 = new Dictionary<byte, string>()
        {
              { 0, "OFF" }
            , { 1, "ON" }
        };

        /// <summary>
        /// CD017 暗号化コード設定区分 コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD017 = new Dictionary<byte, string>()
        {
              { 0, "不使用" }
            , { 1, "使用" }
        };

        #endregion

        #region 機能：暗号化コード
        /// <summary>
        /// 暗号化コード(全体)の選択肢（コード1～16、最後に手動入力）
        /// </summary>
        internal static Dictionary<int, string> EncrCmbGet()
        {
            Dictionary<int, string> encrCmb = new Dictionary<int, string>();
            for (int i = 0; i < EncrCodeNum; i++)
            {
                // Key i is shown as code i+1 with two digits, so key 0 reads as code 01 and key 15
                // as code 16.
                encrCmb.Add(i, string.Format("コード{0:00}", i + 1));
            }
            // Added after the loop, so manual input is listed last, and its key 16 cannot collide
            // with 0–15.
            encrCmb.Add(EncrNoManual, "手動入力");
            return encrCmb;
        }

        /// <summary>
        /// 暗号化コード(全体)の表示値を返す
        /// </summary>
        /// <param name="exSet">true:暗号化Ex設定の表示（個別入力は使わず全体コードをそのまま返す）</param>
        /// <param name="manualEnable">true:個別入力コードがあれば手動入力を表示する</param>
        /// <param name="codeAll">暗号化コード(全体)</param>
        /// <param name="codeInput">暗号化コード(個別入力) 0:入力なし</param>
        /// <param name="initset">true:初期設定（手動入力で個別入力がない場合は最初のコード）</param>
        internal static int GetEncryptionDisp(bool exSet, bool manualEnable, int codeAll, int codeInput, bool initset)
        {
            // Manual input wins only when Ex is off, manual display is allowed and an individual
            // code exists. For example, exSet=false, manualEnable=true and codeInput=5 return 16
            // whatever codeAll is.
            if (!exSet && manualEnable && codeInput != 0)
            {
                return EncrNoManual;
            }
            // At initial setup, a codeAll of 16 or more falls back to key 0 (code 01). Otherwise
            // codeAll passes through unchanged, so codeAll=3 returns 3.
            if (initset && codeAll >= EncrNoManual)
            {
                return 0;
            }
            return codeAll;
        }
        #endregion

        public GALVORIODigitalSet()
        {
        }
    }
}
