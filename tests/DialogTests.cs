/*
 * Drives the APMCaller dialog through Windows Forms on a Unix-like system, as the shell scripts
 * and chmod show. Most tests build the dialog directly and pump its messages by hand. RunProgram
 * instead runs the real Main, so that the message filter it registers exists. Page and keyboard
 * buttons start scripts named explorer.exe and osk.exe, which the static constructor puts first on
 * PATH; each script appends its command line to a shared log that Reached reads and clears.
 * Account tests share the in-memory NetApi32 store for the whole run, so each test uses its own
 * user name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using APMCaller;
using Xunit;

// Mono's Windows Forms does not take test classes run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time and share the static hosts folder, the changed PATH and the account
/// store.
/// </summary>
public unsafe class DialogTests
{
  // The dialog as Program.Main makes it, shown; a null owner stands for one that is not looked at.
  private static TfrmDoCaller Open()
  {
    // Created and initialized as Main does it, but with no filter and no message loop; tests that
    // need the filter go through RunProgram.
    TfrmDoCaller lForm = new TfrmDoCaller(null);
    Assert.True(lForm.LSInitializeComponent());
    lForm.Show();
    // Lets the shown dialog process the messages queued by showing it before a test inspects it.
    Pump(200);
    return lForm;
  }

  private static void Pump(int aMilliseconds)
  {
    // No message loop runs here, so this polls DoEvents every 10 ms until the deadline; 200 ms
    // gives about 20 rounds.
    for(DateTime lEnd = DateTime.Now.AddMilliseconds(aMilliseconds); DateTime.Now < lEnd; Thread.Sleep(10))
      Application.DoEvents();
  }

  // Minimizing and restoring are the window manager's work, so each waits for it.
  private static void Minimize(Form aForm)
  {
    aForm.WindowState = FormWindowState.Minimized;
    Pump(300);
    // Checked after the wait, so a window manager that ignored the request fails here rather than
    // later in the restore check.
    Assert.Equal(FormWindowState.Minimized, aForm.WindowState);
  }

  private static void AssertRestored(Form aForm)
  {
    Pump(300);
    Assert.Equal(FormWindowState.Normal, aForm.WindowState);
    // Restoring must also make the dialog the active form, not only reset its state.
    Assert.Same(aForm, Form.ActiveForm);
  }

  private static T Find<T>(Form aForm, string aName) where T : Control
  {
    // Searches nested controls too; Single throws when the name is missing or appears twice, so a
    // renamed control fails the test at once.
    return (T)aForm.Controls.Find(aName, true).Single();
  }

  private static ToolStripItem Item(Form aForm, string aName)
  {
    // The collection's name indexer returns null for an unknown name, and Pages_ReachExplorer
    // relies on that to fall back to a button.
    return Find<ToolStrip>(aForm, "toolStrip").Items[aName];
  }

  // Raises a control's or tool strip item's event as Windows Forms does, through its On... method.
  private static void Raise(object aTarget, string aMethod, EventArgs aArgs)
  {
    // Looked up on the runtime type, so protected On... methods inherited from base classes are
    // found and every attached handler runs.
    aTarget.GetType().GetMethod(aMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aTarget, new object[] { aArgs });
  }

  private static void Key(Control aControl, Keys aKey)
  {
    Raise(aControl, "OnKeyDown", new KeyEventArgs(aKey));
  }

  // explorer.exe and osk.exe as the program finds them on PATH: each writes what it was asked into the log.
  private static readonly string s_Hosts = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "apmcaller-hosts-" + Guid.NewGuid())).FullName;

  /// <summary>
  /// Runs before the first test instance is made; putting the folder first on PATH makes the
  /// program's explorer.exe and osk.exe starts find these scripts.
  /// </summary>
  static DialogTests()
  {
    foreach(string lName in new[] { "explorer.exe", "osk.exe" })
    {
      File.WriteAllText(Path.Combine(s_Hosts, lName), "#!/bin/sh\necho \"$(basename $0) $*\" >> \"$(dirname $0)/log\"\n");
      // Marks the script executable; the wait makes sure the bit is set before any test starts it.
      System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(s_Hosts, lName)).WaitForExit();
    }
    Environment.SetEnvironmentVariable("PATH", s_Hosts + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
  }

  // What reached the host programs, waited for up to five seconds; the log starts empty again.
  private static string Reached()
  {
    string lLog = Path.Combine(s_Hosts, "log");
    // Waits up to 500 rounds of 10 ms; if the log never appears, ReadAllText below throws and the
    // test fails.
    for(int i = 0; i < 500 && !File.Exists(lLog); i++) Thread.Sleep(10);
    // Gives the script a short time to finish writing once the file exists.
    Thread.Sleep(50);
    // Trim drops the newline, and also the space the script writes after osk.exe when it has no
    // arguments.
    string lText = File.ReadAllText(lLog).Trim();
    // Deleting the log means the next wait sees only the next start.
    File.Delete(lLog);
    return lText;
  }

  private static TfrmDoCaller Fill(string aUsername, bool aAdminGroup)
  {
    TfrmDoCaller lForm = Open();
    Find<TextBox>(lForm, "edtUsername").Text = aUsername;
    // The password is fixed, so tests differ only in the user name and the group choice.
    Find<TextBox>(lForm, "edtPassword").Text = "Geheim-1";
    Find<CheckBox>(lForm, "checkBoxAdminGroup").Checked = aAdminGroup;
    return lForm;
  }

  // Runs the program's own start; aAction sees its dialog from inside the message loop, then the dialog closes.
  private static void RunProgram(Action<TfrmDoCaller> aAction)
  {
    Exception lError = null;
    using(System.Windows.Forms.Timer lTimer = new System.Windows.Forms.Timer())
    {
      // Long enough for Main to reach Application.Run, whose loop then delivers the tick.
      lTimer.Interval = 400;
      lTimer.Tick += (sender, e) =>
      {
        // Stopped first, so the action runs once even if it pumps messages itself.
        lTimer.Stop();
        TfrmDoCaller lForm = Application.OpenForms.OfType<TfrmDoCaller>().Single();
        // A failure is kept instead of thrown inside Main's message loop; closing the dialog still
        // ends Application.Run, so Main returns.
        try { aAction(lForm); }
        catch(Exception x) { lError = x; }
        lForm.Close();
      };
      lTimer.Start();
      // Main takes no parameters, hence the null argument list; the call blocks until the dialog
      // closes.
      typeof(TfrmDoCaller).Assembly.EntryPoint.Invoke(null, null);
    }
    // Rethrows the kept exception with its original stack trace.
    if(lError != null) ExceptionDispatchInfo.Capture(lError).Throw();
  }

  [Fact]
  public void Start_OpensTheLaidOutDialog()
  {
    RunProgram(aForm =>
    {
      Assert.True(aForm.Visible);
      Assert.Equal("Benutzer anlegen", aForm.Text);
      Assert.Equal(DockStyle.Top, Find<Panel>(aForm, "pnlInfoHeader").Dock);
      Assert.Equal(DockStyle.Bottom, Find<Panel>(aForm, "pnlInfoButton").Dock);
      Assert.Equal('*', Find<TextBox>(aForm, "edtPassword").PasswordChar);
      // The start-up timer has run: not registered, so the register button shows; focus in the user name.
      Assert.True(Item(aForm, "tbbtnReg").Visible);
      Assert.True(Find<TextBox>(aForm, "edtUsername").Focused);
    });
  }

  [Fact]
  public void Message2035_TheRegisteredFilterConsumesItAndRestoresTheDialog()
  {
    RunProgram(aForm =>
    {
      Minimize(aForm);
      // FilterMessage asks the filters that Main registered; true means one of them consumed
      // message 2035.
      Message lMessage = Message.Create(aForm.Handle, 2035, IntPtr.Zero, IntPtr.Zero);
      Assert.True(Application.FilterMessage(ref lMessage));
      AssertRestored(aForm);
      lMessage = Message.Create(aForm.Handle, 2036, IntPtr.Zero, IntPtr.Zero);
      // Message 2036 passes through unconsumed, so the filter does not take every message.
      Assert.False(Application.FilterMessage(ref lMessage));
    });
  }

  [Fact]
  public void Message2035_SentStraightToTheWindowRestoresIt()
  {
    TfrmDoCaller lForm = Open();
    Minimize(lForm);
    Message lMessage = Message.Create(lForm.Handle, 2035, IntPtr.Zero, IntPtr.Zero);
    // Invoking Form.WndProc through reflection still dispatches to the dialog's override, so this
    // checks the window's own handling with no filter involved.
    typeof(Form).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lForm, new object[] { lMessage });
    AssertRestored(lForm);
    lForm.Close();
  }

  [Fact]
  public void LSPreMessage_TakesTheOwnersReferenceOnceAndGivesItBackOnce()
  {
    TLSOwner lOwner = new TLSOwner();
    LSPreMessage lFilter = new LSPreMessage(&lOwner, null);
    // The constructor attaches once; two Disposes must leave the count at 0, not -1.
    Assert.Equal(1, lOwner.m_nRefCount);
    lFilter.Dispose();
    lFilter.Dispose();
    Assert.Equal(0, lOwner.m_nRefCount);
    // A null owner takes no reference and gives none back.
    new LSPreMessage(null, null).Dispose();
  }

  [Fact]
  public void Keys_EnterMovesThroughTheFields_EscapeClosesFromEach()
  {
    TfrmDoCaller lForm = Open();
    Key(Find<TextBox>(lForm, "edtUsername"), Keys.Enter);
    Assert.True(Find<TextBox>(lForm, "edtPassword").Focused);
    Key(Find<TextBox>(lForm, "edtPassword"), Keys.Enter);
    Assert.True(Find<TextBox>(lForm, "edtDomain").Focused);
    // A hidden password field is skipped.
    Find<TextBox>(lForm, "edtPassword").Visible = false;
    Key(Find<TextBox>(lForm, "edtUsername"), Keys.Enter);
    Assert.True(Find<TextBox>(lForm, "edtDomain").Focused);
    lForm.Close();
    foreach(string lName in new[] { "edtUsername", "edtPassword", "edtDomain" })
    {
      lForm = Open();
      // Escape closes the shown modeless form, which disposes it, so a new dialog is opened for
      // each field.
      Key(Find<TextBox>(lForm, lName), Keys.Escape);
      Assert.True(lForm.IsDisposed, lName);
    }
  }

  [Fact]
  public void ShowPassword_EachClickTogglesTheMaskAndTheTooltip()
  {
    TfrmDoCaller lForm = Open();
    TextBox lPassword = Find<TextBox>(lForm, "edtPassword");
    Button lButton = Find<Button>(lForm, "btnPasswortSichtbar");
    // The tooltip component is a private field, reached by reflection.
    ToolTip lToolTip = (ToolTip)typeof(TfrmDoCaller).GetField("toolTip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lForm);
    Assert.Equal("Kennwort im Klartext anzeigen", lToolTip.GetToolTip(lButton));
    lButton.PerformClick();
    // A PasswordChar of '\0' means no mask, so the password shows in plain text.
    Assert.Equal('\0', lPassword.PasswordChar);
    Assert.Equal("Kennwort verbergen", lToolTip.GetToolTip(lButton));
    // The click must hand focus back to the password field.
    Assert.True(lPassword.Focused);
    lButton.PerformClick();
    Assert.Equal('*', lPassword.PasswordChar);
    Assert.Equal("Kennwort im Klartext anzeigen", lToolTip.GetToolTip(lButton));
    lForm.Close();
  }

  [Fact]
  public void Close_TheToolStripsXAndSchliessenCloseTheDialog()
  {
    TfrmDoCaller lForm = Open();
    Item(lForm, "btnClose").PerformClick();
    // Close on a modeless form disposes it, so IsDisposed shows that the dialog closed.
    Assert.True(lForm.IsDisposed);
    lForm = Open();
    Find<Button>(lForm, "btnCloseBtn").PerformClick();
    Assert.True(lForm.IsDisposed);
  }

  [Fact]
  public void Move_DraggingTheHeaderToolStripOrTitleMovesTheDialogByTheDrift()
  {
    TfrmDoCaller lForm = Open();
    foreach(object lTarget in new object[] { Find<Panel>(lForm, "pnlInfoHeader"), Find<ToolStrip>(lForm, "toolStrip"), Item(lForm, "lblTitle") })
    {
      System.Drawing.Point lStart = lForm.Location;
      // Between the tool strip's items, so that the strip alone takes the drag.
      Raise(lTarget, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 220, 10, 0));
      // The pointer moves from (220,10) to (235,3), so the dialog must move by (+15,-7) from its
      // start.
      Raise(lTarget, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 235, 3, 0));
      Assert.Equal(new System.Drawing.Point(lStart.X + 15, lStart.Y - 7), lForm.Location);
      // Hovering without the left button does not move it.
      Raise(lTarget, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 260, 20, 0));
      Assert.Equal(new System.Drawing.Point(lStart.X + 15, lStart.Y - 7), lForm.Location);
    }
    lForm.Close();
  }

  [Fact]
  public void TDATItem_DisposeFreesItsFourBuffersOnce()
  {
    TDATItem lItem = new TDATItem();
    lItem.pName = (char*)Marshal.StringToHGlobalUni("name");
    lItem.pFileName = (char*)Marshal.StringToHGlobalUni("file");
    lItem.pszPara1 = (char*)Marshal.StringToHGlobalUni("1");
    lItem.pszPara2 = (char*)Marshal.StringToHGlobalUni("2");
    lItem.Dispose();
    // The second Dispose must not free the buffers again; the assertion checks that each pointer
    // was set to null.
    lItem.Dispose();
    Assert.True(lItem.pName == null && lItem.pFileName == null && lItem.pszPara1 == null && lItem.pszPara2 == null);
  }

  [Fact]
  public void TDATXML_DisposeClearsItsNamesAndGivesTheOwnersReferenceBackOnce()
  {
    TLSOwner lOwner = new TLSOwner();
    // Starts at 1 as if one reference were held; two Disposes must bring it to 0 and no lower.
    lOwner.m_nRefCount = 1;
    TDATXML lXml = new TDATXML();
    lXml.m_pLSOwner = &lOwner;
    lXml.m_XmlNodeTag = "item";
    lXml.m_XmlNodeTextAtt = "text";
    lXml.Dispose();
    lXml.Dispose();
    Assert.Equal(0, lOwner.m_nRefCount);
    Assert.Null(lXml.m_XmlNodeTag);
    Assert.Null(lXml.m_XmlNodeTextAtt);
  }

  [Fact]
  public void Anlegen_CreatesTheAccountAndTheAdminMembershipAndClosesWithOk()
  {
    // User names differ between tests because the account store keeps its accounts for the whole
    // run.
    TfrmDoCaller lForm = Fill("anna", true);
    Find<Button>(lForm, "btnAnlegen").PerformClick();
    Assert.Equal(DialogResult.OK, lForm.DialogResult);
    Assert.True(lForm.IsDisposed);
    // A second add failing with NERR_UserExists shows the dialog created the account, and
    // ERROR_MEMBER_IN_ALIAS shows it made the admin membership.
    Assert.Equal(NetApi32.NERR_UserExists, NetApi32.NetUserAdd("", "anna", "x"));
    Assert.Equal(NetApi32.ERROR_MEMBER_IN_ALIAS, NetApi32.NetLocalGroupAddMembers("", "Administratoren", "anna"));
  }

  [Fact]
  public void Anlegen_FailureShowsTheCodeAndTheDialogStaysOpen()
  {
    // The account exists beforehand, so the dialog's NetUserAdd answers 2224 (NERR_UserExists).
    Assert.Equal(NetApi32.NERR_Success, NetApi32.NetUserAdd("", "bert", "x"));
    TfrmDoCaller lForm = Fill("bert", true);
    Find<Button>(lForm, "btnAnlegen").PerformClick();
    Assert.Contains("2224", Find<Label>(lForm, "lblInfo").Text);
    // On failure the progress bar is back at 0.
    Assert.Equal(0, Find<ProgressBar>(lForm, "progressBar").Value);
    Assert.False(lForm.IsDisposed);
    // No membership was made for the existing account.
    Assert.Equal(NetApi32.NERR_Success, NetApi32.NetLocalGroupAddMembers("", "Administratoren", "bert"));
    lForm.Close();
    lForm = Fill("", false);
    Find<Button>(lForm, "btnAnlegen").PerformClick();
    // An empty user name is refused with 2202 (NERR_BadUsername).
    Assert.Contains("2202", Find<Label>(lForm, "lblInfo").Text);
    Assert.False(lForm.IsDisposed);
    lForm.Close();
  }

  [Fact]
  public void Anlegen_EnterInTheDomainFieldCreates()
  {
    TfrmDoCaller lForm = Fill("carl", false);
    // Enter in the last field acts like the create button.
    Key(Find<TextBox>(lForm, "edtDomain"), Keys.Enter);
    Assert.Equal(DialogResult.OK, lForm.DialogResult);
    Assert.Equal(NetApi32.NERR_UserExists, NetApi32.NetUserAdd("", "carl", "x"));
  }

  [Theory]
  [InlineData("toolStripButtonSpenden", "explorer.exe http://localhost/spenden?program=APMCaller")]
  [InlineData("btnHomepage", "explorer.exe http://localhost/")]
  [InlineData("btnShop", "explorer.exe http://localhost/register")]
  [InlineData("toolStripButtonDSGVO", "explorer.exe http://localhost/dsgvo")]
  public void Pages_ReachExplorer(string aButton, string aReached)
  {
    TfrmDoCaller lForm = Open();
    ToolStripItem lItem = Item(lForm, aButton);
    // Tool strip items are found by name; a name the strip lacks gives null and is looked up as a
    // button instead.
    if(lItem != null) lItem.PerformClick();
    else Find<Button>(lForm, aButton).PerformClick();
    // The donation address escapes the program name; APMCaller has nothing to escape, so it
    // appears unchanged.
    Assert.Equal(aReached, Reached());
    // Tool strip items must end enabled; buttons are not checked.
    Assert.True(lItem == null || lItem.Enabled);
    lForm.Close();
  }

  [Fact]
  public void About_ShowsTheProgramAndItsVersionUnderTheAddUserTitle()
  {
    TfrmDoCaller lForm = Open();
    string lTitle = null, lText = null;
    using(System.Windows.Forms.Timer lTimer = new System.Windows.Forms.Timer())
    {
      // MessageBox.Show is modal and blocks PerformClick below, so this timer, ticking in the
      // box's own loop, reads the box and closes it.
      lTimer.Interval = 300;
      lTimer.Tick += (sender, e) =>
      {
        lTimer.Stop();
        // The box is the most recently opened form.
        Form lBox = Application.OpenForms.Cast<Form>().Last();
        lTitle = lBox.Text;
        // Mono's message box keeps its text in this field.
        lText = (string)lBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lBox);
        lBox.Close();
      };
      lTimer.Start();
      Item(lForm, "toolStripButtonAbout").PerformClick();
    }
    Assert.Equal("Benutzer anlegen", lTitle);
    // The text is the program name, a line break and the assembly's version.
    Assert.Equal("APMCaller\nVersion 1.0.0.0", lText);
    lForm.Close();
  }

  [Fact]
  public void Register_IsRefusedAndTheButtonStaysVisible()
  {
    TfrmDoCaller lForm = Open();
    TextWriter lOut = Console.Out;
    StringWriter lWriter = new StringWriter();
    // The refusal is reported only on Console.Out, so the output is captured here; finally
    // restores it even if the click throws.
    Console.SetOut(lWriter);
    try { Item(lForm, "tbbtnReg").PerformClick(); }
    finally { Console.SetOut(lOut); }
    Assert.Contains("refused", lWriter.ToString());
    // The registration check still answers false, so the button stays.
    Assert.True(Item(lForm, "tbbtnReg").Visible);
    lForm.Close();
  }

  [Fact]
  public void Keyboard_StartsOskAndPutsTheFocusBackInThePassword()
  {
    TfrmDoCaller lForm = Open();
    Find<Button>(lForm, "btnExtKeybd").PerformClick();
    // osk.exe is started with no arguments, so the log holds just its name.
    Assert.Equal("osk.exe", Reached());
    // Focus returns to the password field after the start.
    Assert.True(Find<TextBox>(lForm, "edtPassword").Focused);
    lForm.Close();
  }
}
