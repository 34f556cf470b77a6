/*
 * Tests the digital encryption settings panel by opening the form, driving its DgvDataSet grid the
 * way a user would, and checking both the grid cells and the values stored through DCRSetDataDao
 * and the other DAOs. The constructor registers a fresh shared image before every test, so each
 * test starts from the new-data defaults and the dao field reads that same image. Type and Choose
 * reproduce editing paths: Type edits the code cell in row 6 inside a Dialogs scope and returns
 * the message texts collected there, and Choose commits a combo selection through the non-public
 * handler. Tests that change the static GALVORIOMain.startupExType reset it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALVORIODef;
using Xunit;
using DId = LanreVel.DCRSetDataDao.DaoItemId;
using Disp = LanreVel.GALVORIODigitalSet;
using ExType = LanreVel.GALVORIOUtility.StartupExType;

namespace LanreVel.Tests
{
  public class PanelTests
  {
    /// <summary>
    /// Flags for reaching the non-public instance handlers that Choose and CtrlVPastesIntoCode
    /// invoke on ComboBox and DataGridView.
    /// </summary>
    const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
    readonly DCRSetDataDao dao;

    public PanelTests()
    {
      // The image must be registered before the DAO is created so that dao reads the same image
      // the form loads; xUnit builds a new instance for each test.
      TestImage.New();
      dao = new DCRSetDataDao();
    }

    static FormTreeDigitalEncryption Open()
    {
      // Showing the form and pumping messages once lets its load handlers fill the grid before any
      // test reads cells.
      var f = new FormTreeDigitalEncryption();
      f.Show();
      Application.DoEvents();
      return f;
    }

    int Input { get { return (int)dao.GetItemData(DId.DigitalEncryCodeInput); } }

    // types text into the masked cell of row 6 and ends the edit as the grid does
    static List<string> Type(DataGridViewExTree g, string text)
    {
      g.CurrentCell = g[1, 6];
      g.BeginEdit(true);
      g.EditingControl.Text = text;
      // EndEdit runs inside the Dialogs scope so any validation message box raised by the commit
      // is answered with OK and recorded; an empty list means the value was accepted.
      using (var dialogs = new Dialogs("OK"))
      {
        g.EndEdit();
        return dialogs.Texts;
      }
    }

    // picks a combo item in the current cell and commits it as a user choice does
    static void Choose(DataGridViewExTree g, string item)
    {
      var combo = (ComboBox)g.EditingControl;
      combo.SelectedIndex = combo.Items.IndexOf(item);
      // Setting SelectedIndex alone does not raise SelectionChangeCommitted, so the handler is
      // invoked directly to make the grid react as it would to a user's choice.
      typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Hidden).Invoke(combo, new object[] { EventArgs.Empty });
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LoadShowsStoredValues(bool ex)
    {
      dao.SetItemData(DId.DigitalEncryEnable, 1);
      dao.SetItemData(DId.DigitalEncryCodeInput, 42);
      new ComDataDao().SetItemData(ComDataDao.DaoItemId.DigitalEncryExAll, 1);
      new UserSetDao().SetItemData(UserSetDao.DaoItemId.DigitalEncryEx, 1);
      // Only the ex run is expected to show rows 4 and 7, which the last two assertions check.
      if (ex) GALVORIOMain.startupExType = ExType.EncryptionEx;
      try
      {
        using (var f = Open())
        {
          var g = f.DgvDataSet;
          Assert.Equal("ON", g[1, 2].FormattedValue);
          Assert.Equal((byte)1, g[1, 4].Value);
          Assert.Equal(Disp.EncrNoManual, g[1, 5].Value);
          Assert.False(g.Rows[5].Visible);
          // The stored 42 is shown zero-padded to five digits.
          Assert.Equal("00042", g[1, 6].FormattedValue);
          Assert.Equal((byte)1, g[1, 7].Value);
          Assert.Equal(ex, g.Rows[4].Visible);
          Assert.Equal(ex, g.Rows[7].Visible);
        }
      }
      finally { GALVORIOMain.startupExType = ExType.Normal; }
    }

    [Fact]
    public void GridEditsReachDaos()
    {
      using (var f = Open())
      {
        var g = f.DgvDataSet;
        g.CurrentCell = g[1, 3];
        g.BeginEdit(true);
        // Choosing this item stores 1 in DigitalEncryType at once and locks rows 4 and 6 with the
        // lock back colour; choosing the other item restores 0 and unlocks them.
        Choose(g, "使用");
        Assert.Equal((byte)1, dao.GetItemData(DId.DigitalEncryType));
        Assert.True(g[1, 4].ReadOnly && g[1, 6].ReadOnly);
        Assert.Equal(UICommon.DGV_LOCK_BAKCOLOR, g[1, 6].Style.BackColor);
        Assert.Equal(UICommon.DGV_LOCK_BAKCOLOR, g[1, 4].Style.BackColor);
        Choose(g, "不使用");
        g.EndEdit();
        Assert.Equal((byte)0, dao.GetItemData(DId.DigitalEncryType));
        Assert.False(g[1, 4].ReadOnly || g[1, 6].ReadOnly);

        // A typed 42 raises no message, is stored as 42, and switches row 5 and
        // DigitalEncryCodeAll to EncrNoManual.
        Assert.Empty(Type(g, "42"));
        Assert.Equal(42, Input);
        Assert.Equal("00042", g[1, 6].FormattedValue);
        Assert.Equal(Disp.EncrNoManual, g[1, 5].Value);
        Assert.Equal((byte)Disp.EncrNoManual, dao.GetItemData(DId.DigitalEncryCodeAll));
      }
    }

    [Fact]
    public void OutOfRangeCodeIsRefused()
    {
      dao.SetItemData(DId.DigitalEncryCodeInput, 42);
      using (var f = Open())
      {
        var g = f.DgvDataSet;
        // 99999 yields exactly one message containing EI001, and both the cell and the stored
        // value stay at 42.
        var boxes = Type(g, "99999");
        Assert.Contains(GALVORIOResources.EI001, Assert.Single(boxes));
        Assert.Equal("00042", g[1, 6].FormattedValue);
        Assert.Equal(42, Input);
      }
    }

    [Fact]
    public void CtrlVPastesIntoCode()
    {
      Clipboard.SetText("00123");
      using (var f = Open())
      {
        var g = f.DgvDataSet;
        g.CurrentCell = g[1, 6];
        var keyDown = typeof(DataGridView).GetMethod("OnKeyDown", Hidden);
        using (var dialogs = new Dialogs("OK"))
        {
          // Ctrl+V sent through OnKeyDown on the code cell pastes "00123" without a message and
          // stores 123.
          keyDown.Invoke(g, new object[] { new KeyEventArgs(Keys.Control | Keys.V) });
          Assert.Empty(dialogs.Texts);
        }
        Assert.Equal(123, Input);
      }
    }

    [Fact]
    public void RefreshShowsChangedImage()
    {
      using (var f = Open())
      {
        dao.SetItemData(DId.DigitalEncryEnable, 1);
        // Refresh rereads the image changed after opening, so row 2 now shows ON.
        f.Refresh();
        Assert.Equal("ON", f.DgvDataSet[1, 2].FormattedValue);
      }
    }

    [Fact]
    public void ChoosingCodeClearsTypedCode()
    {
      dao.SetItemData(DId.DigitalEncryCodeInput, 42);
      using (var f = Open())
      {
        var g = f.DgvDataSet;
        // Setting row 5 to 3 stores 3 in DigitalEncryCodeAll and clears the typed code to 0.
        g[1, 5].Value = 3;
        Assert.Equal(0, Input);
        Assert.Equal((byte)3, dao.GetItemData(DId.DigitalEncryCodeAll));
        Assert.Equal("00000", g[1, 6].FormattedValue);
      }
    }

    [Fact]
    public void EncryptionDispRules()
    {
      // With false and true as the first two arguments, a nonzero fourth argument gives
      // EncrNoManual; with 0 it gives the third argument, except that EncrNoManual with a true
      // last argument gives 0. A true first or a false second argument returns the third argument
      // 3 even with 42.
      int m = Disp.EncrNoManual;
      Assert.Equal(m, Disp.GetEncryptionDisp(false, true, 3, 42, false));
      Assert.Equal(3, Disp.GetEncryptionDisp(false, true, 3, 0, false));
      Assert.Equal(0, Disp.GetEncryptionDisp(false, true, m, 0, true));
      Assert.Equal(m, Disp.GetEncryptionDisp(false, true, m, 0, false));
      Assert.Equal(3, Disp.GetEncryptionDisp(true, true, 3, 42, false));
      Assert.Equal(3, Disp.GetEncryptionDisp(false, false, 3, 42, false));
    }
  }
}
