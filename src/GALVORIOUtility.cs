/*
 * Static helpers and shared state used across the application: resource-based strings that depend
 * on GALVORIOMain's current startupMode and file extension, model-name checks per startup mode,
 * and current-user registry storage for save paths and the COM port. It also provides Shift_JIS
 * byte-length truncation, digit-run location, and full-width/half-width digit conversion, along
 * with mutable RX-mode flags, font settings and mode, lot and product enums. ModelNameData and
 * NoEncrFileExtension are keyed by a StartupMode cast to byte, so their keys must match the enum
 * values, and USER has no entry in either.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace LanreVel
{
  internal static class GALVORIOUtility
  {
    /// <summary>外部操作用WebBrowser</summary> 
    internal static WebBrowser TopicDisp { get; set; }
      
    /// <summary> ダイアログ表示用の親MainFrame</summary>
    internal static MainFrame MainObject { set { _MainFrame = value; } }

    /// <summary>タイトルバー表示文字列取得</summary>
    internal static string CaptionStart
    {
      // The text is formatted anew on each get, so it follows later changes to
      // GALVORIOMain.modelName; the private setter is empty, so an assignment has no effect.
      get { return string.Format(GALVORIOResources.CaptionStart, Application.ProductName, GALVORIOMain.modelName); }
      private set { }
    }

    /// <summary> 登録データ拡張子文字列取得</summary>
    internal static string FileExtension
    {
      // Formatted on each get from the current GALVORIOMain.fileExtension.
      get { return string.Format(GALVORIOResources.FileExtensionFormat, GALVORIOMain.fileExtension); }
      private set { }
    }

    /// <summary> ユーザ登録データファイル ダイアログ表示文字列取得</summary>
    internal static string UserFileFilter
    {
      // The file extension is passed for both format arguments.
      get { return string.Format(GALVORIOResources.UserFileFilterFormat, GALVORIOMain.fileExtension, GALVORIOMain.fileExtension); }
      private set { }
    }

    /// <summary>スタートアップオプション情報メッセージ表示文字列取得</summary>
    internal static string CustomErrMSG
    {
      // The startup mode name is passed for both format arguments.
      get { return string.Format(GALVORIOResources.Dialog00_40, GALVORIOMain.startupMode.ToString(), GALVORIOMain.startupMode.ToString()); }
      private set { }
    }

    /// <summary> ユーザ登録データファイル非暗号化データ ダイアログ文字列取得</summary>
    internal static string UserNoEncrFileExtension
    {
      get
      {
        string extension = GALVORIOResources.UserNoEncrFileExtension;
        // For every mode other than GALVORIO24, the extension is built as
        // ".<code>.<fileExtension>"; for example, GALVORIO30 with extension "dat" gives
        // ".Y30.dat". USER has no code in the table, so in that mode this getter throws
        // KeyNotFoundException.
        if (GALVORIOMain.startupMode != GALVORIOUtility.StartupMode.GALVORIO24)
        {
          extension = string.Format(".{0}.{1}", NoEncrFileExtension[(byte)GALVORIOMain.startupMode], GALVORIOMain.fileExtension);
        }
        return extension;
      }
      private set { }
    }

    /// <summary> COM/Data用 セットアップ設定ファイル情報</summary>
    internal static string GALVORIOSetupFile
    {
      get { return string.Format(GALVORIOResources.GALVORIOSetupFileFormat, GALVORIOMain.fileExtension); }
      private set { }
    }


    /// <summary>
    /// ModelNameデータチェック
    /// </summary>
    /// <param name="modelName"></param>
    /// <returns></returns>
    internal static bool ChkModelName(string modelName)
    {
      // A mode without a list, such as USER, rejects every name.
      if (!ModelNameData.ContainsKey((byte)(GALVORIOMain.startupMode)))
      {
        // 何もしない
        return false;
      }

      // Only trailing whitespace is removed, so a listed name padded with spaces matches, while
      // leading spaces or a difference in case do not.
      string chkMName = modelName.TrimEnd();

      if (!ModelNameData[(byte)GALVORIOMain.startupMode].Contains(chkMName))
      {
        return false;
      }

      return true;
    }


    #region フォント設定情報
    /// <summary> ラベル・テキスト用フォント</summary>
    internal static readonly string YMFontName = "ＭＳ ゴシック";

    /// <summary>リストアイテムに設定するフォントサイズ情報</summary>
    internal static readonly float YMListFontSize = 13;

    /// <summary>グラードリストアイテムに設定するフォントサイズ情報</summary>
    internal static readonly float YMListGredFontSize = 15;

    /// <summary>グラードリストヘッダーアイテムに設定するフォントサイズ情報</summary>
    internal static readonly float YMListGredHedFontSize = 13;

    /// <summary>リストビューアイテムに設定するフォントサイズ情報</summary>
    internal static readonly float YMListViewFontSize = 13;

    /// <summary>ツリーデータに設定するフォント名</summary>
    internal static readonly string YMTreeDataFontName = "MS UI Gothic";

    /// <summary>ツリーアイテムに設定するフォント名</summary>
    internal static readonly string YMTreeFontName = "ＭＳ ゴシック";

    /// <summary>ツリーアイテムに設定するフォントサイズ情報</summary>
    internal static readonly float YMTreeItemFontSize = 11.5f;

    /// <summary>ツリーデータに設定するフォントサイズ情報</summary>
    internal static readonly float YMTreeDataFontSize = 11.5f;

    /// <summary> ツリー表示ツリーの幅</summary>
    internal static readonly ushort YMTreeWidth = 210;

    #endregion

    #region RXモード情報
    /// <summary> RXモード現在のEntryデータ</summary>
    internal static bool AnalogMode = false;

    /// <summary> RXモード現在のEntryデータ</summary>
    internal static bool MobileMode = false;

    /// <summary> RXモード現在のEntryデータ</summary>
    internal static bool RotaryMode = true;

    /// <summary> RXモード現在のEntryデータ</summary>
    internal static bool MenkyoMode = true;

    /// <summary> CUEモード情報</summary>
    internal static bool DigitalCUE = true;
    #endregion

    /// <summary> ダイアログ表示用の親MainFrame情報</summary>
    private static MainFrame _MainFrame = null;


    /// <summary>
    /// 情報初期パス情報格納リスト
    /// </summary>
    public class IniFileInfo
    {
      /// <summary>
      /// These are auto-properties with internal setters, so code in the same assembly can change
      /// them after construction.
      /// </summary>
      internal int _regionCode {
        get;
        set;
      }

      internal String _regionName
      {
        get;
        set;
      }

      internal String _filepath
      {
        get;
        set;
      }

      /// <summary>
      /// Stores the region code, region name and file path exactly as given.
      /// </summary>
      public IniFileInfo(int RegionCode, String RegionName, String FilePath)
      {
        this._regionCode = RegionCode;
        this._regionName = RegionName;
        this._filepath = FilePath;
      }
    }


    #region ModelNameデータ
    internal static readonly int ModelCode = 1400;

    /// <summary>
    /// ModelNameデータ　GALVORIO24(00）
    /// </summary>
    internal static readonly List<String> ModelNameGALVORIO24 = new List<String>() { "SR810U", "SR820U" };

    /// <summary>
    /// ModelNameデータ　GALVORIO29(01）
    /// </summary>
    internal static readonly List<String> ModelNameGALVORIO29 = new List<String> { "XR8100U", "XR8200U" };

    /// <summary>
    /// ModelNameデータ　GALVORIO30(02）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO30 = new List<string> { "SRM420U" };

    /// <summary>
    /// ModelNameデータ　GALVORIO31(03）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO31 = new List<string> { "XRM4200U" };

    /// <summary>
    /// ModelNameデータ　GALVORIO32(04）
    /// </summary>
    internal static readonly List<String> ModelNameGALVORIO32 = new List<String>() { "SR730", "SR740" };


    /// <summary>
    /// ModelNameデータ　GALVORIO33(05）
    /// </summary>
    internal static readonly List<String> ModelNameGALVORIO33 = new List<String>() { "XR7300", "XR7400" };


    /// <summary>
    /// ModelNameデータ　GALVORIO34(06）
    /// </summary>
    internal static readonly List<String> ModelNameGALVORIO34 = new List<string> { "SRM320" };
    /// <summary>
    /// ModelNameデータ　GALVORIO35(07）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO35 = new List<string> { "SRM520U" };

    /// <summary>
    /// ModelNameデータ　GALVORIO36(08）
    /// </summary>
    internal static readonly List<String> ModelNameGALVORIO36 = new List<string> { "XRM3200" };

    /// <summary>
    /// ModelNameデータ　GALVORIO37(09）
    /// </summary>
    internal static readonly List<String> ModelNameGALVORIO37 = new List<String>() { "SRM420V" };

    /// <summary>
    /// ModelNameデータ　GALVORIO38(10）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO38 = new List<string> { "SRM520V" };

    /// <summary>
    /// ModelNameデータ　GALVORIO39(11）
    /// </summary>
    internal static readonly List<String> ModelNameGALVORIO39 = new List<String> { "XRM4200V" };


    /// <summary>
    /// ModelNameデータ　GALVORIO40(12）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO40 = new List<String>() { "SR910U", "SR920U" };

    /// <summary>
    /// ModelNameデータ　GALVORIO41(13）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO41 = new List<string> { "SR820V" };

    /// <summary>
    /// ModelNameデータ　GALVORIO42(14）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO42 = new List<string> { "SR910V", "SR920V" };

    /// <summary>
    /// ModelNameデータ　GALVORIO43(15）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO43 = new List<string> { "XR8100V", "XR8200V" };

    /// <summary>
    /// ModelNameデータ　GALVORIO44(16）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO44 = new List<string> { "SR741" };


    /// <summary>
    /// ModelNameデータ　GALVORIO45(17）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO45 = new List<string> { "XR7401" };

    /// <summary>
    /// ModelNameデータ　GALVORIO48(18）
    /// </summary>
    internal static readonly List<string> ModelNameGALVORIO48 = new List<string> { "FTM320R" };


    /// <summary>
    /// ModelNameデータ
    /// </summary>
    internal static Dictionary<byte, List<String>> ModelNameData = new Dictionary<byte, List<String>>()
    {
      {(byte)StartupMode.GALVORIO24,  ModelNameGALVORIO24},       // 00:(GALVORIO24)
      {(byte)StartupMode.GALVORIO29,  ModelNameGALVORIO29},       // 01:(GALVORIO29)
      {(byte)StartupMode.GALVORIO30,  ModelNameGALVORIO30},       // 02:(GALVORIO30)
      {(byte)StartupMode.GALVORIO31,  ModelNameGALVORIO31},       // 03:(GALVORIO31)
      {(byte)StartupMode.GALVORIO32,  ModelNameGALVORIO32},       // 04:(GALVORIO32)
      {(byte)StartupMode.GALVORIO33,  ModelNameGALVORIO33},       // 05:(GALVORIO33)
      {(byte)StartupMode.GALVORIO34,  ModelNameGALVORIO34},       // 06:(GALVORIO34)
      {(byte)StartupMode.GALVORIO35,  ModelNameGALVORIO35},       // 07:(GALVORIO35)
      {(byte)StartupMode.GALVORIO36,  ModelNameGALVORIO36},       // 08:(GALVORIO36)
      {(byte)StartupMode.GALVORIO37,  ModelNameGALVORIO37},       // 09:(GALVORIO37)
      {(byte)StartupMode.GALVORIO38,  ModelNameGALVORIO38},       // 10:(GALVORIO38)
      {(byte)StartupMode.GALVORIO39,  ModelNameGALVORIO39},       // 11:(GALVORIO39)
      {(byte)StartupMode.GALVORIO40,  ModelNameGALVORIO40},       // 12:(GALVORIO40)
      {(byte)StartupMode.GALVORIO41,  ModelNameGALVORIO41},       // 13:(GALVORIO41)
      {(byte)StartupMode.GALVORIO42,  ModelNameGALVORIO42},       // 14:(GALVORIO42)
      {(byte)StartupMode.GALVORIO43,  ModelNameGALVORIO43},       // 15:(GALVORIO43)
      {(byte)StartupMode.GALVORIO44,  ModelNameGALVORIO44},       // 16:(GALVORIO44)
      {(byte)StartupMode.GALVORIO45,  ModelNameGALVORIO45},       // 17:(GALVORIO45)
      {(byte)StartupMode.GALVORIO48,  ModelNameGALVORIO48},       // 18:(GALVORIO48)
    };
    #endregion


    /// <summary> レジストリデータタイプ </summary>
    internal enum RegistoryDataType
    {
      /// <summary> セーブ情報 </summary>
      SavePathData = 0,
      /// <summary> セーブ情報(プリントトファイル) </summary>
      SavePathPrintToFile = 1,
      /// <summary> COMポート情報</summary>
      COMPort = 2,
      /// <summary> セーブ情報(ID) </summary>
      SavePathIDData = 3,
    }

    /// <summary> レジストリのサブキー取得</summary>
    internal static string RegSubKey
    {
      // The one subkey under HKEY_CURRENT_USER that both SetRegistoryData and GetRegistoryData
      // use, named from the resource format and the product name.
      get { return string.Format(GALVORIOResources.RegSubKey, Application.ProductName); }
      private set { }
    }

    /// <summary>
    /// レジストリに値を設定する
    /// </summary>
    /// <param name="regType">レジストリタイプ</param>
    /// <param name="value">設定値</param>
    internal static void SetRegistoryData(RegistoryDataType regType, object value)
    {
      // CreateSubKey opens the key for writing and creates it if it is missing, so the first save
      // creates the key.
      RegistryKey regKey = Registry.CurrentUser.CreateSubKey(RegSubKey);

      string valName;
      RegistryValueKind valType;
      // All four types are stored as ExpandString under value names taken from resources; an
      // undefined regType returns before anything is written.
      switch (regType)
      {
        case RegistoryDataType.SavePathData:
          valName = GALVORIOResources.RegName01;
          valType = RegistryValueKind.ExpandString;
          break;
        case RegistoryDataType.SavePathPrintToFile:
          valName = GALVORIOResources.RegName02;
          valType = RegistryValueKind.ExpandString;
          break;
        case RegistoryDataType.COMPort:
          valName = GALVORIOResources.RegName03;
          valType = RegistryValueKind.ExpandString;
          break;
        case RegistoryDataType.SavePathIDData:
          valName = GALVORIOResources.RegName04;
          valType = RegistryValueKind.ExpandString;
          break;
        default:
          return;
      }

      regKey.SetValue(valName, value, valType);
      regKey.Close();
    }

    /// <summary>
    /// レジストリから値を取得
    /// </summary>
    /// <param name="regType">レジストリタイプ</param>
    /// <returns>値</returns>
    internal static object GetRegistoryData(RegistoryDataType regType)
    {
      // Opened read-only; the result is null when nothing has been saved yet, because the key does
      // not exist until SetRegistoryData first runs.
      RegistryKey regKey = Registry.CurrentUser.OpenSubKey(RegSubKey, false);
      if (regKey == null)
      {
        return null;
      }

      string valName;
      switch (regType)
      {
        case RegistoryDataType.SavePathData:
          valName = GALVORIOResources.RegName01;
          break;
        case RegistoryDataType.SavePathPrintToFile:
          valName = GALVORIOResources.RegName02;
          break;
        case RegistoryDataType.COMPort:
          valName = GALVORIOResources.RegName03;
          break;
        case RegistoryDataType.SavePathIDData:
          valName = GALVORIOResources.RegName04;
          break;
        default:
          return null;
      }

      // GetValue returns null when the value name is absent, and by default it expands
      // environment-variable references in ExpandString values.
      var val = regKey.GetValue(valName);
      regKey.Close();
      return val;
    }

    /// <summary>
    /// Shortens cnvData in place so that its Shift_JIS encoding fits in nLen bytes without keeping
    /// a half-decoded double-byte character at the end.
    /// </summary>
    internal static void GetStringDataConv(ref string cnvData, int nLen)
    {
      Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");

      // A string already under nLen bytes is returned unchanged; at exactly nLen bytes it goes on,
      // decodes back to itself and is also kept.
      if (sjisEnc.GetByteCount(cnvData) < nLen)
      {
        return;
      }

      // When the decoded prefix is empty, for example with nLen 0, the index -1 below throws
      // IndexOutOfRangeException.
      byte[] bytes = sjisEnc.GetBytes(cnvData);
      // Mono pads a cut double-byte character with NUL; it is dropped so the check below sees the cut character
      string cnvstrSjis = sjisEnc.GetString(bytes, 0, nLen).TrimEnd('\0');

      // If the last decoded character equals the original character at the same position, the cut
      // fell on a character boundary and the prefix is kept. Example: "ＡＢＣ" is 6 bytes; with nLen
      // 3, the decode gives "Ａ" plus whatever the lone lead byte becomes, and if that trailing
      // character is not "Ｂ", it is dropped below, leaving "Ａ" (2 bytes).
      if (cnvData[cnvstrSjis.Length - 1] == cnvstrSjis[cnvstrSjis.Length - 1])
      {
        cnvData = cnvstrSjis;
        return;
      }

      // The last character did not match the original, so it came from a split double-byte
      // character and is removed.
      cnvData = cnvstrSjis.Substring(0, cnvstrSjis.Length - 1);
    }

    /// <summary>
    /// Finds the last run of regex matches that sit directly next to each other, giving its start
    /// index and the number of matches in it (keta). This equals the number of characters only when
    /// each match is one character long.
    /// </summary>
    internal static bool GetNumPos(string cnvString, string strMatches, out int startIndex, out ushort keta)
    {
      startIndex = 0;
      keta = 0;

      // With no match, the method returns false and both outputs stay 0.
      MatchCollection matches = Regex.Matches(cnvString, strMatches);

      if (matches.Count == 0)
      {
        return false;
      }

      foreach (Match match in matches)
      {
        // A match that does not start right where the current run ends begins a new run. Example:
        // "ab12c345" with "[0-9]" has matches at 2, 3, 5, 6 and 7, so the run at 2 (2 matches) is
        // replaced by the run at 5, giving startIndex 5 and keta 3.
        if (match.Index != startIndex + keta)
        {
          startIndex = match.Index;
          keta = 0;
        }

        // A first match at index 0 equals 0 + 0, so it extends the empty starting run instead of
        // resetting it; the result is still start 0.
        keta++;
      }

      return true;
    }

    /// <summary>
    /// Only runs of ASCII digits are replaced; all other characters pass through unchanged.
    /// </summary>
    internal static string ConvHanToZen(string cnvHankaku)
    {
      // 数値を検索し、全角に変換
      Regex rgx = new Regex("[0-9]+");

      // Each matched run is widened as a whole by zenkakuReplacer through VisualBasic StrConv with
      // the current locale (ID 0).
      return rgx.Replace(cnvHankaku, new MatchEvaluator(zenkakuReplacer));
    }

    private static string zenkakuReplacer(Match m)
    {
      return Microsoft.VisualBasic.Strings.StrConv(m.Value, Microsoft.VisualBasic.VbStrConv.Wide, 0);
    }

    /// <summary>
    /// The pattern matches only full-width digits, so ASCII digits and other characters are left as
    /// they are.
    /// </summary>
    internal static string ConvZenToHan(string cnvZenkaku)
    {
      // 数値を検索し、半角に変換
      Regex rgx = new Regex("[０-９]+");

      // Each matched run is narrowed by hankakuReplacer through StrConv with the current locale
      // (ID 0).
      return rgx.Replace(cnvZenkaku, new MatchEvaluator(hankakuReplacer));
    }

    private static string hankakuReplacer(Match m)
    {
      return Microsoft.VisualBasic.Strings.StrConv(m.Value, Microsoft.VisualBasic.VbStrConv.Narrow, 0);
    }

    /// <summary> AK/BKタイプ </summary>
    internal enum AKBKType : byte
    {
      /// <summary> BK </summary>
      BK = 0,

      /// <summary> AK </summary>
      AK = 1,
    }


    /// <summary> ロットタイプ </summary>
    internal enum LotItem : ushort
    {
      /// <summary> Lot 1 </summary>
      Lot01 = 0x3031,
      /// <summary> Lot 2 </summary>
      Lot02 = 0x3032,
      /// <summary> Lot 3 </summary>
      Lot03 = 0x3033,
      /// <summary> Lot 4 </summary>
      Lot04 = 0x3034,
      /// <summary> Lot 15 </summary>
      Lot15 = 0x3135
    }

    /// <summary> ロットの終了データ </summary>
    internal const LotItem LOT_END = LotItem.Lot15;

    /// <summary> ロットのアドレス </summary>
    internal const ushort LOT_ADDR = 24;


    /// <summary> RXモード情報 </summary>
    internal enum StartupMode
    {
      /// <summary>GALVORIO24(0)</summary>
      GALVORIO24 = 0,
      /// <summary>GALVORIO29(1)</summary>
      GALVORIO29 = 1,
      /// <summary>GALVORIO30(2)</summary>
      GALVORIO30 = 2,
      /// <summary>GALVORIO31(3)</summary>
      GALVORIO31 = 3,
      /// <summary>GALVORIO32(4)</summary>
      GALVORIO32 = 4,
      /// <summary>GALVORIO33(5)</summary>
      GALVORIO33 = 5,

      /// <summary>GALVORIO34(6)</summary>
      GALVORIO34 = 6,
      /// <summary>GALVORIO35(7)</summary>
      GALVORIO35 = 7,
      /// <summary>GALVORIO36(8)</summary>
      GALVORIO36 = 8,
      /// <summary>GALVORIO37(9)</summary>
      GALVORIO37 = 9,
      /// <summary>GALVORIO38(10)</summary>
      GALVORIO38 = 10,
      /// <summary>GALVORIO39(11)</summary>
      GALVORIO39 = 11,

      /// <summary>GALVORIO40(12)</summary>
      GALVORIO40 = 12,
      /// <summary>GALVORIO41(13)</summary>
      GALVORIO41 = 13,
      /// <summary>GALVORIO42(14)</summary>
      GALVORIO42 = 14,
      /// <summary>GALVORIO43(15)</summary>
      GALVORIO43 = 15,
      /// <summary>GALVORIO44(16)</summary>
      GALVORIO44 = 16,
      /// <summary>GALVORIO45(17)</summary>
      GALVORIO45 = 17,
      /// <summary>GALVORIO48(18)</summary>
      GALVORIO48 = 18,
      /// <summary>USER(19)</summary>
      USER = 19,
    }

    /// <summary> RXモード情報</summary>
    internal enum StartupType
    {
      /// <summary>通常バージョンコード</summary>
      Normal = 0,
      /// <summary>ADJバージョンコード</summary>
      ADJ = 1,
    }

    /// <summary> RXモード情報</summary>
    internal enum StartupExType
    {
      /// <summary>通常(Disabled)</summary>
      Normal = 0,
      /// <summary>通常(Enabled)</summary>
      EncryptionEx = 1,
    }

    /// <summary> RXモード情報:非暗号化データ</summary>
    internal static Dictionary<byte, string> NoEncrFileExtension = new Dictionary<byte, string>()
    {
      {(byte)StartupMode.GALVORIO24,   "Y24"},       // 00:(GALVORIO24)
      {(byte)StartupMode.GALVORIO29,   "Y29"},       // 01:(GALVORIO29)
      {(byte)StartupMode.GALVORIO30,   "Y30"},       // 02:(GALVORIO30)
      {(byte)StartupMode.GALVORIO31,   "Y31"},       // 03:(GALVORIO31)
      {(byte)StartupMode.GALVORIO32,   "Y32"},       // 04:(GALVORIO32)
      {(byte)StartupMode.GALVORIO33,   "Y33"},       // 05:(GALVORIO33)
      {(byte)StartupMode.GALVORIO34,   "Y34"},       // 06:(GALVORIO34)
      {(byte)StartupMode.GALVORIO35,   "Y35"},       // 07:(GALVORIO35)
      {(byte)StartupMode.GALVORIO36,   "Y36"},       // 08:(GALVORIO36)
      {(byte)StartupMode.GALVORIO37,   "Y37"},       // 09:(GALVORIO37)
      {(byte)StartupMode.GALVORIO38,   "Y38"},       // 10:(GALVORIO38)
      {(byte)StartupMode.GALVORIO39,   "Y39"},       // 11:(GALVORIO39)
      {(byte)StartupMode.GALVORIO40,   "Y40"},       // 12:(GALVORIO40)
      {(byte)StartupMode.GALVORIO41,   "Y41"},       // 13:(GALVORIO41)
      {(byte)StartupMode.GALVORIO42,   "Y42"},       // 14:(GALVORIO42)
      {(byte)StartupMode.GALVORIO43,   "Y43"},       // 15:(GALVORIO43)
      {(byte)StartupMode.GALVORIO44,   "Y44"},       // 16:(GALVORIO44)
      {(byte)StartupMode.GALVORIO45,   "Y45"},       // 17:(GALVORIO45)
      {(byte)StartupMode.GALVORIO48,   "Y48"},       // 18:(GALVORIO48)
    };

    /// <summary> 販売コード情報 </summary>
    internal enum ProductCode
    {
      /// <summary> AN006(0) </summary>
      AN006 = 0,

      /// <summary> AN008(1) </summary>
      AN008 = 1,
    }

    /// <summary> 表示モード情報 </summary>
    internal enum DestinationDisp
    {
      /// <summary> GX1400E(0) </summary>
      GX1400E = 0,

      /// <summary> GX1400(1) </summary>
      GX1400 = 1,
    }

  }
}
