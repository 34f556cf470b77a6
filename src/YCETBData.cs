using System;
using System.Collections.Generic;

namespace LanreVel
{
    /// <summary>
    /// 入力値の範囲テーブル
    /// </summary>
    public static class YCETBData
    {
        /// <summary>
        /// テーブルID
        /// </summary>
        public enum TBdataID
        {
            /// <summary>デジタル暗号化コード(個別入力)</summary>
            TB103
        }

        /// <summary>
        /// 各テーブルの最小値・最大値
        /// </summary>
        internal static readonly Dictionary<TBdataID, int[]> TBdataRange = new Dictionary<TBdataID, int[]>()
        {
            { TBdataID.TB103, new int[] { 0, 32767 } },
        };
    }
}
