/*
 * Builds the settings dialog: a menu bar with OK and a Menu submenu (New, Delete, a separator,
 * Cancel), and a tab control filling the form with Cameras, Profiles and Options pages. The
 * Cameras and Profiles pages each put a selector combo at the top and labelled input rows below
 * it, 24 pixels apart. The menu clicks and both selector combos are wired to handlers in the other
 * part of FormSett, which fills and reads these controls.
 */
namespace MisaLin 
{
    partial class FormSett
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuOK;
        private System.Windows.Forms.MenuItem menuMenu;
        private System.Windows.Forms.MenuItem menuNew;
        private System.Windows.Forms.MenuItem menuDel;
        /// <summary>
        /// Its text "-" makes it a separator between Delete and Cancel.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuCancel;
        /// <summary>
        /// FormSett compares SelectedTab with these page fields to decide what New and Delete act
        /// on.
        /// </summary>
        private System.Windows.Forms.TabControl tabSett;
        private System.Windows.Forms.TabPage tabCameras;
        private System.Windows.Forms.TabPage tabProfiles;
        private System.Windows.Forms.TabPage tabOptions;
        private System.Windows.Forms.ComboBox cbCameras;
        private System.Windows.Forms.ComboBox cbProfiles;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label lbSource;
        private System.Windows.Forms.TextBox tbSource;
        private System.Windows.Forms.Label lbPort;
        private System.Windows.Forms.NumericUpDown nudPort;
        private System.Windows.Forms.Label lbLogin;
        private System.Windows.Forms.TextBox tbLogin;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lbRefresh;
        private System.Windows.Forms.NumericUpDown nudRefresh;
        private System.Windows.Forms.Label lbPName;
        private System.Windows.Forms.TextBox tbPName;
        private System.Windows.Forms.CheckBox chkHTTP10;
        private System.Windows.Forms.Label lbGetInfo;
        private System.Windows.Forms.TextBox tbGetInfo;
        private System.Windows.Forms.Label lbInfoField;
        private System.Windows.Forms.TextBox tbInfoField;
        private System.Windows.Forms.Label lbGetImage;
        private System.Windows.Forms.TextBox tbGetImage;
        private System.Windows.Forms.CheckBox chkPTZ;
        private System.Windows.Forms.Label lbPTZLeft;
        private System.Windows.Forms.TextBox tbPTZLeft;
        private System.Windows.Forms.Label lbPTZRight;
        private System.Windows.Forms.TextBox tbPTZRight;
        private System.Windows.Forms.Label lbPTZUp;
        private System.Windows.Forms.TextBox tbPTZUp;
        private System.Windows.Forms.Label lbPTZDown;
        private System.Windows.Forms.TextBox tbPTZDown;
        private System.Windows.Forms.Label lbPTZHome;
        private System.Windows.Forms.TextBox tbPTZHome;
        private System.Windows.Forms.Label lbPTZZoomIn;
        private System.Windows.Forms.TextBox tbPTZZoomIn;
        private System.Windows.Forms.Label lbPTZZoomOut;
        private System.Windows.Forms.TextBox tbPTZZoomOut;
        private System.Windows.Forms.Label lbSnapshot;
        private System.Windows.Forms.TextBox tbSnapshot;
        private System.Windows.Forms.CheckBox chkHideInfo;

