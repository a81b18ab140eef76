/*
 * A dialog that creates a user account through NetApi32 and can add it to the administrators'
 * group, with toolbar buttons that hand off to Module1 helpers using the owner pointer stored at
 * construction. The caller constructs the form and then calls LSInitializeComponent to build the
 * controls. Load applies the transparency key, and Shown starts a one-shot timer that finishes
 * setup after the form is first on screen. Message 2035 reaches DoShowNormal in two ways: through
 * WndProc when sent to the window, or through an LSPreMessage filter when it passes through the
 * message loop. A left-button drag on the header strip moves the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Authentication;
using System.Threading;
using System.Data.OleDb;
using System.Runtime.ExceptionServices;

namespace APMCaller
{
 /// <summary>
 /// As an IMessageFilter, it sees messages before they are dispatched. It consumes message 2035 and
 /// turns it into DoShowNormal on the owning form; every other message passes on unchanged.
 /// </summary>
 public class LSPreMessage : IMessageFilter, IDisposable
 {
   /// <summary>
   /// A null value means no reference is held on the owner, so ReleaseOwner does nothing.
   /// </summary>
   unsafe private TLSOwner* m_pLSOwner;
   private TfrmDoCaller m_pOwner;

   unsafe public LSPreMessage(TLSOwner* pLSOwner, TfrmDoCaller pOwner)
   {
     m_pLSOwner = pLSOwner;
     // Pairs with the TLSOwner_RemoveIMessageFilter call in ReleaseOwner; a null owner takes no
     // reference, and ReleaseOwner then skips it too.
     if(m_pLSOwner != null) Module1.TLSOwner_AttachIMessageFilter(m_pLSOwner);
     m_pOwner = pOwner;
   }

   unsafe private void ReleaseOwner()
   {
     if(m_pLSOwner != null) Module1.TLSOwner_RemoveIMessageFilter(m_pLSOwner);
     // Clearing the pointer makes a second Dispose skip the remove call instead of repeating it.
     m_pLSOwner = null;
   }

   public virtual bool PreFilterMessage(ref Message m)
   {
     bool bRet = false;
     // Returning true here stops the message from being dispatched any further.
     if(m.Msg == 2035)
     {
       bRet = true;
       // The form passed to the constructor must be non-null by the time a 2035 message arrives.
       m_pOwner.DoShowNormal();
     }
     return bRet;
   }

   /// <summary>
   /// Only the disposing path releases the owner; Dispose(false) releases nothing.
   /// </summary>
   protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
   {
     if(disposing)
     {
       ReleaseOwner();
     }
   }

   public void Dispose()
   {
     this.Dispose(true);
     GC.SuppressFinalize(this);
   }
 }

 public partial class TfrmDoCaller : Form {

   #region " Fields "
   /// <summary>
   /// Owns the tooltip and both timers, which were created with it; DisposeComponents disposes them
   /// together.
   /// </summary>
   private IContainer components;
   private Panel pnlInfoHeader;
   private ToolStrip toolStrip;
   private ToolStripLabel lblTitle;
   private Label lblInfo;
   private Label stDomain;
   private Label stUsername;
   private Button btnExtKeybd;
   private ToolTip toolTip;
   private Button btnPasswortSichtbar;
   private Label stPassword;
   private Panel pnlInfoButton;
   private Label lblProgramName;
   private Button btnCloseBtn;
   private Button btnAnlegen;
   private Panel pnlText;
   private System.Windows.Forms.Timer tmrTopMost;
   private Button btnHomepage;
   private ToolStripButton toolStripButtonSpenden;
   private ToolStripButton toolStripButtonAbout;
   private ToolStripSeparator toolStripSeparator1;
   private ToolStripSeparator toolStripSeparator2;
   private ToolStripButton btnShop;
   private ToolStripSeparator toolStripSeparator3;
   private System.Windows.Forms.Timer tmrStartUp;
   #endregion

   #region " Fields "
   private Color m_BackColor;
   private Brush m_BrushColor;
   private unsafe TLSFile* m_pLSFile;
   private unsafe sbyte* m_pProductID;
   private unsafe sbyte* m_pUsrNam;
   private unsafe TLSSkin* m_pLSSkin;
   private unsafe TLSUserConfig* m_pLSUserConfig;
   private unsafe TLSTools* m_pLSTools;
   private uint m_dwAccessID;
   private bool m_bStartUpTimer;
   private bool m_bFreeOLE;
   private bool m_bRegAccessHig;
   private bool m_bRegAccessAdm;
   private unsafe HWND__* m_hWndParent;
   private unsafe TLSStringList* m_pLSArgList;
   /// <summary>
   /// Set once closing begins and never cleared in this class.
   /// </summary>
   private bool m_bGlobalAbort;
   private unsafe TLSErrHandler* m_pLSErrHandler;
   private unsafe TLSOwner* m_pLSOwner;
   /// <summary>
   /// Becomes true on the first left press in the header and stays true afterwards, so later drags
   /// reuse the latest press point.
   /// </summary>
   private bool m_bLocPointValid;
   /// <summary>
   /// Holds the press point in the coordinates of whichever header control received the press.
   /// </summary>
   private Point m_LocPoint;
   private FormBorderStyle m_FormBorderStyle;
   #endregion

   #region " Methods "
   /// <summary>
   /// The constructor builds no controls; LSInitializeComponent must run before the form is shown.
   /// </summary>
   unsafe public TfrmDoCaller(TLSOwner* pLSOwner)
   {
     this.m_pLSOwner = pLSOwner;
     // Load makes the back colour the transparency key, so it is one that nothing else uses.
     this.m_BackColor = Color.Fuchsia;
   }

   private void DisposeComponents()
   {
     if(this.components != null)
       this.components.Dispose();
   }

   /// <summary>
   /// When OnMsgApp handles a message, the base window procedure never sees it.
   /// </summary>
   protected override void WndProc(ref Message m)
   {
     if(!this.OnMsgApp(m))
       base.WndProc(ref m);
   }

   private bool OnMsgApp(Message m)
   {
     bool lbRet = false;
     // 2035 sent straight to the window, which no message filter sees.
     if(m.Msg == 2035)
       lbRet = this.DoShowNormal();
     return lbRet;
   }

   /// <summary>
   /// Restores the window only from the minimized state, so a maximized window stays maximized. It
   /// always returns true, which tells WndProc and the filter that the message was handled.
   /// </summary>
   public bool DoShowNormal()
   {
     if(this.WindowState == FormWindowState.Minimized)
       this.WindowState = FormWindowState.Normal;
     this.Activate();
     return true;
   }

   /// <summary>
   /// Any exception during control creation turns into a false result, and controls built before
   /// the failure stay in place. The attribute lets the catch also see corrupted-state exceptions
   /// on .NET Framework.
   /// </summary>
   [HandleProcessCorruptedStateExceptions]
   public bool LSInitializeComponent()
   {
     bool lbRet = true;
     try
     {
       this.InitializeComponent();
     }
     catch
     {
       lbRet = false;
     }
     return lbRet;
   }

   /// <summary>
   /// The 50 ms timer defers the startup work until the form has been displayed.
   /// </summary>
   private void TfrmDoCaller_Shown(object sender, EventArgs e)
   {
     this.tmrStartUp.Enabled = true;
   }

   private unsafe void tmrStartUp_Tick(object sender, EventArgs e)
   {
     // The timer is switched off first, so this body runs once per Shown.
     this.tmrStartUp.Enabled = false;
     this.tbbtnReg.Visible = !Module1.FLS_IS_FREEWARE_COMMERCIAL_REGOK(this.m_pLSOwner, this.m_pProductID, true);
     // The password starts masked, so the button offers the plain-text view.
     this.toolTip.SetToolTip(btnPasswortSichtbar, new String(Module1.XLS_TXT_PW_IN_PLAIN(this.m_pLSOwner)));
     this.edtUsername.Focus();
   }

   /// <summary>
   /// Stopping both timers here means no tick runs once closing has begun.
   /// </summary>
   private void TfrmDoCaller_FormClosing(object sender, FormClosingEventArgs e)
   {
     this.tmrStartUp.Enabled = false;
     this.tmrTopMost.Enabled = false;
     this.m_bGlobalAbort = true;
   }

   private void TfrmDoCaller_Load(object sender, EventArgs e)
   {
     this.BackColor = this.m_BackColor;
     this.TransparencyKey = this.BackColor;
   }

   /// <summary>
   /// Enter moves to the next field that is both enabled and visible, in the order username,
   /// password, domain, and submits when none is left. For example, if only the domain box is
   /// hidden, Enter in the password box submits.
   /// </summary>
   private void edtUsername_KeyDown(object sender, KeyEventArgs e)
   {
     if(e != null && e.KeyCode == Keys.Enter)
     {
       if(this.edtPassword.Enabled && this.edtPassword.Visible)
         this.edtPassword.Focus();
       else if(this.edtDomain.Enabled && this.edtDomain.Visible)
         this.edtDomain.Focus();
       else
         this.btnAnlegen_Click(sender, null);
     }
     else if(e != null && e.KeyCode == Keys.Escape)
       this.btnClose_Click(sender, null);
   }

   /// <summary>
   /// Marking the Enter character handled keeps it from the text box, since KeyDown has already
   /// acted on that key.
   /// </summary>
   private void edtUsername_KeyPress(object sender, KeyPressEventArgs e)
   {
     if(e != null && e.KeyChar == '\r')
       e.Handled = true;
   }

   /// <summary>
   /// Follows the same Enter chain as the username box, starting after the password field.
   /// </summary>
   private void edtPassword_KeyDown(object sender, KeyEventArgs e)
   {
     if(e != null && e.KeyCode == Keys.Enter)
     {
       if(this.edtDomain.Enabled && this.edtDomain.Visible)
         this.edtDomain.Focus();
       else
         this.btnAnlegen_Click(sender, null);
     }
     else if(e != null && e.KeyCode == Keys.Escape)
       this.btnClose_Click(sender, null);
   }

   private void edtPassword_KeyPress(object sender, KeyPressEventArgs e)
   {
     if(e != null && e.KeyChar == '\r')
       e.Handled = true;
   }

   /// <summary>
   /// The domain box is the last field, so Enter always submits from here.
   /// </summary>
   private void edtDomain_KeyDown(object sender, KeyEventArgs e)
   {
     if(e != null && e.KeyCode == Keys.Enter)
       this.btnAnlegen_Click(sender, null);
     else if(e != null && e.KeyCode == Keys.Escape)
       this.btnClose_Click(sender, null);
   }

   private void edtDomain_KeyPress(object sender, KeyPressEventArgs e)
   {
     if(e != null && e.KeyChar == '\r')
       e.Handled = true;
   }

   /// <summary>
   /// A PasswordChar of '\0' shows the text in plain form. The tooltip always names the action the
   /// next click will take. Any mask character other than '*' is handled like '*' and switches the
   /// box to plain text.
   /// </summary>
   private unsafe void btnPasswortSichtbar_Click(object sender, EventArgs e)
   {
     switch(this.edtPassword.PasswordChar)
     {
       case '\0':
         this.edtPassword.PasswordChar = '*';
         this.toolTip.SetToolTip(btnPasswortSichtbar, new String(Module1.XLS_TXT_PW_IN_PLAIN(this.m_pLSOwner)));
         break;
       case '*':
         this.edtPassword.PasswordChar = '\0';
         this.toolTip.SetToolTip(btnPasswortSichtbar, new String(Module1.XLS_TXT_PW_HIDE(this.m_pLSOwner)));
         break;
       default:
         this.edtPassword.PasswordChar = '\0';
         this.toolTip.SetToolTip(btnPasswortSichtbar, new String(Module1.XLS_TXT_PW_HIDE(this.m_pLSOwner)));
         break;
     }
     this.edtPassword.Focus();
   }

   /// <summary>
   /// Starts the Windows On-Screen Keyboard; if Process.Start throws, the exception is not caught
   /// here.
   /// </summary>
   private void btnExtKeybd_Click(object sender, EventArgs e)
   {
     System.Diagnostics.Process.Start("osk.exe");
     // As after the show-password toggle, typing continues in the password box.
     this.edtPassword.Focus();
   }

   private void btnClose_Click(object sender, EventArgs e)
   {
     Close();
   }

   /// <summary>
   /// lnResult holds the code of whichever call ran last. If the account is created but adding it
   /// to the group fails, the bar stays at 50, the label shows the group error, the form stays
   /// open, and the account remains. With the box unchecked, a successful NetUserAdd goes straight
   /// to 100.
   /// </summary>
   private void btnAnlegen_Click(object sender, EventArgs e)
   {
     int lnResult;
     // The account store judges the fields; the progress bar shows the step reached: half with the
     // account, full once it is also in the administrators' group where that is asked for.
     this.progressBar.Value = 0;
     lnResult = NetApi32.NetUserAdd(this.edtDomain.Text, this.edtUsername.Text, this.edtPassword.Text);
     if(lnResult == NetApi32.NERR_Success)
     {
       this.progressBar.Value = 50;
       if(this.checkBoxAdminGroup.Checked)
         lnResult = NetApi32.NetLocalGroupAddMembers(this.edtDomain.Text, "Administratoren", this.edtUsername.Text);
     }
     if(lnResult == NetApi32.NERR_Success)
     {
       this.progressBar.Value = 100;
       // The OK result is what a ShowDialog caller sees as success.
       this.DialogResult = DialogResult.OK;
       Close();
     }
     else
       this.lblInfo.Text = String.Format("Das Konto wurde nicht angelegt (Fehler {0}).", lnResult);
   }

   /// <summary>
   /// The header panel, the tool strip and the title label all share this handler and the move
   /// handler.
   /// </summary>
   private void pnlInfoHeader_MouseDown(object sender, MouseEventArgs e)
   {
     if(e != null && e.Button == MouseButtons.Left)
     {
       this.m_LocPoint = e.Location;
       this.m_bLocPointValid = true;
     }
   }

   /// <summary>
   /// Because the window follows the pointer, e.Location returns close to m_LocPoint after each
   /// step. For example, a press at (10,5) followed by a move to (14,5) shifts Left by 4, and the
   /// next move is measured from (10,5) again.
   /// </summary>
   private void pnlInfoHeader_MouseMove(object sender, MouseEventArgs e)
   {
     if(this.m_bLocPointValid && e != null && e.Button == MouseButtons.Left)
     {
       this.Left = this.Left + (e.Location.X - this.m_LocPoint.X);
       this.Top = this.Top + (e.Location.Y - this.m_LocPoint.Y);
     }
   }

   private unsafe void toolStripButtonSpenden_Click(object sender, EventArgs e)
   {
     // The button is disabled while ShowDonationPage runs so repeated clicks cannot start it twice.
     this.toolStripButtonSpenden.Enabled = false;
     Module1.ShowDonationPage(this.m_pLSOwner, null, Module1.XLS_PROGRAM_NAME(this.m_pLSOwner, null, false), true, false);
     this.toolStripButtonSpenden.Enabled = true;
   }

   /// <summary>
   /// These handlers pass the owner pointer on to Module1 and keep no state of their own.
   /// </summary>
   private unsafe void btnHomepage_Click(object sender, EventArgs e)
   {
     Module1.ShowWebPage(this.m_pLSOwner, null, true);
   }

   private unsafe void toolStripButtonAbout_Click(object sender, EventArgs e)
   {
     Module1.ShowAboutBox(this.m_pLSOwner, null, Module1.XLS_TXT_BZN_ADDUSER(this.m_pLSOwner), false);
   }

   private unsafe void btnShop_Click(object sender, EventArgs e)
   {
     Module1.ShowWebPage(this.m_pLSOwner, Module1.XLS_TXT_REGISTRATIONSPAGE(this.m_pLSOwner, null), false);
   }

   private unsafe void toolStripButtonDSGVO_Click(object sender, EventArgs e)
   {
     Module1.ShowWebPage(this.m_pLSOwner, Module1.XLS_TXT_DSGVOPAGE(this.m_pLSOwner, null), false);
   }

   private unsafe void tbbtnReg_Click(object sender, EventArgs e)
   {
     Module1.jfx(this.m_pLSOwner, null, true);
     // Registration button stays visible only while the product is not registered, checked again
     // after jfx completes.
     this.tbbtnReg.Visible = !Module1.FLS_IS_FREEWARE_COMMERCIAL_REGOK(this.m_pLSOwner, this.m_pProductID, true);
     // Once the registration dialog has run, the About and donation buttons are shown whatever the
     // result was.
     this.toolStripButtonAbout.Visible = true;
     this.toolStripButtonSpenden.Visible = true;
   }
   #endregion
 }
}
