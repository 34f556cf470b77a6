/*
 * Reads an INI file next to the running assembly, line by line. When the [Startup] section holds
 * EncryptionEx=1, it switches GALVORIOMain.startupExType to EncryptionEx. A missing file, or any
 * other value, leaves the startup type as it was, because nothing here resets it.
 */
using System;
using System.IO;
using System.Reflection;

namespace LanreVel
{
  /// <summary>
  /// GALVORIO.ini（プログラムと同じフォルダ）の読み込み
  /// </summary>
  /// <remarks>
  /// [Startup]
  /// EncryptionEx=1   … 暗号化Ex設定を有効にして起動する
  /// </remarks>
  internal class GALVORIOIniFileControl
  {
    #region 定数
    /// <summary>設定ファイル名</summary>
    internal const string INI_FILE_NAME = "GALVORIO.ini";
    /// <summary>セクション名</summary>
    private const string SECTION_STARTUP = "[Startup]";
    /// <summary>暗号化Ex設定のキー名</summary>
    private const string KEY_ENCRYPTION_EX = "EncryptionEx";
    #endregion 定数

    #region メソッド
    /// <summary>
    /// GALVORIO.iniから値を読み込み、起動設定に反映する（ファイルがなければ初期値のまま）
    /// </summary>
    internal void FileReadSet()
    {
      string iniPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), INI_FILE_NAME);
      if (!File.Exists(iniPath))
      {
        return;
      }

      string section = string.Empty;
      foreach (string readLine in File.ReadAllLines(iniPath))
      {
        string line = readLine.Trim();
        // A bracketed line only changes the current section. Keys count only while that section is
        // [Startup], compared without regard to case.
        if (line.StartsWith("["))
        {
          section = line;
          continue;
        }

        // A limit of 2 splits at the first '=' only, so a value containing '=' stays whole. A line
        // with no '=' gives one part and is skipped. The value must be exactly "1" after trimming.
        string[] keyValue = line.Split(new char[] { '=' }, 2);
        if (keyValue.Length == 2 && string.Equals(section, SECTION_STARTUP, StringComparison.OrdinalIgnoreCase)
          && string.Equals(keyValue[0].Trim(), KEY_ENCRYPTION_EX, StringComparison.OrdinalIgnoreCase) && keyValue[1].Trim() == "1")
        {
          GALVORIOMain.startupExType = GALVORIOUtility.StartupExType.EncryptionEx;
        }
      }
    }
    #endregion メソッド
  }
}
