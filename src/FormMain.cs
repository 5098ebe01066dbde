/*
 * Shows a network camera's still image in a loop and sends pan, tilt and zoom commands to it.
 * Start builds a snapshot URL from the selected camera's host, port and profile command and arms
 * timer1. Each tick runs doAction synchronously on the UI thread, and bBusy drops overlapping
 * ticks. CamMove fires a PTZ request asynchronously, waits up to DefaultTimeout, then fetches a
 * fresh frame. PTZ commands can come from image buttons, arrow keys or swipes on the picture.
 * pBoxPositions keeps the camera's aspect ratio and may rotate the picture a quarter turn in full
 * screen; bFullScreenRotatedAlready then remaps key and swipe directions.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace MisaLin
{
public partial class FormMain : Form
{
    /// <summary>
    /// Upper bound CamMove waits on a PTZ request before it fetches a new frame.
    /// </summary>
    private const int DefaultTimeout = 2000; // in milliseconds
    /// <summary>
    /// Direction codes that FormMain_MouseUp derives from a swipe and dispatches to the matching
    /// button handler.
    /// </summary>
    private const int Slide_UP = 1;
    private const int Slide_DOWN = 2;
    private const int Slide_LEFT = 3;
    private const int Slide_RIGHT = 4;

    /// <summary>
    /// Carries the tap flag and start coordinates from MouseDown through MouseMove to MouseUp;
    /// iDirection also serves as a temporary during the rotated-axis swap.
    /// </summary>
    private SlideDetector Slider;
    private bool bInAction; //is timer working
    /// <summary>
    /// Also set by CamMove, so timer ticks are skipped while a PTZ command runs; FormMain_Resize
    /// leaves the image alone while it is true.
    /// </summary>
    private bool bBusy; //is previous request processed
    private bool bBusy2; //is previous CamMove request processed
    /// <summary>
    /// Set by pBoxPositions when the full screen picture is larger rotated; doAction then rotates
    /// each incoming frame.
    /// </summary>
    private bool bFullScreenRotate;
    /// <summary>
    /// True while pBox.Image holds a rotated frame; FormMain_Resize rotates it back, and key and
    /// swipe handlers remap directions.
    /// </summary>
    private bool bFullScreenRotatedAlready;
    /// <summary>
    /// Set on Start so the first frame supplies the real aspect ratio before layout runs.
    /// </summary>
    private bool bpBoxNeedPositions = true;
    /// <summary>
    /// Raised by a double click, drag or swipe so pBox_Click skips its manual refresh.
    /// </summary>
    private bool bSkipOneClick = false;
    /// <summary>
    /// Keeps FormMain_Resize from relaying out while the menu bar is being removed or restored.
    /// </summary>
    private bool bResizeWait = false;
    /// <summary>
    /// Copied from the profile's bUsePTZCmd; decides whether zoom buttons join the side column in
    /// pBoxPositions.
    /// </summary>
    private bool bShowPTZControls = false;
    /// <summary>
    /// Width over height of the camera image; stays 4:3 until a first frame is measured.
    /// </summary>
    private float fCamImgRatio = 4.0f/3;
    private string sCamRequest;
    /// <summary>
    /// Stamp of the last successful response, used in snapshot file names.
    /// </summary>
    private DateTime tLastResponseTime;
    private HttpWebRequest CamRequest = null;
    private HttpWebResponse CamResponse = null;

    private ImageButton ibLeft;
    private ImageButton ibRight;
    private ImageButton ibUp;
    private ImageButton ibDown;
    private ImageButton ibHome;
    private ImageButton ibZoomIn;
    private ImageButton ibZoomOut;

    /// <summary>
    /// The image buttons must exist before MakecbSources runs, because it hides them through
    /// PTZcontrolsHide. InitializeComponent must run before MakecbSources, since that method fills
    /// cbSource and sets lbWarn and menuAction.
    /// </summary>
    public FormMain()
    {
        // Programm controls
        ibHome = new ImageButton();
        ibHome.Image = Resources.bHOME;
        ibHome.Click += new System.EventHandler(this.ibHome_Click);
        this.Controls.Add(ibHome);

        ibLeft = new ImageButton();
        ibLeft.Image = Resources.bLEFT;
        ibLeft.Click += new System.EventHandler(this.ibLeft_Click);
        this.Controls.Add(ibLeft);

        ibRight = new ImageButton();
        ibRight.Image = Resources.bRIGHT;
        ibRight.Click += new System.EventHandler(this.ibRight_Click);
        this.Controls.Add(ibRight);

        ibUp = new ImageButton();
        ibUp.Image = Resources.bUP;
        ibUp.Click += new System.EventHandler(this.ibUp_Click);
        this.Controls.Add(ibUp);

        ibDown = new ImageButton();
        ibDown.Image = Resources.bDOWN;
        ibDown.Click += new System.EventHandler(this.ibDown_Click);
        this.Controls.Add(ibDown);

        ibZoomIn = new ImageButton();
        ibZoomIn.Image = Resources.bPLUS;
        ibZoomIn.Click += new System.EventHandler(this.ibZoomIn_Click);
        this.Controls.Add(ibZoomIn);

        ibZoomOut = new ImageButton();
        ibZoomOut.Image = Resources.bMINUS;
        ibZoomOut.Click += new System.EventHandler(this.ibZoomOut_Click);
        this.Controls.Add(ibZoomOut);

        // Form controls
        InitializeComponent();
        this.Text = GlobalArea.cTitle;
        MakecbSources();
        // The info line stays hidden until Start shows it, unless GlobalArea.HideInfo is set.
        lbInfo.Visible = false;
    } //FormMain()

    /// <summary>
    /// Disabling all seven buttons makes PTZcontrolsSetVisible hide them as well.
    /// </summary>
    private void PTZcontrolsHide()
    {
        ibDown.Enabled = false;
        ibLeft.Enabled = false;
        ibRight.Enabled = false;
        ibUp.Enabled = false;
        ibHome.Enabled = false;
        ibZoomIn.Enabled = false;
        ibZoomOut.Enabled = false;
        PTZcontrolsSetVisible();
    } //PTZcontrolsHide()

    private void PTZcontrolsSetVisible()
    {
        // Full screen is detected by the missing menu bar, since menuFScreen_Click removes it. A
        // button shows only when windowed and enabled, and a button is enabled only when the
        // profile supplies its command.
        bool bIsfs = (this.Menu == null);

        ibDown.Visible = !bIsfs && ibDown.Enabled;
        ibLeft.Visible = !bIsfs && ibLeft.Enabled;
        ibRight.Visible = !bIsfs && ibRight.Enabled;
        ibUp.Visible = !bIsfs && ibUp.Enabled;
        ibHome.Visible = !bIsfs && ibHome.Enabled;
        ibZoomIn.Visible = !bIsfs && ibZoomIn.Enabled;
        ibZoomOut.Visible = !bIsfs && ibZoomOut.Enabled;
    } //PTZcontrolsSetVisible()

    /// <summary>
    /// Rebuilds the selector from GlobalArea.aCameras and reselects the stored camera. Any
    /// exception lands in the catch, which shows a warning and disables Start. With an empty list,
    /// for example, the index is reset to 0, and setting SelectedIndex to 0 on an empty combo box
    /// throws.
    /// </summary>
    private void MakecbSources()
    {
        PTZcontrolsHide();
        cbSource.Items.Clear();

        try
        {
            foreach (CameraItem ci in GlobalArea.aCameras)
            {
                cbSource.Items.Add(ci.Name+" ("+ci.Source+")");
            } //foreach
            
            // A stored index outside the list falls back to the first camera; with three cameras,
            // a stored 5 becomes 0.
            if (GlobalArea.ActiveSourceID<0 || 
                GlobalArea.ActiveSourceID>cbSource.Items.Count-1)
            {
                GlobalArea.ActiveSourceID=0;
            }//if

            lbWarn.Visible = false;
            menuAction.Enabled = true;
            // Raises cbSource_SelectedIndexChanged, which sets up the PTZ buttons for that camera.
            cbSource.SelectedIndex = GlobalArea.ActiveSourceID; //and show it
        }
        catch
        {
            lbWarn.Visible = true;
            lbWarn.Text = "There was no any camera defined. Please, set it up.";
            menuAction.Enabled = false;
        }
    } //MakecbSources()

    #region Form objects events

    /// <summary>
    /// Stores the chosen index, shows the profile name, and enables each PTZ button only if its
    /// command string is non-empty. Any failure, such as a TypeIndex outside aCamProfiles or a null
    /// command, hides the buttons and disables Start.
    /// </summary>
    private void cbSource_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            lbWarn.Visible = false;
            // Cleared first, so a failing profile lookup leaves the info line empty.
            lbInfo.Text = string.Empty;

            GlobalArea.ActiveSourceID = cbSource.SelectedIndex;
            lbInfo.Text = GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].Name;
            bShowPTZControls = GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].bUsePTZCmd;
            ibDown.Enabled = GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].cmdPTZDown.Length > 0;
            ibLeft.Enabled = GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].cmdPTZLeft.Length > 0;
            ibRight.Enabled = GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].cmdPTZRight.Length > 0;
            ibUp.Enabled = GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].cmdPTZUp.Length > 0;
            ibHome.Enabled = GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].cmdPTZHome.Length > 0;
            ibZoomIn.Enabled = GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].cmdPTZZoomIn.Length > 0;
            ibZoomOut.Enabled = GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].cmdPTZZoomOut.Length > 0;
            PTZcontrolsSetVisible();

            menuAction.Enabled = true;
        }
        catch
        {
            lbWarn.Visible = true;
            lbWarn.Text = "Camera profile was defined inaccurately. Please, correct it.";
            PTZcontrolsHide();
            menuAction.Enabled = false;
        }
    } //cbSource_SelectedIndexChanged

    private void menuAction_Click(object sender, EventArgs e)
    {
        if (!bInAction)
        {
            timer1.Interval = Math.Max(GlobalArea.aCameras[cbSource.SelectedIndex].RefreshInterval*1000, 100);

            // Clearing the image on Start means full screen and snapshot stay disabled until a
            // frame arrives; on Stop they stay enabled if a frame is shown.
            pBox.Image = null;
            if (lbWarn.Visible) lbWarn.Visible = false;
            lbInfo.Text = "";
            lbInfo.Visible = !GlobalArea.HideInfo;

            bpBoxNeedPositions = true;
            menuAction.Text = "Stop";

            int idx = cbSource.SelectedIndex; //CAS
            sCamRequest = "http://" + GlobalArea.aCameras[idx].Source + 
                          ":" + GlobalArea.aCameras[idx].Port.ToString() +
                          GlobalArea.aCamProfiles[GlobalArea.aCameras[idx].TypeIndex].cmdGetImage;
        } //if
        else
        {
            CamRequest = null;
            menuAction.Text = "Start";
        } //else
        bInAction = !bInAction;

        cbSource.Enabled = !bInAction;
        lbSource.Enabled = !bInAction;
        menuSett.Enabled = !bInAction;
        menuFScreen.Enabled = pBox.Image != null;
        menuShot.Enabled = menuFScreen.Enabled;
        menuCtUpdate.Enabled = bInAction;
        menuCtFScreen.Enabled = menuFScreen.Enabled;
        menuCtAction.Text = menuAction.Text;
        menuCtShot.Enabled = menuShot.Enabled;

        // Repaints and pumps messages before the first fetch, because that fetch blocks the UI
        // thread.
        Refresh();
        Application.DoEvents();

        // On Start this shows a frame at once. On Stop bInAction is already false, so the tick
        // returns immediately.
        timer1_Tick(this, null);
        timer1.Enabled = bInAction;
    } //menuAction_Click

    /// <summary>
    /// Performs one blocking GET on the UI thread with the selected camera's credentials, using
    /// HTTP/1.0 if the profile asks. A response whose content type matches image/jpeg, ignoring
    /// case, is decoded and shown; other types, and any exception, are shown in lbWarn. The finally
    /// block always closes the response, clears both fields and pumps messages.
    /// </summary>
    private void doAction()
    {
        int idx = cbSource.SelectedIndex; //CAS

        try
        {
            CamRequest = (HttpWebRequest)WebRequest.Create(sCamRequest);
            CamRequest.PreAuthenticate = true;
            CamRequest.Credentials = new NetworkCredential(GlobalArea.aCameras[idx].LoginName, GlobalArea.aCameras[idx].LoginPassword);
            if (GlobalArea.aCamProfiles [GlobalArea.aCameras[idx].TypeIndex].bUseHTTP10)
                CamRequest.ProtocolVersion = System.Net.HttpVersion.Version10;

            lbInfo.Text = "Reqest: "+System.DateTime.Now.ToString();
            // Repaints the label before the blocking call, so the request time is visible while
            // waiting.
            if (!GlobalArea.HideInfo && this.WindowState==FormWindowState.Normal) lbInfo.Refresh();

            CamResponse = (HttpWebResponse)CamRequest.GetResponse();

            tLastResponseTime = DateTime.Now;
            lbInfo.Text = "Response: "+tLastResponseTime.ToString();
        
            if (String.Compare(CamResponse.ContentType, "Image/Jpeg", true) == 0)
            {
                lbWarn.Visible = false;

                Stream imgStream = CamResponse.GetResponseStream();
                Bitmap img = new Bitmap(imgStream);

                // Only the first frame after Start measures the ratio and relays out; a 640x480
                // frame gives 1.333.
                if (bpBoxNeedPositions)
                {
                    fCamImgRatio = (float)img.Width/img.Height;
                    pBoxPositions();
                }

                // Frames arrive upright, so the flag is reset for each one and set again only if
                // this frame is rotated.
                bFullScreenRotatedAlready = false;
                if (bFullScreenRotate) 
                {
                    img = RotateImage.Rotate90(img);
                    bFullScreenRotatedAlready = true;
                }

                pBox.Image = img;

                imgStream.Close();
                imgStream = null;

                img = null;

                menuFScreen.Enabled = pBox.Image != null;
                menuCtFScreen.Enabled = menuFScreen.Enabled;
                menuShot.Enabled = menuFScreen.Enabled;
                menuCtShot.Enabled = menuShot.Enabled;
            }
            else 
            {
                lbWarn.Visible = true;
                lbWarn.Text = "Wrong response ("+CamResponse.ContentType+")";
            }
        }
        catch (Exception myEx)
        {
            lbWarn.Text = myEx.Message;
            lbWarn.Visible = true;
        }
        finally
        {
            if (CamResponse != null)
            {
                CamResponse.Close();
                CamResponse = null;
            } // if
            CamRequest = null;

            GC.Collect();
            Application.DoEvents();
        } //finally
    } //doAction

    /// <summary>
    /// Also called by Start, the Update context item and pBox_Click. Because doAction pumps
    /// messages, another tick can arrive mid-fetch, and bBusy makes it return at once.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e)
    {
        if (bBusy || !bInAction) return;

        bBusy = true;
        doAction();
        bBusy = false;
    } //timer1_Tick

    /// <summary>
    /// Switches between windowed and full screen by removing or restoring the menu bar. bResizeWait
    /// keeps the Resize raised by that change from running layout. The WindowState change that
    /// follows triggers the real relayout. Both Full Screen items are checked while in full screen.
    /// </summary>
    private void menuFScreen_Click(object sender, EventArgs e)
    {
        if (pBox.Image == null) return;

        bool bWindowed = this.Menu != null;

        if (bWindowed) //Maximized
        {
            this.BackColor = Color.Black;
            bResizeWait = true; // lock Form resizing
            this.Menu = null;
            bResizeWait = false;

            this.WindowState = FormWindowState.Maximized;
        }//if
        else
        {
            this.BackColor = SystemColors.Window;
            bResizeWait = true; // lock Form resizing
            this.Menu = mainMenu1;
            bResizeWait = false;

            this.WindowState = FormWindowState.Normal;
        }//else

        this.menuFScreen.Checked = bWindowed;
        this.menuCtFScreen.Checked = bWindowed;
    } //menuFScreen_Click

    /// <summary>
    /// Stops polling before settings are saved and the form closes.
    /// </summary>
    private void menuExit_Click(object sender, EventArgs e)
    {
        this.bInAction = false;
        timer1.Enabled = false;
        Application.DoEvents();

        //save settings
        GlobalArea.SaveSettings();

        //close application
        this.Close();
    } //menuExit_Click

    #endregion

    /// <summary>
    /// Fits the picture box to the form while keeping fCamImgRatio. Windowed, it fits the width
    /// first, then shrinks to the height left below the selector and info line. In full screen it
    /// also tries the rotated fit and uses it when that fit is taller than the upright fit is wide.
    /// Example at 240x320 with ratio 2: upright is 240x120, rotated is 160x320, and 320 &gt; 240,
    /// so rotation is chosen.
    /// </summary>
    private void pBoxPositions()
    {
        bool bfs = this.Menu == null;

        int w = this.Width;
        int iInfoHeight = GlobalArea.HideInfo ? 0 : 
            (this.lbInfo.Height + 5);
        // Space left below the selector, the gap of 10 and the info line. Form height is used
        // rather than client height.
        int h = this.Height - this.cbSource.Bottom - 10 - iInfoHeight;
        if (bfs)
        {
            h = this.Height;
            pBox.Top = 0;
        } //if
        else
        {
            pBox.Top = this.cbSource.Bottom + 10;
        } //else

        int sw = w;
        int sh = (int)(sw / fCamImgRatio);
        if (sh > h)
        {
            sh = h;
            sw = (int)(sh * fCamImgRatio);
        } //if

        bFullScreenRotate = false;
        if (bfs)
        {
            int ssh = h, ssw = (int)(ssh / fCamImgRatio);
            if (ssw > w)
            {
                ssw = w;
                ssh = (int)(ssw * fCamImgRatio);
            } //if
		
            if (ssh > sw)
            {
                sw = ssw;
                sh = ssh;
                bFullScreenRotate = true;
            } //if

            // Centres the picture vertically in full screen; windowed it stays under the selector.
            pBox.Top = (this.Height - sh) / 2;
        } //if

        pBox.Left = (w - sw) / 2;
        pBox.Width = sw;
        pBox.Height = sh;

        if (!bfs)
        {
            if (!GlobalArea.HideInfo) lbInfo.Top = pBox.Bottom + 5;

            // If a button fits below the picture and info line, all seven go in one row; otherwise
            // they form a column at the right edge.
            if (this.Height - pBox.Bottom - iInfoHeight - 5 >= ibLeft.Height + 3)
            {
                ibHome.Location = new System.Drawing.Point(7, pBox.Bottom + iInfoHeight + 5);
                ibLeft.Location = new System.Drawing.Point(ibHome.Right + 7, ibHome.Top);
                ibRight.Location = new System.Drawing.Point(ibLeft.Right + 5, ibLeft.Top);
                ibUp.Location = new System.Drawing.Point(ibRight.Right + 7, ibRight.Top);
                ibDown.Location = new System.Drawing.Point(ibUp.Right + 5, ibUp.Top);
                ibZoomIn.Location = new System.Drawing.Point(ibDown.Right + 7, ibDown.Top);
                ibZoomOut.Location = new System.Drawing.Point(ibZoomIn.Right + 5, ibZoomIn.Top);
            } //if
            else
            {
                ibHome.Location = new System.Drawing.Point(this.Width - (5 + ibHome.Width), pBox.Top);
                ibLeft.Location = new System.Drawing.Point(ibHome.Left, ibHome.Bottom + 7);
                ibRight.Location = new System.Drawing.Point(ibLeft.Left, ibLeft.Bottom + 5);
                ibUp.Location = new System.Drawing.Point(ibRight.Left, ibRight.Bottom + 7);
                ibDown.Location = new System.Drawing.Point(ibUp.Left, ibUp.Bottom + 5);

                // The zoom pair moves to the left edge when the profile has no PTZ or the column
                // would overflow the form. Otherwise it extends the column, and the picture is
                // pushed to x 0 if it overlaps the column.
                if (!bShowPTZControls || (ibDown.Bottom + ibLeft.Height * 2 + 7 + 5 > 
                                    this.Height))
                {
                    ibZoomIn.Location = new System.Drawing.Point(5, ibHome.Top);
                    ibZoomOut.Location = new System.Drawing.Point(ibZoomIn.Left, ibZoomIn.Bottom + 5);
                } //if
                else
                {
                    ibZoomIn.Location = new System.Drawing.Point(ibDown.Left, ibDown.Bottom + 7);
                    ibZoomOut.Location = new System.Drawing.Point(ibZoomIn.Left, ibZoomIn.Bottom + 5);
                    if (pBox.Right>ibLeft.Left) pBox.Left = 0;
                } //else
            } //else
        } //if

        // Centres the warning over the picture, clamps it at the left edge and places it 20 px
        // above the picture's bottom.
        lbWarn.Left = pBox.Left + (pBox.Width - lbWarn.Width) / 2;
        if (lbWarn.Left < 0) lbWarn.Left = 0;
        lbWarn.Top = pBox.Bottom - lbWarn.Height - 20;

        lbInfo.Visible = !bfs && !GlobalArea.HideInfo;
        cbSource.Visible = !bfs;
        lbSource.Visible = !bfs;

        PTZcontrolsSetVisible();

        bpBoxNeedPositions = false;
    } //pBoxPositions

    /// <summary>
    /// Runs on Load and Resize. After layout, the displayed image is brought in line with the new
    /// rotation choice, but only when no fetch is running. A rotated image is turned back 270
    /// degrees; an upright one is turned 90 degrees if layout now wants rotation. The image is
    /// copied into a new bitmap first, and that copy is disposed afterwards.
    /// </summary>
    private void FormMain_Resize(object sender, EventArgs e)
    {
        if (bResizeWait) return;
        
        pBoxPositions();

        if (pBox.Image == null) return;

        if (!bInAction || (bInAction && !bBusy))
        {
            Bitmap bmp = new Bitmap(pBox.Image);

            if (!bFullScreenRotatedAlready)
            {
                if (bFullScreenRotate) 
                {
                    pBox.Image = RotateImage.Rotate90(bmp);
                    bFullScreenRotatedAlready = true;
                } //if
            } //if
            else
            {
                pBox.Image = RotateImage.Rotate270(bmp);
                bFullScreenRotatedAlready = false;
            } //if

            bmp.Dispose();
            GC.Collect();
        } //if
    } // FormMain_Resize

    #region Some Menu

    private void menuAbout_Click(object sender, EventArgs e)
    {
        MessageBox.Show(GlobalArea.cTitle + "\n" + GlobalArea.cCopyRight, 
                         this.menuAbout.Text, MessageBoxButtons.OK, 
                         MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
    } //menuAbout_Click

    private void menuSett_Click(object sender, EventArgs e)
    {
        Form fSett = new FormSett();
        // The title is built from the menu text lowercased with trailing dots trimmed, so
        // "Settings ..." contributes "settings " after the title.
        fSett.Text = GlobalArea.cTitle + " " + this.menuSett.Text.ToLower().TrimEnd('.');
        // Only an OK result rebuilds the camera list and PTZ buttons.
        if (fSett.ShowDialog() == DialogResult.OK) MakecbSources();
        fSett.Dispose();
    } //menuSett_Click

    /// <summary>
    /// Saves the displayed frame as JPEG under SnapshotSavePath, named camera name, "_", response
    /// time as yyyyMMdd_HHmmss, then ".jpg". A rotated full screen frame is saved rotated. Save
    /// errors are shown in a message box.
    /// </summary>
    private void menuShot_Click(object sender, EventArgs e)
    {
        if (pBox.Image!=null)
        {
            string sName = GlobalArea.aCameras[cbSource.SelectedIndex].Name+"_"+
                tLastResponseTime.ToString("yyyyMMdd_HHmmss")+".jpg";
            sName = GlobalArea.SnapshotSavePath+Path.DirectorySeparatorChar+sName;
            try
            {
                pBox.Image.Save(sName, ImageFormat.Jpeg);                
            } //try
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            } //catch
        } //if
    } //menuShot_Click

    #endregion

    #region PTZ Controls Handling

    /// <summary>
    /// Completion callback of a PTZ request. It runs on a thread-pool thread and touches no
    /// controls; it only ends, closes and aborts the request. Only WebException is caught.
    /// </summary>
    private void RespCallback (IAsyncResult ARes)
    { 
        try 
        { 
            HttpWebRequest Request = (HttpWebRequest) ARes.AsyncState;
            HttpWebResponse Response = (HttpWebResponse) Request.EndGetResponse (ARes);
            
            Response.Close();
            Request.Abort();
        } //try 
        catch (WebException)  
        {
            // catch and leave alone
        } 
    }

    /// <summary>
    /// Ignored while another move runs or polling is stopped. bBusy2 blocks nested moves, and bBusy
    /// blocks timer ticks until the end. The command URL uses the same host and port as the
    /// snapshot URL. The wait returns after DefaultTimeout even if the camera has not answered; a
    /// frame is fetched either way. Request creation sits outside the try, so a malformed URL
    /// throws to the caller.
    /// </summary>
    private void CamMove (string sCmd)
    {
        if (bBusy2 || !bInAction) return;

        bBusy2 = true;
        bBusy = true;
        Application.DoEvents();
        bBusy = true;

        int idx = cbSource.SelectedIndex; //CAS
        string sURL = "http://"+GlobalArea.aCameras[idx].Source+":"+
            GlobalArea.aCameras[idx].Port.ToString()+sCmd; 
        HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(sURL);
        if (GlobalArea.aCamProfiles[GlobalArea.aCameras[idx].TypeIndex].bUseHTTP10)
            Request.ProtocolVersion = System.Net.HttpVersion.Version10;
        Request.PreAuthenticate = true;
        Request.Credentials = new NetworkCredential(GlobalArea.aCameras[idx].LoginName, GlobalArea.aCameras[idx].LoginPassword);

        try
        {
            IAsyncResult result = Request.BeginGetResponse(new AsyncCallback(RespCallback), Request); 
            result.AsyncWaitHandle.WaitOne(DefaultTimeout, false);
            Application.DoEvents();

            bBusy = true;
            doAction(); //аналог тому, что таймер делает с картинкой
        }
        catch (Exception myEx)
        {
            lbWarn.Text = myEx.Message;
            lbWarn.Visible = true;
        }
        finally
        {
            Request = null;
        }

        bBusy = false;
        bBusy2 = false;
    } //CamMove

    /// <summary>
    /// The Enabled check matters because swipes call these handlers directly; a command the profile
    /// lacks is never sent.
    /// </summary>
    private void ibLeft_Click(object sender, EventArgs e)
    {
        if (ibLeft.Enabled)
        {
            CamMove (GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].cmdPTZLeft);
        } //if
    } //ibLeft_Click

    private void ibRight_Click(object sender, EventArgs e)
    {
        if (ibRight.Enabled)
        {
            CamMove (GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].cmdPTZRight);
        } //if
    } //ibRight_Click

    private void ibUp_Click(object sender, EventArgs e)
    {
        if (ibUp.Enabled)
        {
            CamMove (GlobalArea.aCamProfiles[GlobalArea.aCameras [cbSource.SelectedIndex].TypeIndex].cmdPTZUp);
        } //if
    } //ibUp_Click

    private void ibDown_Click(object sender, EventArgs e)
    {
        if (ibDown.Enabled)
        {
            CamMove (GlobalArea.aCamProfiles[GlobalArea.aCameras[cbSource.SelectedIndex].TypeIndex].cmdPTZDown);
        } //if
    } //ibDown_Click

    private void ibHome_Click(object sender, EventArgs e)
    {
        if (ibHome.Enabled)
        {
            CamMove (GlobalArea.aCamProfiles[GlobalArea.aCameras[cbSource.SelectedIndex].TypeIndex].cmdPTZHome);
        } //if
    } //ibHome_Click

    private void ibZoomIn_Click(object sender, EventArgs e)
    {
        if (ibZoomIn.Enabled)
        {
            CamMove (GlobalArea.aCamProfiles[GlobalArea.aCameras[cbSource.SelectedIndex].TypeIndex].cmdPTZZoomIn);
        } //if
    } //ibZoomIn_Click

    private void ibZoomOut_Click(object sender, EventArgs e)
    {
        if (ibZoomOut.Enabled)
        {
            CamMove (GlobalArea.aCamProfiles[GlobalArea.aCameras[cbSource.SelectedIndex].TypeIndex].cmdPTZZoomOut);
        } //if
    } //ibZoomOut_Click

    /// <summary>
    /// KeyPreview routes arrows to the form. When the shown frame is rotated, Up sends Left, Down
    /// sends Right, Left sends Down and Right sends Up, so motion matches the turned picture.
    /// </summary>
    private void FormMain_KeyDown(object sender, KeyEventArgs e)
    {
        if (!bInAction) return;

        if (e.KeyCode == Keys.Up)
        {
            if (!bFullScreenRotatedAlready) this.ibUp.PerformClick();
            else this.ibLeft.PerformClick();
        } //if
        if (e.KeyCode == Keys.Down)
        {
            if (!bFullScreenRotatedAlready) this.ibDown.PerformClick();
            else this.ibRight.PerformClick();
        } //if
        if (e.KeyCode == Keys.Left)
        {
            if (!bFullScreenRotatedAlready) this.ibLeft.PerformClick();
            else this.ibDown.PerformClick();
        } //if
        if (e.KeyCode == Keys.Right)
        {
            if (!bFullScreenRotatedAlready) this.ibRight.PerformClick();
            else this.ibUp.PerformClick();
        } //if
    } //FormMain_KeyDown
    #endregion

    /// <summary>
    /// Sleeps about 1.2 s in total, pumping messages twice, so a double click or swipe can set
    /// bSkipOneClick first. Only an undisturbed tap refreshes the frame, and the flag is cleared
    /// either way.
    /// </summary>
    private void pBox_Click(object sender, EventArgs e)
    {
        System.Threading.Thread.Sleep(700);
        Application.DoEvents();
        System.Threading.Thread.Sleep(500);
        Application.DoEvents();
        if (!bSkipOneClick) this.timer1_Tick(this, null);
        bSkipOneClick = false;
    } //pBox_Click

    /// <summary>
    /// Marks the pending click as handled, then toggles full screen.
    /// </summary>
    private void pBox_DoubleClick(object sender, EventArgs e)
    {
        bSkipOneClick = true;
        menuFScreen_Click(null, null);
    } //pBox_DoubleClick

    /// <summary>
    /// Wired to the picture box; the start point is recorded only while polling.
    /// </summary>
    private void FormMain_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (bInAction)
        {
            Slider.bTapped = true;
            Slider.iLastX = e.X;
            Slider.iLastY = e.Y;
        } //if
    } //FormMain_MouseDown

    /// <summary>
    /// A release at a different point is treated as a swipe, and the larger axis wins; ties go
    /// vertical. Dragging right (dx &gt; 0) sends Left: a drag from (50,60) to (120,70) gives dx
    /// 70, dy 10, so Left is sent. On a rotated frame dx becomes dy and dy becomes -dx, so the same
    /// drag yields dy -70 and sends Down.
    /// </summary>
    private void FormMain_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (Slider.bTapped && bInAction)
        {
            Slider.bTapped = false;
            int iDX = e.X - Slider.iLastX;
            int iDY = e.Y - Slider.iLastY;

            if (iDX != 0 || iDY != 0)
            {
                // Raised while the move runs, because CamMove pumps messages and a Click handled
                // then must not refresh.
                this.bSkipOneClick = true;

                if (bFullScreenRotatedAlready)
                {
                    Slider.iDirection = iDX;
                    iDX = iDY;
                    iDY = -Slider.iDirection;
                } //if

                if (Math.Abs(iDX) > Math.Abs(iDY)) //horisontal
                { 
                    Slider.iDirection = iDX > 0 ? Slide_LEFT : Slide_RIGHT;
                } //if
                else //vertical
                { 
                    Slider.iDirection = iDY > 0 ? Slide_UP : Slide_DOWN;
                }//else
                switch (Slider.iDirection)
                {
                    case Slide_LEFT: ibLeft_Click(this, null); break;
                    case Slide_RIGHT: ibRight_Click(this, null); break;
                    case Slide_UP: ibUp_Click(this, null); break;
                    case Slide_DOWN: ibDown_Click(this, null); break;
                } //switch
                this.bSkipOneClick = false;
            } //if
        } //if
    } //FormMain_MouseUp

    /// <summary>
    /// Any pointer movement after a tap marks the coming click as a drag, so it won't refresh.
    /// </summary>
    private void pBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        if (Slider.bTapped)
        {
            if (e.X!=Slider.iLastX || e.Y!=Slider.iLastY)
            {
                this.bSkipOneClick = true;
            } //if
        }//if
    } //pBox_MouseMove

}} //namespace
