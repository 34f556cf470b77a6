/*
 * Builds the channel-number list for a combo box by walking every channel slot of ChannelDataDao.
 * It keeps the slots whose allocation value is 0 and that pass the frequency-mode filter set in
 * the constructor, which defaults to ALL. Each kept slot is added with its slot index and a label
 * "No.n", where n is the slot position counted from 1, so a label does not change when earlier
 * slots are skipped.
 */
using System;
using System.Collections.Generic;
using LanreVel;

namespace LanreVel
{
  /// <summary>
  /// コンボボックスのリスト作成用Daoクラス
  /// </summary>
  /// <remarks>
  /// Entryが切り替わっていても表示する全データを返す
  /// </remarks>
  internal class ChannelListDao
  {
    #region メンバ変数
    /// <summary>
    /// Filter mode; ALL keeps every assigned slot, and ALLSpec1 and the other modes apply the
    /// checks in GetChannelNoListData.
    /// </summary>
    private GALVORIOChannel.FreqModeItem _freqMode = GALVORIOChannel.FreqModeItem.ALL;
    #endregion メンバ変数

    #region コンストラクタ
    internal ChannelListDao(GALVORIOChannel.FreqModeItem freqMode)
    {
      _freqMode = freqMode;
    }
    internal ChannelListDao()
    {
    }
    #endregion コンストラクタ


    #region publicメソッド
    /// <summary>
    /// チャンネルNoの表示リストを取得する
    /// </summary>
    /// <returns>戻り値：チャンネルNoリスト</returns>
    internal List<ChannelNoList> GetChannelNoListData()
    {
      List<ChannelNoList> channelNoList = new List<ChannelNoList>();
      AlllocationDataDao allocDataDao = new AlllocationDataDao();
      ChannelDataDao channelDataDao = new ChannelDataDao();
      // True only in Analog mode; it is compared only when the mode is neither ALL nor ALLSpec1.
      bool iSAnalog = true;

      if (_freqMode != GALVORIOChannel.FreqModeItem.Analog)
      {
        iSAnalog = false;
      }

      byte count = 0;
      // すべてのチャンネルメモリ分（内部的に）繰り返し
      for (int i = 0; i < ChannelDataDao.DATA_NUM; i++)
      {
        // The counter goes up before any check, so it tracks i + 1, and unassigned or filtered
        // slots still use up a number; slot 3 is always labelled "No.4".
        count++;

        // 割り当て状況データ(CH)
        if (allocDataDao.GetAlllocationData(AlllocationDataDao.DaoItemId.CH, i) == 0)
        {
          // このチャンネルは割り当てられている

          // モードチェック
          if (_freqMode == GALVORIOChannel.FreqModeItem.ALLSpec1)
          {
            // In ALLSpec1 mode, slots flagged as SKY or monitor channels are skipped, and the
            // analog flag is not looked at.
            if (Convert.ToBoolean(channelDataDao.GetChannelItemData(i, ChannelDataDao.DaoItemId.SkyCh)))
            {
              // SKY CHはSky on Specのみ表示するため表示対象外とする
              continue;
            }
            else if (Convert.ToBoolean(channelDataDao.GetChannelItemData(i, ChannelDataDao.DaoItemId.MonitorCh)))
            {
              // モニタチャンネルは表示しない
              continue;
            }
          }
          else if (_freqMode != GALVORIOChannel.FreqModeItem.ALL)
          {
            // In every other mode apart from ALL, a slot is kept only when its analog flag matches
            // the mode: Analog mode keeps analog slots, and any other mode keeps non-analog ones.
            bool checkModeAnalog = Convert.ToBoolean(channelDataDao.GetChannelItemData(i, ChannelDataDao.DaoItemId.Analog));

            // アナログ/デジタルチェック
            if (iSAnalog != checkModeAnalog)
            {
              // Analog/DgitalCUE時、アナログ/デジタルチェック
              continue;
            }
          }

          // チャンネルNoリストを生成して情報の格納
          ChannelNoList chNoList = new ChannelNoList();
          chNoList.Index = i;
          chNoList.CHNo = string.Format("No.{0}", count);
          channelNoList.Add(chNoList);
        }
      }

      return channelNoList;
    }
    #endregion publicメソッド
  }
}
