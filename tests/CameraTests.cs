/*
 * Runs the program's camera jobs against a CamStub process that the fixture starts once on a free
 * loopback port and kills at the end. Each test writes settings whose cameras point at that port,
 * opens the main window and drives it through its private menus, buttons, keys and mouse handlers.
 * The stub prints one line per request, and tests count matching lines before and after an action,
 * because both that log and the stub's pan, tilt and zoom carry over from test to test. Pictures
 * are checked through the main window's picture box.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using MisaLin;

namespace RCCameraTests
{
    // View, Update, Full Screen, Snapshot and PTZ, against the stand-in camera started on a free port of 127.0.0.1
    [TestFixture]
    public class CameraTests : Fixture
    {
        /// <summary>
        /// Type number of a built-in PTZ profile whose picture request the stub answers at 640x480,
        /// as the logged URL in the first test shows.
        /// </summary>
        private const int AXIS_PTZ = (int)TCamProfile.TYPE_AXIS_PTZ;
        private Process pStub;
        /// <summary>
        /// Lines from the stub's standard output; they are added on a reader thread and counted on
        /// the test thread, so both sides lock the list.
        /// </summary>
        private List<string> aRequests = new List<string>();
        private int iPort;

        [TestFixtureSetUp]
        public void StartStub()
        {
            // Port 0 lets the system pick a free port; the listener is stopped again at once so
            // that the stub can bind the number read here.
            TcpListener oFree = new TcpListener(IPAddress.Loopback, 0);
            oFree.Start();
            iPort = ((IPEndPoint)oFree.LocalEndpoint).Port;
            oFree.Stop();

            // The stub takes port, login and password and accepts only requests carrying Basic
            // credentials for admin and secret; CamStub.exe is looked for next to the test
            // assembly.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "CamStub.exe " + iPort + " admin secret");
            psi.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            pStub = Process.Start(psi);
            pStub.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
            {
                // Data is null when the stream ends, so an empty line is stored instead.
                lock (aRequests) aRequests.Add(e.Data ?? string.Empty);
            };
            pStub.BeginOutputReadLine();
            // Waits up to 100 rounds of 100 ms, about ten seconds, for the stub's startup line
            // while still pumping messages; it does not fail if the line never comes.
            for (int i = 0; i < 100 && Requests("listens") == 0; i++) Pump(100);
        }

        [TestFixtureTearDown]
        public void StopStub()
        {
            pStub.Kill();
        }

        /// <summary>
        /// Counts logged lines holding the given text, such as "GET /path?query HTTP/1.1"; the
        /// count covers every test so far, so callers compare it with a count taken earlier.
        /// </summary>
        private int Requests(string sPart)
        {
            lock (aRequests) return aRequests.FindAll(delegate(string s) { return s.Contains(sPart); }).Count;
        }

        /// <summary>
        /// The image now shown in the main window; null while no picture has arrived.
        /// </summary>
        private Bitmap Picture()
        {
            return (Bitmap)Field<PictureBox>(fMain, "pBox").Image;
        }

        /// <summary>
        /// Saves the cameras with no user profiles and no snapshot folder, opens the window so it
        /// reads them as a fresh start would, then clicks the action menu, which fetches the first
        /// picture before the click returns.
        /// </summary>
        private void Start(params CameraItem[] aCameras)
        {
            WriteSettings("", new string[0], aCameras);
            OpenMain();
            Click(fMain, "menuAction");
        }

        /// <summary>
        /// Points a camera at the stub with login admin; the password decides whether the stub
        /// answers or replies 401.
        /// </summary>
        private CameraItem Stub(int iType, string sPassword, int iRefresh)
        {
            return Camera("Stand-in", iType, iPort, "admin", sPassword, iRefresh);
        }

        // The scene below the line of text that changes with every picture
        private static bool Moved(Bitmap a, Bitmap b)
        {
            // Starts a quarter of the way down and checks every fourth pixel both ways; at 640x480
            // the stub's text uses a 40 px font drawn from y=4, well above row 120, so only a pan,
            // tilt or zoom change shows. The second bitmap must be at least as large as the first.
            for (int y = a.Height / 4; y < a.Height; y += 4)
            {
                for (int x = 0; x < a.Width; x += 4)
                {
                    if (a.GetPixel(x, y) != b.GetPixel(x, y)) return true;
                }
            }
            return false;
        }

        private static void Invoke(Control c, string sMethod, EventArgs e)
        {
            // Calls a non-public instance handler by name with its one event argument, as the
            // control itself would raise it.
            c.GetType().GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        // A key as the message loop hands it to the focused control
        private void PressKey(Keys k)
        {
            Message msg = Message.Create(fMain.ActiveControl.Handle, 0x100, (IntPtr)k, IntPtr.Zero); // WM_KEYDOWN
            // Preprocessing gives the form's command-key handling the arrow keys first; only when
            // it does not claim the key is the message passed to the control's protected WndProc.
            if (fMain.ActiveControl.PreProcessControlMessage(ref msg) == PreProcessControlState.MessageProcessed) return;
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fMain.ActiveControl, new object[] { msg });
        }

        [Test]
        public void StartShowsThePictureAndStopEndsIt()
        {
            // Taken before starting because earlier tests have already logged the same URL.
            int iBefore = Requests("GET /axis-cgi/jpg/image.cgi?resolution=640x480 HTTP/1.1");
            Start(Stub(AXIS_PTZ, "secret", 60));

            // Picture, info label, the single request and the running timer are all checked right
            // after the click, so starting fetches synchronously and then arms the refresh timer.
            Assert.IsNotNull(Picture());
            Assert.AreEqual(640, Picture().Width);
            StringAssert.StartsWith("Response: ", Field<Label>(fMain, "lbInfo").Text);
            Assert.AreEqual(iBefore + 1, Requests("GET /axis-cgi/jpg/image.cgi?resolution=640x480 HTTP/1.1"));
            Assert.IsTrue(Field<System.Windows.Forms.Timer>(fMain, "timer1").Enabled);

            // A second click on the same menu stops: its text returns to Start and the timer is
            // off.
            Click(fMain, "menuAction");
            Assert.AreEqual("Start", Field<MenuItem>(fMain, "menuAction").Text);
            Assert.IsFalse(Field<System.Windows.Forms.Timer>(fMain, "timer1").Enabled);
        }

        [Test]
        public void ProfileAsksForHTTP10()
        {
            // A user profile with ID 100 that asks for HTTP/1.0 and uses the path the stub answers
            // at 320x240; camera type 100 selects it.
            WriteSettings("", new string[] { Profile(100, "Old", true, "/cgi/jpg/image.cgi", false, "") }, Stub(100, "secret", 60));
            OpenMain();
            int iBefore = Requests("GET /cgi/jpg/image.cgi HTTP/1.0");

            Click(fMain, "menuAction");

            // The logged protocol shows the request went out as HTTP/1.0, and width 320 shows the
            // profile's path was used rather than the 640x480 one.
            Assert.AreEqual(iBefore + 1, Requests("GET /cgi/jpg/image.cgi HTTP/1.0"));
            Assert.AreEqual(320, Picture().Width);
        }

        [Test]
        public void UpdateFetchesAgain()
        {
            Start(Stub(AXIS_PTZ, "secret", 60));
            Bitmap bmpFirst = Picture();
            int iBefore = Requests("image.cgi");

            // Update sends exactly one more picture request and replaces the bitmap object instead
            // of drawing into the old one.
            Click(fMain, "menuCtUpdate");

            Assert.AreEqual(iBefore + 1, Requests("image.cgi"));
            Assert.AreNotSame(bmpFirst, Picture());
        }

        [Test]
        public void ButtonKeyAndDragMoveTheCamera()
        {
            // Counted per direction before starting because the stub's log keeps lines from
            // earlier tests.
            int iUp = Requests("move=up"), iRight = Requests("move=right"), iLeft = Requests("move=left");
            Start(Stub(AXIS_PTZ, "secret", 60));
            Bitmap bmpBefore = Picture();

            // Up tilts the stub by 10 degrees; at 640 px wide it draws at least 4 px a degree, so
            // the horizon moves by at least 40 px and a new picture is fetched after the command.
            Field<ImageButton>(fMain, "ibUp").PerformClick();
            Assert.AreEqual(iUp + 1, Requests("move=up"));
            Assert.IsTrue(Moved(bmpBefore, Picture()));

            bmpBefore = Picture();
            PressKey(Keys.Right);
            Assert.AreEqual(iRight + 1, Requests("move=right"));
            Assert.IsTrue(Moved(bmpBefore, Picture()));

            bmpBefore = Picture();
            PictureBox pBox = Field<PictureBox>(fMain, "pBox");
            // A press at (10,50) and release at (90,60) is a drag 80 px right and 10 px down; the
            // program turns it into one move=left command.
            Invoke(pBox, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 50, 0));
            Invoke(pBox, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 90, 60, 0));
            Assert.AreEqual(iLeft + 1, Requests("move=left"));
            Assert.IsTrue(Moved(bmpBefore, Picture()));
        }

        [Test]
        public void ButtonDrawsALargerImageWholeAndTakesNone()
        {
            Start(Stub(AXIS_PTZ, "secret", 60));
            ImageButton ibHome = Field<ImageButton>(fMain, "ibHome");
            Bitmap bmpShown = new Bitmap(30, 30);
            // Paints the button with its own image into a 30x30 bitmap first, so the next paint is
            // drawn over that.
            using (Graphics g = Graphics.FromImage(bmpShown)) Invoke(ibHome, "OnPaint", new PaintEventArgs(g, ibHome.ClientRectangle));
            Bitmap bmpLarger = new Bitmap(30, 30);
            using (Graphics g = Graphics.FromImage(bmpLarger)) g.Clear(Color.Red);
            bmpLarger.SetPixel(0, 0, Color.White); // the colour that is drawn transparent

            ibHome.Image = bmpLarger;
            using (Graphics g = Graphics.FromImage(bmpShown)) Invoke(ibHome, "OnPaint", new PaintEventArgs(g, ibHome.ClientRectangle));
            // Pixel (25,25) lies in the red area, so red there shows the new image was painted
            // over that point.
            Assert.AreEqual(Color.Red.ToArgb(), bmpShown.GetPixel(25, 25).ToArgb());

            // 2000 paints must raise the working set by less than 8 << 20 bytes, 8 MiB.
            Process pSelf = Process.GetCurrentProcess();
            long lBefore = pSelf.WorkingSet64;
            for (int i = 0; i < 2000; i++)
            {
                using (Graphics g = Graphics.FromImage(bmpShown)) Invoke(ibHome, "OnPaint", new PaintEventArgs(g, ibHome.ClientRectangle));
            }
            pSelf.Refresh();
            Assert.Less(pSelf.WorkingSet64 - lBefore, 8 << 20); // a paint keeps nothing

            ibHome.Image = null; // clears it
            Assert.IsNull(ibHome.Image);
        }

        [Test]
        public void FullScreenTurnsThePictureOnATallScreen()
        {
            Start(Stub(AXIS_PTZ, "secret", 60));
            int iLeft = Requests("move=left");

            // Full screen hides the menu; the size is then set by hand and DoEvents lets the
            // resize handling turn the picture to portrait.
            Click(fMain, "menuFScreen");
            Assert.IsNull(fMain.Menu);
            fMain.Size = new Size(300, 600); // as the window manager maximises it on a tall screen
            Application.DoEvents();
            Assert.Less(Picture().Width, Picture().Height);
            // With the picture turned, the Up key goes to the camera as move=left.
            PressKey(Keys.Up);
            Assert.AreEqual(iLeft + 1, Requests("move=left"));

            // Leaving full screen brings the menu back, but the size does not change here, so the
            // resize handler is raised directly to turn the picture back to landscape.
            Click(fMain, "menuFScreen");
            Assert.IsNotNull(fMain.Menu);
            Invoke(fMain, "OnResize", EventArgs.Empty); // as the window manager restores it
            Assert.Greater(Picture().Width, Picture().Height);
        }

        [Test]
        public void SnapshotSavesTheShownPicture()
        {
            // A folder of its own, named with the port, so only this test's snapshot lands in it.
            string sFolder = Path.Combine(Path.GetTempPath(), "rccamera-snapshots-" + iPort);
            Directory.CreateDirectory(sFolder);
            WriteSettings(sFolder, new string[0], Stub(AXIS_PTZ, "secret", 60));
            OpenMain();
            Click(fMain, "menuAction");

            Click(fMain, "menuShot");

            string[] aFiles = Directory.GetFiles(sFolder);
            // Removed before the asserts so the folder is gone even when one of them fails.
            Directory.Delete(sFolder, true);
            Assert.AreEqual(1, aFiles.Length);
            // Named after the camera, then eight digits and six digits, then .jpg.
            StringAssert.IsMatch("^Stand-in_\\d{8}_\\d{6}\\.jpg$", Path.GetFileName(aFiles[0]));
        }

        [Test]
        public void RotateTurnsBackPixelForPixel()
        {
            Start(Stub(AXIS_PTZ, "secret", 60));
            Bitmap bmp = Picture();

            // Rotate90 moves the bottom-left pixel to the top left, a clockwise quarter turn, and
            // swaps width and height; Rotate270 must undo it exactly, checked by ARGB value on
            // every pixel, 307200 of them at 640x480.
            Bitmap bmpTurned = RotateImage.Rotate90(bmp);
            Bitmap bmpBack = RotateImage.Rotate270(bmpTurned);

            Assert.AreEqual(bmp.Height, bmpTurned.Width);
            Assert.AreEqual(bmp.Width, bmpTurned.Height);
            Assert.AreEqual(bmp.GetPixel(0, bmp.Height - 1), bmpTurned.GetPixel(0, 0));
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    if (bmp.GetPixel(x, y).ToArgb() != bmpBack.GetPixel(x, y).ToArgb()) Assert.Fail("pixel " + x + "," + y);
                }
            }
        }

        [Test]
        public void WrongPasswordShowsTheFailure()
        {
            // The stub answers the wrong credentials with 401; the warning label must show that
            // code and no picture is set.
            Start(Stub(AXIS_PTZ, "wrong", 60));

            Assert.IsTrue(Field<Label>(fMain, "lbWarn").Visible);
            StringAssert.Contains("401", Field<Label>(fMain, "lbWarn").Text);
            Assert.IsNull(Picture());
        }

        [Test]
        public void AnswerThatIsNoJPEGIsWrongResponse()
        {
            // The picture command is the stub's PTZ home URL, which answers OK as text/plain, so
            // the program must reject it by its content type; the request also resets the stub's
            // pan, tilt and zoom to 0.
            WriteSettings("", new string[] { Profile(100, "Text", false, "/axis-cgi/com/ptz.cgi?move=home", false, "") }, Stub(100, "secret", 60));
            OpenMain();

            Click(fMain, "menuAction");

            StringAssert.StartsWith("Wrong response (text/plain", Field<Label>(fMain, "lbWarn").Text);
            Assert.IsNull(Picture());
        }

        [Test]
        public void RefreshIntervalZeroRefreshesEveryTenthSecond()
        {
            // A refresh interval of 0 becomes a 100 ms timer; one second of pumping must bring at
            // least 3 new requests, a loose bound below the ten the interval allows.
            Start(Stub(AXIS_PTZ, "secret", 0));
            int iBefore = Requests("image.cgi");

            Pump(1000);

            Assert.AreEqual(100, Field<System.Windows.Forms.Timer>(fMain, "timer1").Interval);
            Assert.GreaterOrEqual(Requests("image.cgi") - iBefore, 3);
        }
    }
}
