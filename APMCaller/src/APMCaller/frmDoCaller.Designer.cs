using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;

namespace APMCaller
{
 public partial class TfrmDoCaller
 {
   private TextBox edtUsername;

   private TextBox edtPassword;

   private ToolStripButton btnClose;

   private TextBox edtDomain;

   private ProgressBar progressBar;

   private CheckBox checkBoxAdminGroup;

   private ToolStripButton toolStripButtonDSGVO;

   private ToolStripButton tbbtnReg;
 }
}

namespace APMCaller
{
    public partial class TfrmDoCaller
    {
        /// <summary>
        /// Every ToolStrip item is added before its alignment is set; right-aligned items stack
        /// from the right edge in their order in the AddRange list.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TfrmDoCaller));
            components = new System.ComponentModel.Container();
            pnlInfoHeader = new System.Windows.Forms.Panel();
            toolStrip = new System.Windows.Forms.ToolStrip();
            btnClose = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            tbbtnReg = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            btnShop = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            toolStripButtonAbout = new System.Windows.Forms.ToolStripButton();
            lblTitle = new System.Windows.Forms.ToolStripLabel();
            toolStripButtonSpenden = new System.Windows.Forms.ToolStripButton();
            toolStripButtonDSGVO = new System.Windows.Forms.ToolStripButton();
            lblInfo = new System.Windows.Forms.Label();
            edtDomain = new System.Windows.Forms.TextBox();
            stDomain = new System.Windows.Forms.Label();
            edtUsername = new System.Windows.Forms.TextBox();
            stUsername = new System.Windows.Forms.Label();
            btnExtKeybd = new System.Windows.Forms.Button();
            edtPassword = new System.Windows.Forms.TextBox();
            toolTip = new System.Windows.Forms.ToolTip(components);
            btnPasswortSichtbar = new System.Windows.Forms.Button();
            stPassword = new System.Windows.Forms.Label();
            pnlInfoButton = new System.Windows.Forms.Panel();
            lblProgramName = new System.Windows.Forms.Label();
            btnCloseBtn = new System.Windows.Forms.Button();
            btnAnlegen = new System.Windows.Forms.Button();
            pnlText = new System.Windows.Forms.Panel();
            checkBoxAdminGroup = new System.Windows.Forms.CheckBox();
            progressBar = new System.Windows.Forms.ProgressBar();
            btnHomepage = new System.Windows.Forms.Button();
            tmrTopMost = new System.Windows.Forms.Timer(components);
            tmrStartUp = new System.Windows.Forms.Timer(components);
            pnlInfoHeader.SuspendLayout();
            toolStrip.SuspendLayout();
            pnlInfoButton.SuspendLayout();
            pnlText.SuspendLayout();
            SuspendLayout();
            pnlInfoHeader.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            pnlInfoHeader.Controls.Add(toolStrip);
            pnlInfoHeader.Controls.Add(lblInfo);
            resources.ApplyResources(pnlInfoHeader, "pnlInfoHeader");
            pnlInfoHeader.Name = "pnlInfoHeader";
            pnlInfoHeader.MouseDown += pnlInfoHeader_MouseDown;
            pnlInfoHeader.MouseMove += pnlInfoHeader_MouseMove;
            resources.ApplyResources(toolStrip, "toolStrip");
            toolStrip.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            toolStrip.GripMargin = new System.Windows.Forms.Padding(0);
            toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { btnClose, toolStripSeparator2, tbbtnReg, btnShop, toolStripSeparator3, toolStripButtonAbout, lblTitle, toolStripSeparator1, toolStripButtonSpenden, toolStripButtonDSGVO });
            toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            toolStrip.Name = "toolStrip";
            toolStrip.MouseDown += pnlInfoHeader_MouseDown;
            toolStrip.MouseMove += pnlInfoHeader_MouseMove;
            btnClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            btnClose.AutoToolTip = false;
            btnClose.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            btnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(btnClose, "btnClose");
            btnClose.ForeColor = System.Drawing.SystemColors.ControlLight;
            btnClose.Name = "btnClose";
            btnClose.Click += btnClose_Click;
            toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            tbbtnReg.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            tbbtnReg.BackColor = System.Drawing.Color.Transparent;
            tbbtnReg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(tbbtnReg, "tbbtnReg");
            tbbtnReg.Margin = new System.Windows.Forms.Padding(4, 1, 4, 2);
            tbbtnReg.Name = "tbbtnReg";
            tbbtnReg.Click += tbbtnReg_Click;
            btnShop.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            btnShop.BackColor = System.Drawing.Color.Transparent;
            btnShop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(btnShop, "btnShop");
            btnShop.Margin = new System.Windows.Forms.Padding(4, 1, 4, 2);
            btnShop.Name = "btnShop";
            btnShop.Click += btnShop_Click;
            toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
            toolStripButtonAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            toolStripButtonAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButtonAbout, "toolStripButtonAbout");
            toolStripButtonAbout.Name = "toolStripButtonAbout";
            toolStripButtonAbout.Click += toolStripButtonAbout_Click;
            resources.ApplyResources(lblTitle, "lblTitle");
            lblTitle.ForeColor = System.Drawing.SystemColors.ControlLight;
            lblTitle.Name = "lblTitle";
            lblTitle.MouseDown += pnlInfoHeader_MouseDown;
            lblTitle.MouseMove += pnlInfoHeader_MouseMove;
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            toolStripButtonSpenden.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButtonSpenden, "toolStripButtonSpenden");
            toolStripButtonSpenden.Name = "toolStripButtonSpenden";
            toolStripButtonSpenden.Click += toolStripButtonSpenden_Click;
            toolStripButtonDSGVO.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(toolStripButtonDSGVO, "toolStripButtonDSGVO");
            toolStripButtonDSGVO.Name = "toolStripButtonDSGVO";
            toolStripButtonDSGVO.Click += toolStripButtonDSGVO_Click;
            resources.ApplyResources(lblInfo, "lblInfo");
            lblInfo.BackColor = System.Drawing.Color.Transparent;
            lblInfo.ForeColor = System.Drawing.SystemColors.ControlLight;
            lblInfo.Name = "lblInfo";
            edtDomain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(edtDomain, "edtDomain");
            edtDomain.Name = "edtDomain";
            edtDomain.KeyDown += edtDomain_KeyDown;
            edtDomain.KeyPress += edtDomain_KeyPress;
            resources.ApplyResources(stDomain, "stDomain");
            stDomain.Name = "stDomain";
            edtUsername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(edtUsername, "edtUsername");
            edtUsername.Name = "edtUsername";
            edtUsername.KeyDown += edtUsername_KeyDown;
            edtUsername.KeyPress += edtUsername_KeyPress;
            resources.ApplyResources(stUsername, "stUsername");
            stUsername.Name = "stUsername";
            resources.ApplyResources(btnExtKeybd, "btnExtKeybd");
            btnExtKeybd.BackColor = System.Drawing.SystemColors.Control;
            btnExtKeybd.Name = "btnExtKeybd";
            btnExtKeybd.UseVisualStyleBackColor = false;
            btnExtKeybd.Click += btnExtKeybd_Click;
            edtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(edtPassword, "edtPassword");
            edtPassword.Name = "edtPassword";
            edtPassword.KeyDown += edtPassword_KeyDown;
            edtPassword.KeyPress += edtPassword_KeyPress;
            resources.ApplyResources(btnPasswortSichtbar, "btnPasswortSichtbar");
            btnPasswortSichtbar.BackColor = System.Drawing.SystemColors.Control;
            btnPasswortSichtbar.Name = "btnPasswortSichtbar";
            btnPasswortSichtbar.UseVisualStyleBackColor = false;
            btnPasswortSichtbar.Click += btnPasswortSichtbar_Click;
            resources.ApplyResources(stPassword, "stPassword");
            stPassword.Name = "stPassword";
            pnlInfoButton.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            pnlInfoButton.Controls.Add(lblProgramName);
            pnlInfoButton.Controls.Add(btnCloseBtn);
            pnlInfoButton.Controls.Add(btnAnlegen);
            resources.ApplyResources(pnlInfoButton, "pnlInfoButton");
            pnlInfoButton.Name = "pnlInfoButton";
            resources.ApplyResources(lblProgramName, "lblProgramName");
            lblProgramName.ForeColor = System.Drawing.SystemColors.ButtonFace;
            lblProgramName.Name = "lblProgramName";
            resources.ApplyResources(btnCloseBtn, "btnCloseBtn");
            btnCloseBtn.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            btnCloseBtn.ForeColor = System.Drawing.SystemColors.ControlLight;
            btnCloseBtn.Name = "btnCloseBtn";
            btnCloseBtn.UseVisualStyleBackColor = false;
            btnCloseBtn.Click += btnClose_Click;
            resources.ApplyResources(btnAnlegen, "btnAnlegen");
            btnAnlegen.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            btnAnlegen.ForeColor = System.Drawing.SystemColors.ControlLight;
            btnAnlegen.Name = "btnAnlegen";
            btnAnlegen.UseVisualStyleBackColor = false;
            btnAnlegen.Click += btnAnlegen_Click;
            pnlText.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            pnlText.Controls.Add(checkBoxAdminGroup);
            pnlText.Controls.Add(progressBar);
            pnlText.Controls.Add(btnHomepage);
            pnlText.Controls.Add(edtDomain);
            pnlText.Controls.Add(stDomain);
            pnlText.Controls.Add(edtUsername);
            pnlText.Controls.Add(stUsername);
            pnlText.Controls.Add(btnExtKeybd);
            pnlText.Controls.Add(edtPassword);
            pnlText.Controls.Add(btnPasswortSichtbar);
            pnlText.Controls.Add(stPassword);
            resources.ApplyResources(pnlText, "pnlText");
            pnlText.Name = "pnlText";
            resources.ApplyResources(checkBoxAdminGroup, "checkBoxAdminGroup");
            checkBoxAdminGroup.Name = "checkBoxAdminGroup";
            checkBoxAdminGroup.UseVisualStyleBackColor = true;
            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";
            progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            resources.ApplyResources(btnHomepage, "btnHomepage");
            btnHomepage.Name = "btnHomepage";
            btnHomepage.UseVisualStyleBackColor = true;
            btnHomepage.Click += btnHomepage_Click;
            tmrTopMost.Interval = 1000;
            tmrStartUp.Interval = 50;
            tmrStartUp.Tick += tmrStartUp_Tick;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            ControlBox = false;
            Controls.Add(pnlInfoHeader);
            Controls.Add(pnlInfoButton);
            Controls.Add(pnlText);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TfrmDoCaller";
            ShowInTaskbar = false;
            Load += TfrmDoCaller_Load;
            Shown += TfrmDoCaller_Shown;
            FormClosing += TfrmDoCaller_FormClosing;
            pnlInfoHeader.ResumeLayout(false);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            pnlInfoButton.ResumeLayout(false);
            pnlInfoButton.PerformLayout();
            pnlText.ResumeLayout(false);
            pnlText.PerformLayout();
            ResumeLayout(false);
        }
    }
}

namespace APMCaller
{
    public partial class TfrmDoCaller
    {
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // base.Dispose runs in finally, so controls are released even if DisposeComponents throws.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
    }
}
