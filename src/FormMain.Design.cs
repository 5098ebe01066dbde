/*
 * Builds the main window's controls: a main menu and a picture-box context menu whose items share
 * the same click handlers, a camera selector, warning and info labels, a stretched picture box
 * that also receives tap and swipe events, and the polling timer. Dispose releases the designer
 * component container before the base form.
 */
namespace MisaLin 
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuAction;
        private System.Windows.Forms.PictureBox pBox;
        private System.Windows.Forms.MenuItem menuMenu;
        private System.Windows.Forms.Label lbSource;
        private System.Windows.Forms.ComboBox cbSource;
        private System.Windows.Forms.MenuItem menuSett;
        private System.Windows.Forms.MenuItem menuFScreen;
        private System.Windows.Forms.MenuItem menuAbout;
        private System.Windows.Forms.MenuItem menuShot;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lbWarn;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuExit;
        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.ContextMenu contextMenuMain;
        private System.Windows.Forms.MenuItem menuCtUpdate;
        private System.Windows.Forms.MenuItem menuCtFScreen;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuCtAction;
        private System.Windows.Forms.MenuItem menuCtExit;
        private System.Windows.Forms.MenuItem menuCtShot;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The context menu's Update item runs timer1_Tick directly, and both Load and Resize run
        /// FormMain_Resize, so layout is computed once at start. Full screen, snapshot and update
        /// begin disabled until a frame is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuAction = new System.Windows.Forms.MenuItem();
            this.menuMenu = new System.Windows.Forms.MenuItem();
            this.menuSett = new System.Windows.Forms.MenuItem();
            this.menuFScreen = new System.Windows.Forms.MenuItem();
            this.menuShot = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.lbSource = new System.Windows.Forms.Label();
            this.cbSource = new System.Windows.Forms.ComboBox();
            this.timer1 = new System.Windows.Forms.Timer();
            this.lbWarn = new System.Windows.Forms.Label();
            this.lbInfo = new System.Windows.Forms.Label();
            this.pBox = new System.Windows.Forms.PictureBox();
            this.contextMenuMain = new System.Windows.Forms.ContextMenu();
            this.menuCtAction = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuCtUpdate = new System.Windows.Forms.MenuItem();
            this.menuCtFScreen = new System.Windows.Forms.MenuItem();
            this.menuCtShot = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuCtExit = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuAction);
            this.mainMenu1.MenuItems.Add(this.menuMenu);
            // 
            // menuAction
            // 
            this.menuAction.Text = "Start";
            this.menuAction.Click += new System.EventHandler(this.menuAction_Click);
            // 
            // menuMenu
            // 
            this.menuMenu.MenuItems.Add(this.menuSett);
            this.menuMenu.MenuItems.Add(this.menuFScreen);
            this.menuMenu.MenuItems.Add(this.menuShot);
            this.menuMenu.MenuItems.Add(this.menuItem9);
            this.menuMenu.MenuItems.Add(this.menuAbout);
            this.menuMenu.MenuItems.Add(this.menuItem1);
            this.menuMenu.MenuItems.Add(this.menuExit);
            this.menuMenu.Text = "Menu";
            // 
            // menuSett
            // 
            this.menuSett.Text = "Settings ...";
            this.menuSett.Click += new System.EventHandler(this.menuSett_Click);
            // 
            // menuFScreen
            // 
            this.menuFScreen.Enabled = false;
            this.menuFScreen.Text = "Full Screen";
            this.menuFScreen.Click += new System.EventHandler(this.menuFScreen_Click);
            // 
            // menuShot
            // 
            this.menuShot.Enabled = false;
            this.menuShot.Text = "Snapshot";
            this.menuShot.Click += new System.EventHandler(this.menuShot_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Text = "-";
            // 
            // menuAbout
            // 
            this.menuAbout.Text = "About";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "-";
            // 
            // menuExit
            // 
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // lbSource
            // 
            this.lbSource.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbSource.Location = new System.Drawing.Point(3, 10);
            this.lbSource.Name = "lbSource";
            this.lbSource.Size = new System.Drawing.Size(61, 20);
            this.lbSource.Text = "Camera:";
            // 
            // cbSource
            // 
            this.cbSource.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbSource.Location = new System.Drawing.Point(56, 8);
            this.cbSource.Name = "cbSource";
            this.cbSource.Size = new System.Drawing.Size(181, 22);
            this.cbSource.TabIndex = 7;
            this.cbSource.SelectedIndexChanged += new System.EventHandler(this.cbSource_SelectedIndexChanged);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lbWarn
            // 
            this.lbWarn.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lbWarn.ForeColor = System.Drawing.Color.DarkRed;
            this.lbWarn.Location = new System.Drawing.Point(11, 170);
            this.lbWarn.Name = "lbWarn";
            this.lbWarn.Size = new System.Drawing.Size(216, 31);
            this.lbWarn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbWarn.Visible = false;
            // 
            // lbInfo
            // 
            this.lbInfo.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.lbInfo.Enabled = false;
            this.lbInfo.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lbInfo.Location = new System.Drawing.Point(3, 222);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(234, 12);
            // 
            // pBox
            // 
            this.pBox.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pBox.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.pBox.ContextMenu = this.contextMenuMain;
            this.pBox.Location = new System.Drawing.Point(0, 38);
            this.pBox.Name = "pBox";
            this.pBox.Size = new System.Drawing.Size(240, 180);
            this.pBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pBox.DoubleClick += new System.EventHandler(this.pBox_DoubleClick);
            this.pBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pBox_MouseMove);
            this.pBox.Click += new System.EventHandler(this.pBox_Click);
            this.pBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseDown);
            this.pBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormMain_MouseUp);
            // 
            // contextMenuMain
            // 
            this.contextMenuMain.MenuItems.Add(this.menuCtAction);
            this.contextMenuMain.MenuItems.Add(this.menuItem3);
            this.contextMenuMain.MenuItems.Add(this.menuCtUpdate);
            this.contextMenuMain.MenuItems.Add(this.menuCtFScreen);
            this.contextMenuMain.MenuItems.Add(this.menuCtShot);
            this.contextMenuMain.MenuItems.Add(this.menuItem4);
            this.contextMenuMain.MenuItems.Add(this.menuCtExit);
            // 
            // menuCtAction
            // 
            this.menuCtAction.Text = "Start";
            this.menuCtAction.Click += new System.EventHandler(this.menuAction_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // menuCtUpdate
            // 
            this.menuCtUpdate.Enabled = false;
            this.menuCtUpdate.Text = "Update";
            this.menuCtUpdate.Click += new System.EventHandler(this.timer1_Tick);
            // 
            // menuCtFScreen
            // 
            this.menuCtFScreen.Enabled = false;
            this.menuCtFScreen.Text = "Full Screen";
            this.menuCtFScreen.Click += new System.EventHandler(this.menuFScreen_Click);
            // 
            // menuCtShot
            // 
            this.menuCtShot.Enabled = false;
            this.menuCtShot.Text = "Snapshot";
            this.menuCtShot.Click += new System.EventHandler(this.menuShot_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "-";
            // 
            // menuCtExit
            // 
            this.menuCtExit.Text = "Exit";
            this.menuCtExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ContextMenu = this.contextMenuMain;
            this.Controls.Add(this.lbWarn);
            this.Controls.Add(this.pBox);
            this.Controls.Add(this.cbSource);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.lbSource);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.Name = "FormMain";
            this.Text = "RC Camera";
            this.Load += new System.EventHandler(this.FormMain_Resize);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormMain_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