        /// <summary>
        /// Releases the component container only on explicit disposal, then lets Form dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is held off with SuspendLayout while properties are set. The Profiles page
        /// scrolls because its last row reaches y 339, past the 268-pixel client height. nudPort
        /// caps at 65535 and nudRefresh at 86400 seconds, one day, and both keep the default
        /// minimum of 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuOK = new System.Windows.Forms.MenuItem();
            this.menuMenu = new System.Windows.Forms.MenuItem();
            this.menuNew = new System.Windows.Forms.MenuItem();
            this.menuDel = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuCancel = new System.Windows.Forms.MenuItem();
            this.tabSett = new System.Windows.Forms.TabControl();
            this.tabCameras = new System.Windows.Forms.TabPage();
            this.tabProfiles = new System.Windows.Forms.TabPage();
            this.tabOptions = new System.Windows.Forms.TabPage();
            this.cbCameras = new System.Windows.Forms.ComboBox();
            this.cbProfiles = new System.Windows.Forms.ComboBox();
            this.lbName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbType = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.lbSource = new System.Windows.Forms.Label();
            this.tbSource = new System.Windows.Forms.TextBox();
            this.lbPort = new System.Windows.Forms.Label();
            this.nudPort = new System.Windows.Forms.NumericUpDown();
            this.lbLogin = new System.Windows.Forms.Label();
            this.tbLogin = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lbRefresh = new System.Windows.Forms.Label();
            this.nudRefresh = new System.Windows.Forms.NumericUpDown();
            this.lbPName = new System.Windows.Forms.Label();
            this.tbPName = new System.Windows.Forms.TextBox();
            this.chkHTTP10 = new System.Windows.Forms.CheckBox();
            this.lbGetInfo = new System.Windows.Forms.Label();
            this.tbGetInfo = new System.Windows.Forms.TextBox();
            this.lbInfoField = new System.Windows.Forms.Label();
            this.tbInfoField = new System.Windows.Forms.TextBox();
            this.lbGetImage = new System.Windows.Forms.Label();
            this.tbGetImage = new System.Windows.Forms.TextBox();
            this.chkPTZ = new System.Windows.Forms.CheckBox();
            this.lbPTZLeft = new System.Windows.Forms.Label();
            this.tbPTZLeft = new System.Windows.Forms.TextBox();
            this.lbPTZRight = new System.Windows.Forms.Label();
            this.tbPTZRight = new System.Windows.Forms.TextBox();
            this.lbPTZUp = new System.Windows.Forms.Label();
            this.tbPTZUp = new System.Windows.Forms.TextBox();
            this.lbPTZDown = new System.Windows.Forms.Label();
            this.tbPTZDown = new System.Windows.Forms.TextBox();
            this.lbPTZHome = new System.Windows.Forms.Label();
            this.tbPTZHome = new System.Windows.Forms.TextBox();
            this.lbPTZZoomIn = new System.Windows.Forms.Label();
            this.tbPTZZoomIn = new System.Windows.Forms.TextBox();
            this.lbPTZZoomOut = new System.Windows.Forms.Label();
            this.tbPTZZoomOut = new System.Windows.Forms.TextBox();
            this.lbSnapshot = new System.Windows.Forms.Label();
            this.tbSnapshot = new System.Windows.Forms.TextBox();
            this.chkHideInfo = new System.Windows.Forms.CheckBox();
            this.tabSett.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuOK);
            this.mainMenu1.MenuItems.Add(this.menuMenu);
            // 
            // menuOK
            // 
            this.menuOK.Text = "OK";
            this.menuOK.Click += new System.EventHandler(this.menuOK_Click);
            // 
            // menuMenu
            // 
            this.menuMenu.MenuItems.Add(this.menuNew);
            this.menuMenu.MenuItems.Add(this.menuDel);
            this.menuMenu.MenuItems.Add(this.menuItem1);
            this.menuMenu.MenuItems.Add(this.menuCancel);
            this.menuMenu.Text = "Menu";
            // 
            // menuNew
            // 
            this.menuNew.Text = "New";
            this.menuNew.Click += new System.EventHandler(this.menuNew_Click);
            // 
            // menuDel
            // 
            this.menuDel.Text = "Delete";
            this.menuDel.Click += new System.EventHandler(this.menuDel_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // menuCancel
            // 
            this.menuCancel.Text = "Cancel";
            this.menuCancel.Click += new System.EventHandler(this.menuCancel_Click);
            // 
            // tabSett
            // 
            this.tabSett.Controls.Add(this.tabCameras);
            this.tabSett.Controls.Add(this.tabProfiles);
            this.tabSett.Controls.Add(this.tabOptions);
            this.tabSett.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSett.SelectedIndex = 0;
            // 
            // tabCameras
            // 
            this.tabCameras.Controls.Add(this.cbCameras);
            this.tabCameras.Controls.Add(this.lbName);
            this.tabCameras.Controls.Add(this.tbName);
            this.tabCameras.Controls.Add(this.lbType);
            this.tabCameras.Controls.Add(this.cbType);
            this.tabCameras.Controls.Add(this.lbSource);
            this.tabCameras.Controls.Add(this.tbSource);
            this.tabCameras.Controls.Add(this.lbPort);
            this.tabCameras.Controls.Add(this.nudPort);
            this.tabCameras.Controls.Add(this.lbLogin);
            this.tabCameras.Controls.Add(this.tbLogin);
            this.tabCameras.Controls.Add(this.lbPassword);
            this.tabCameras.Controls.Add(this.tbPassword);
            this.tabCameras.Controls.Add(this.lbRefresh);
            this.tabCameras.Controls.Add(this.nudRefresh);
            this.tabCameras.Text = "Cameras";
            // 
            // cbCameras
            // 
            this.cbCameras.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCameras.Location = new System.Drawing.Point(3, 3);
            this.cbCameras.Size = new System.Drawing.Size(210, 22);
            this.cbCameras.SelectedIndexChanged += new System.EventHandler(this.cbCameras_SelectedIndexChanged);
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(3, 32);
            this.lbName.Size = new System.Drawing.Size(80, 20);
            this.lbName.Text = "Name:";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(86, 30);
            this.tbName.Size = new System.Drawing.Size(127, 21);
            // 
            // lbType
            // 
            this.lbType.Location = new System.Drawing.Point(3, 56);
            this.lbType.Size = new System.Drawing.Size(80, 20);
            this.lbType.Text = "Profile:";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.Location = new System.Drawing.Point(86, 54);
            this.cbType.Size = new System.Drawing.Size(127, 21);
            // 
            // lbSource
            // 
            this.lbSource.Location = new System.Drawing.Point(3, 80);
            this.lbSource.Size = new System.Drawing.Size(80, 20);
            this.lbSource.Text = "Source:";
            // 
            // tbSource
            // 
            this.tbSource.Location = new System.Drawing.Point(86, 78);
            this.tbSource.Size = new System.Drawing.Size(127, 21);
            // 
            // lbPort
            // 
            this.lbPort.Location = new System.Drawing.Point(3, 104);
            this.lbPort.Size = new System.Drawing.Size(80, 20);
            this.lbPort.Text = "Port:";
            // 
            // nudPort
            // 
            this.nudPort.Maximum = new decimal(65535);
            this.nudPort.Location = new System.Drawing.Point(86, 102);
            this.nudPort.Size = new System.Drawing.Size(127, 21);
            // 
            // lbLogin
            // 
            this.lbLogin.Location = new System.Drawing.Point(3, 128);
            this.lbLogin.Size = new System.Drawing.Size(80, 20);
            this.lbLogin.Text = "Login name:";
            // 
            // tbLogin
            // 
            this.tbLogin.Location = new System.Drawing.Point(86, 126);
            this.tbLogin.Size = new System.Drawing.Size(127, 21);
            // 
            // lbPassword
            // 
            this.lbPassword.Location = new System.Drawing.Point(3, 152);
            this.lbPassword.Size = new System.Drawing.Size(80, 20);
            this.lbPassword.Text = "Password:";
            // 
            // tbPassword
            // 
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Location = new System.Drawing.Point(86, 150);
            this.tbPassword.Size = new System.Drawing.Size(127, 21);
            // 
            // lbRefresh
            // 
            this.lbRefresh.Location = new System.Drawing.Point(3, 176);
            this.lbRefresh.Size = new System.Drawing.Size(80, 20);
            this.lbRefresh.Text = "Refresh (s):";
            // 
            // nudRefresh
            // 
            this.nudRefresh.Maximum = new decimal(86400);
            this.nudRefresh.Location = new System.Drawing.Point(86, 174);
            this.nudRefresh.Size = new System.Drawing.Size(127, 21);
            // 
            // tabProfiles
            // 
            this.tabProfiles.Controls.Add(this.cbProfiles);
            this.tabProfiles.Controls.Add(this.lbPName);
            this.tabProfiles.Controls.Add(this.tbPName);
            this.tabProfiles.Controls.Add(this.chkHTTP10);
            this.tabProfiles.Controls.Add(this.lbGetInfo);
            this.tabProfiles.Controls.Add(this.tbGetInfo);
            this.tabProfiles.Controls.Add(this.lbInfoField);
            this.tabProfiles.Controls.Add(this.tbInfoField);
            this.tabProfiles.Controls.Add(this.lbGetImage);
            this.tabProfiles.Controls.Add(this.tbGetImage);
            this.tabProfiles.Controls.Add(this.chkPTZ);
            this.tabProfiles.Controls.Add(this.lbPTZLeft);
            this.tabProfiles.Controls.Add(this.tbPTZLeft);
            this.tabProfiles.Controls.Add(this.lbPTZRight);
            this.tabProfiles.Controls.Add(this.tbPTZRight);
            this.tabProfiles.Controls.Add(this.lbPTZUp);
            this.tabProfiles.Controls.Add(this.tbPTZUp);
            this.tabProfiles.Controls.Add(this.lbPTZDown);
            this.tabProfiles.Controls.Add(this.tbPTZDown);
            this.tabProfiles.Controls.Add(this.lbPTZHome);
            this.tabProfiles.Controls.Add(this.tbPTZHome);
            this.tabProfiles.Controls.Add(this.lbPTZZoomIn);
            this.tabProfiles.Controls.Add(this.tbPTZZoomIn);
            this.tabProfiles.Controls.Add(this.lbPTZZoomOut);
            this.tabProfiles.Controls.Add(this.tbPTZZoomOut);
            this.tabProfiles.AutoScroll = true;
            this.tabProfiles.Text = "Profiles";
            // 
            // cbProfiles
            // 
            this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProfiles.Location = new System.Drawing.Point(3, 3);
            this.cbProfiles.Size = new System.Drawing.Size(210, 22);
            this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
            // 
            // lbPName
            // 
            this.lbPName.Location = new System.Drawing.Point(3, 32);
            this.lbPName.Size = new System.Drawing.Size(80, 20);
            this.lbPName.Text = "Name:";
            // 
            // tbPName
            // 
            this.tbPName.Location = new System.Drawing.Point(86, 30);
            this.tbPName.Size = new System.Drawing.Size(127, 21);
            // 
            // chkHTTP10
            // 
            this.chkHTTP10.Location = new System.Drawing.Point(3, 54);
            this.chkHTTP10.Size = new System.Drawing.Size(210, 20);
            this.chkHTTP10.Text = "HTTP/1.0";
            // 
            // lbGetInfo
            // 
            this.lbGetInfo.Location = new System.Drawing.Point(3, 80);
            this.lbGetInfo.Size = new System.Drawing.Size(80, 20);
            this.lbGetInfo.Text = "cmdGetInfo:";
            // 
            // tbGetInfo
            // 
            this.tbGetInfo.Location = new System.Drawing.Point(86, 78);
            this.tbGetInfo.Size = new System.Drawing.Size(127, 21);
            // 
            // lbInfoField
            // 
            this.lbInfoField.Location = new System.Drawing.Point(3, 104);
            this.lbInfoField.Size = new System.Drawing.Size(80, 20);
            this.lbInfoField.Text = "Info field:";
            // 
            // tbInfoField
            // 
            this.tbInfoField.Location = new System.Drawing.Point(86, 102);
            this.tbInfoField.Size = new System.Drawing.Size(127, 21);
            // 
            // lbGetImage
            // 
            this.lbGetImage.Location = new System.Drawing.Point(3, 128);
            this.lbGetImage.Size = new System.Drawing.Size(80, 20);
            this.lbGetImage.Text = "cmdGetImage:";
            // 
            // tbGetImage
            // 
            this.tbGetImage.Location = new System.Drawing.Point(86, 126);
            this.tbGetImage.Size = new System.Drawing.Size(127, 21);
            // 
            // chkPTZ
            // 
            this.chkPTZ.Location = new System.Drawing.Point(3, 150);
            this.chkPTZ.Size = new System.Drawing.Size(210, 20);
            this.chkPTZ.Text = "Use PTZ commands";
            // 
            // lbPTZLeft
            // 
            this.lbPTZLeft.Location = new System.Drawing.Point(3, 176);
            this.lbPTZLeft.Size = new System.Drawing.Size(80, 20);
            this.lbPTZLeft.Text = "PTZ left:";
            // 
            // tbPTZLeft
            // 
            this.tbPTZLeft.Location = new System.Drawing.Point(86, 174);
            this.tbPTZLeft.Size = new System.Drawing.Size(127, 21);
            // 
            // lbPTZRight
            // 
            this.lbPTZRight.Location = new System.Drawing.Point(3, 200);
            this.lbPTZRight.Size = new System.Drawing.Size(80, 20);
            this.lbPTZRight.Text = "PTZ right:";
            // 
            // tbPTZRight
            // 
            this.tbPTZRight.Location = new System.Drawing.Point(86, 198);
            this.tbPTZRight.Size = new System.Drawing.Size(127, 21);
            // 
            // lbPTZUp
            // 
            this.lbPTZUp.Location = new System.Drawing.Point(3, 224);
            this.lbPTZUp.Size = new System.Drawing.Size(80, 20);
            this.lbPTZUp.Text = "PTZ up:";
            // 
            // tbPTZUp
            // 
            this.tbPTZUp.Location = new System.Drawing.Point(86, 222);
            this.tbPTZUp.Size = new System.Drawing.Size(127, 21);
            // 
            // lbPTZDown
            // 
            this.lbPTZDown.Location = new System.Drawing.Point(3, 248);
            this.lbPTZDown.Size = new System.Drawing.Size(80, 20);
            this.lbPTZDown.Text = "PTZ down:";
            // 
            // tbPTZDown
            // 
            this.tbPTZDown.Location = new System.Drawing.Point(86, 246);
            this.tbPTZDown.Size = new System.Drawing.Size(127, 21);
            // 
            // lbPTZHome
            // 
            this.lbPTZHome.Location = new System.Drawing.Point(3, 272);
            this.lbPTZHome.Size = new System.Drawing.Size(80, 20);
            this.lbPTZHome.Text = "PTZ home:";
            // 
            // tbPTZHome
            // 
            this.tbPTZHome.Location = new System.Drawing.Point(86, 270);
            this.tbPTZHome.Size = new System.Drawing.Size(127, 21);
            // 
            // lbPTZZoomIn
            // 
            this.lbPTZZoomIn.Location = new System.Drawing.Point(3, 296);
            this.lbPTZZoomIn.Size = new System.Drawing.Size(80, 20);
            this.lbPTZZoomIn.Text = "Zoom in:";
            // 
            // tbPTZZoomIn
            // 
            this.tbPTZZoomIn.Location = new System.Drawing.Point(86, 294);
            this.tbPTZZoomIn.Size = new System.Drawing.Size(127, 21);
            // 
            // lbPTZZoomOut
            // 
            this.lbPTZZoomOut.Location = new System.Drawing.Point(3, 320);
            this.lbPTZZoomOut.Size = new System.Drawing.Size(80, 20);
            this.lbPTZZoomOut.Text = "Zoom out:";
            // 
            // tbPTZZoomOut
            // 
            this.tbPTZZoomOut.Location = new System.Drawing.Point(86, 318);
            this.tbPTZZoomOut.Size = new System.Drawing.Size(127, 21);
            // 
            // tabOptions
            // 
            this.tabOptions.Controls.Add(this.lbSnapshot);
            this.tabOptions.Controls.Add(this.tbSnapshot);
            this.tabOptions.Controls.Add(this.chkHideInfo);
            this.tabOptions.Text = "Options";
            // 
            // lbSnapshot
            // 
            this.lbSnapshot.Location = new System.Drawing.Point(3, 5);
            this.lbSnapshot.Size = new System.Drawing.Size(210, 20);
            this.lbSnapshot.Text = "Snapshot folder:";
            // 
            // tbSnapshot
            // 
            this.tbSnapshot.Location = new System.Drawing.Point(3, 27);
            this.tbSnapshot.Size = new System.Drawing.Size(210, 21);
            // 
            // chkHideInfo
            // 
            this.chkHideInfo.Location = new System.Drawing.Point(3, 51);
            this.chkHideInfo.Size = new System.Drawing.Size(210, 20);
            this.chkHideInfo.Text = "Hide info";
            // 
            // FormSett
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tabSett);
            this.Menu = this.mainMenu1;
            this.Name = "FormSett";
            this.Text = "RC Camera settings";
            this.tabSett.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
