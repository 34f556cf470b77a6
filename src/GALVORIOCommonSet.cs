/*
 * Shared code-value tables and enums for this model. It holds two byte-to-label dictionaries for
 * the encryption Ex setting kind, one overall and one per TI/CI. It also holds enums for the
 * frequency band, the unset BT-Function value and the AK/BK type. The enums are cast from raw
 * bytes read out of radio memory; for example, ModelInfoDao turns the band byte into FreqExEnum.
 */
using System.Collections.Generic;

namespace LanreVel
{
    class GALVORIOCommonSet
    {
        #region 機能定義
        /// <summary>
        /// CD062 暗号化Ex設定区分(全体) コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD062 = new Dictionary<byte, string>()
        {
              { 0, "標準" }
            , { 1, "拡張" }
        };

        /// <summary>
        /// CD063 暗号化Ex設定区分(各TI/CI) コード値テーブル
        /// </summary>
        static internal Dictionary<byte, string> CD063 = new Dictionary<byte, string>()
        {
              { 0, "全体に従う" }
            , { 1, "個別" }
        };
        #endregion

        #region 機能：コード値関係
        /// <summary>
        /// モデル情報：周波数帯（無線機が0を返すと拡張区）
        /// </summary>
        internal enum FreqExEnum : byte
        {
            /// <summary>
            /// A raw 0 from the radio maps to EX and a 1 maps to NRL, so a zeroed byte reads as the
            /// extended band.
            /// </summary>
            EX = 0,
            NRL = 1
        }

        /// <summary>
        /// コードCD0048 BT-Function 値（2ビット）
        /// </summary>
        internal enum CD0048Enum : byte
        {
            /// <summary>未設定（イニシャライズ時に無線機側で設定する）</summary>
            NOTSET = 3
        }

        /// <summary>
        /// モデル情報：AK/BKタイプ
        /// </summary>
        internal enum AKBKType : byte
        {
            None = 0,
            BK = 1,
            AK = 2
        }
        #endregion
    }
}
