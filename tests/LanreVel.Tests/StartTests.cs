/*
 * Checks the program's start sequence and how the ini file switches encryption-ex mode. Main
 * exposes GALVORIOEtcMain's Start, and an Application.Idle handler waits for the MainFrame,
 * records what it shows and closes it, or closes an error box and throws so Start ends. After
 * Start the registered image and the recorded observations are asserted. The ini test writes
 * GALVORIO.ini next to the program assembly and checks startupExType after each read.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ExType = LanreVel.GALVORIOUtility.StartupExType;
using SType = LanreVel.GALVORIOUtility.StartupType;

namespace LanreVel.Tests
{
  public class StartTests
  {
    class Main : GALVORIOEtcMain
    {
      internal void Run() { Start(); }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StartRegistersImageAndShowsMainFrame(bool adj)
    {
      // menu starts as the opposite of the expected value, so the last assertion fails unless the
      // handler reaches the read.
      string text = null; bool only = false, hosts = false, menu = !adj;
      EventHandler idle = null;
      idle = (s, e) =>
      {
        var forms = Application.OpenForms.Cast<Form>().ToList();
        var mf = forms.OfType<MainFrame>().FirstOrDefault();
        var box = forms.FirstOrDefault(x => x.GetType().Name.Contains("MessageBox"));
        if (mf == null && box != null)
        {
          // Start failed and shows its error: throwing here leaves Start before Environment.Exit
          Application.Idle -= idle;
          box.Close();
          throw new InvalidOperationException("Start failed");
        }
        if (mf == null) return;
        Application.Idle -= idle;
        try
        {
          // Mono lists the hosted panel before its MainFrame, so OpenForms[0] is the panel
          only = forms.Single(x => x.TopLevel) == mf;
          text = mf.Text;
          hosts = mf.Controls.OfType<Panel>().Any(p => p.Controls.OfType<FormTreeDigitalEncryption>().Any());
          menu = ((ToolStripMenuItem)typeof(MainFrame).GetField("menuDataInit",
            BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mf)).Available;
        }
        catch (Exception) { }
        finally { mf.Close(); }
      };
      // Clearing the shared DataManager makes the check below see only the image Start registers.
      DataManagerUtil.SetDataManager(null);
      GALVORIOMain.startupType = adj ? SType.ADJ : SType.Normal;
      try
      {
        var main = new Main();
        Application.Idle += idle;
        main.Run();
      }
      finally
      {
        // Removes the handler in case it never ran to its own removal.
        Application.Idle -= idle;
        GALVORIOMain.startupType = SType.Normal;
      }
      // CHSet slot 35 is all 0xFF in the image; the tone set makes its ToneCode (+4..+5) 0
      var b = DataManagerUtil.GetDataManager().BinaryData;
      Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0, 0, 0xFF, 0xFF }, b.Skip(0x3B0 + 35 * 8).Take(8));
      Assert.True(only);
      Assert.Contains("FTM320R", text);
      Assert.Contains("--.--", text);
      Assert.True(hosts);
      Assert.Equal(adj, menu);
    }

    [Fact]
    public void IniFileSwitchesEncryptionEx()
    {
      string ini = Path.Combine(Path.GetDirectoryName(typeof(GALVORIOIniFileControl).Assembly.Location), "GALVORIO.ini");
      var ctl = new GALVORIOIniFileControl();
      try
      {
        // With no ini file the mode stays Normal.
        File.Delete(ini);
        ctl.FileReadSet();
        Assert.Equal(ExType.Normal, GALVORIOMain.startupExType);
        // EncryptionEx=1 under another section is ignored; only the [Startup] value counts.
        File.WriteAllText(ini, "[Startup]\nEncryptionEx=0\n[Other]\nEncryptionEx=1\n");
        ctl.FileReadSet();
        Assert.Equal(ExType.Normal, GALVORIOMain.startupExType);
        File.WriteAllText(ini, "[Startup]\nEncryptionEx=1\n");
        ctl.FileReadSet();
        Assert.Equal(ExType.EncryptionEx, GALVORIOMain.startupExType);
      }
      finally
      {
        File.Delete(ini);
        GALVORIOMain.startupExType = ExType.Normal;
      }
    }
  }
}
