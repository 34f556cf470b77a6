/*
 * Static display text for analog settings: three label lists in display order, and code tables
 * that map stored byte values to the strings shown for CD201 to CD204. The class holds no instance
 * state and its constructor does nothing, so callers read the static members directly without
 * creating an instance.
 */
using System.Collections.Generic;

namespace LanreVel
{
    class GALVORIOAnalogSet
    {
        #region フィールド定義

        /// <summary>
        /// A List keeps insertion order, so each label's index is its position here. The last label
        /// states its unit, so a stored value of 5 reads as 50 ms.
        /// </summary>
        internal static readonly List<string> _LabelDispData = new List<string>()
        {
              "通信方式"
            , "ユーザーコード"
            , "スケルチ"
            , "スケルチ"
            , "スケルチ設定"
            , "変調開始遅延時間 (x10ms)"
        };
        internal static readonly List<string> _LabelIndividualDispData = new List<string>()
        {
              "個別コード桁数"
            , "自局ID"
            , "グループ通信"
            , "自局グループID"
            , "一斉通信"
            , "宛先設定"
            , "親機/子機選択"
            , "固定宛先"
            , "不在着信動作"
            , "不在着信音回数"
            , "不在着信音"
        };

        internal static readonly List<string> _LabelARTSDispData = new List<string>()
        {
              "ARTSモード"
            , "ログイン通知"
            , "ログアウト通知"
            , "送信間隔"
        };

        #endregion

        #region 機能定義
        /// <summary>
        /// コードCD201 一斉/セレコール コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD201 = new Dictionary<byte, string>()
        {
              { 0, "一斉" }
            , { 1, "セレコール" }
        };

        /// <summary>
        /// CD202 個別コード桁数 コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD202 = new Dictionary<byte, string>()
        {
              { (byte)CD202Code.Digit2, "2桁" }
            , { (byte)CD202Code.Digit3, "3桁" }
        };

        /// <summary>
        /// CD203 アナログ宛先 コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD203 = new Dictionary<byte, string>()
        {
              { 0, "通話前宛先" }
            , { 1, "通話中宛先" }
            , { 2, "固定宛先" }
        };

        /// <summary>
        /// CD204 シグナリングトーン コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD204 = new Dictionary<byte, string>()
        {
              { 0, "2850Hz" }
            , { 1, "3290Hz" }
            , { 2, "3339Hz" }
            , { 3, "3388Hz" }
        };

        #endregion

        #region 機能：コード値関係
        /// <summary>
        /// コードCD202 個別コード桁数 値
        /// </summary>
        internal enum CD202Code : byte
        {
            /// <summary>
            /// These values are the keys of CD202, so (byte)CD202Code.Digit3 selects the 3-digit
            /// text.
            /// </summary>
            Digit2 = 0,
            Digit3 = 1
        }

        #endregion

        /// <summary>
        /// Empty; every other member is static.
        /// </summary>
        public GALVORIOAnalogSet()
        {
        }

    }
}
