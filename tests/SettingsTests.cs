/*
 * Checks the jobs that need no camera: the first start, choosing a camera, the Settings dialog,
 * deleting profiles, About, and Exit with the saved login. Each test prepares files through
 * WriteSettings, opens the main window and reads private controls and GlobalArea properties;
 * dialogs are answered by handlers armed with OnDialog before the menu click that opens them. Some
 * tests call NewStart to empty GlobalArea and then read its properties back, checking what was
 * written to the files.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using MisaLin;

namespace RCCameraTests
{
    // Start, camera choice, Settings, About and Exit: the jobs that don't talk to a camera
    [TestFixture]
    public class SettingsTests : Fixture
    {
        private const int AXIS_PTZ = (int)TCamProfile.TYPE_AXIS_PTZ;

        [Test]
        public void FirstStartWritesDefaultsAndListsThem()
        {
            // No settings files exist yet, so opening the window writes the settings and built-in
            // profile files and lists three default cameras, each shown as name with source in
            // brackets.
            OpenMain();

            Assert.IsTrue(File.Exists(SettingsFile("_SettingsPath")));
            Assert.IsTrue(File.Exists(SettingsFile("_CamProfilesDefPath")));
            ComboBox cbSource = Field<ComboBox>(fMain, "cbSource");
            Assert.AreEqual(3, cbSource.Items.Count);
            Assert.AreEqual("TV-IP422W Demo (203.0.113.2)", cbSource.Items[0]);
            Assert.AreEqual("RC Camera", fMain.Text);
        }

        [Test]
        public void ChoosingACameraShowsItsProfileAndItsPTZButtons()
        {
            // Three cameras: two of built-in PTZ types and one of type 42, which matches no
            // profile.
            WriteSettings("", new string[0], Camera("Pan", AXIS_PTZ, 80, "a", "b", 20),
                Camera("Still", (int)TCamProfile.TYPE_TRENDNET_PTZ, 80, "a", "b", 20), Camera("Lost", 42, 80, "a", "b", 20));
            OpenMain();
            ComboBox cbSource = Field<ComboBox>(fMain, "cbSource");
            Label lbWarn = Field<Label>(fMain, "lbWarn");

            // The first camera is selected on opening; its profile name shows in the info label
            // and it gets the zoom buttons.
            Assert.AreEqual("AXIS PTZ", Field<Label>(fMain, "lbInfo").Text);
            Assert.IsTrue(Field<Label>(fMain, "lbInfo").Visible);
            Assert.IsTrue(Field<Control>(fMain, "ibZoomIn").Visible);
            // Setting SelectedIndex runs the selection handler at once; this profile has pan
            // buttons but no zoom.
            cbSource.SelectedIndex = 1;
            Assert.AreEqual("TRENDnet PTZ", Field<Label>(fMain, "lbInfo").Text);
            Assert.IsTrue(Field<Control>(fMain, "ibLeft").Visible);
            Assert.IsFalse(Field<Control>(fMain, "ibZoomIn").Visible);
            Assert.IsFalse(lbWarn.Visible);

            // An unknown type shows the warning, disables the action menu and hides the PTZ
            // buttons.
            cbSource.SelectedIndex = 2;
            Assert.IsTrue(lbWarn.Visible);
            StringAssert.StartsWith("Camera profile was defined inaccurately", lbWarn.Text);
            Assert.IsFalse(Field<MenuItem>(fMain, "menuAction").Enabled);
            Assert.IsFalse(Field<Control>(fMain, "ibLeft").Visible);
        }

        [Test]
        public void UserProfileTypeGetsHundredAndLosesPTZWhenOff()
        {
            // Profile ID 5 with PTZ commands off but a left command set; the camera asks for type
            // 105.
            WriteSettings("", new string[] { Profile(5, "Mine", false, "/cgi/jpg/image.cgi", false, "/left") },
                Camera("Own", 105, 80, "a", "b", 20));
            OpenMain();

            // Type 105 finds the profile, so its ID was read as 105, and the left command is
            // blanked on load because PTZ is off, which hides the left button.
            Assert.AreEqual("Mine", Field<Label>(fMain, "lbInfo").Text);
            Assert.AreEqual(string.Empty, ((CamProfileItem[])Global("aCamProfiles"))[0].cmdPTZLeft);
            Assert.IsFalse(Field<Control>(fMain, "ibLeft").Visible);
        }

        [Test]
        public void SettingsOKSavesCameraProfileAndOptions()
        {
            string sSnapshots = Path.GetTempPath();
            WriteSettings("", new string[0], Camera("First", AXIS_PTZ, 80, "a", "b", 20));
            OpenMain();

            // Armed before the click, because the Settings dialog is modal and the click returns
            // only after OK.
            OnDialog(delegate(Form fSett)
            {
                // New on the camera tab adds a camera after First; on the profile tab New then
                // makes a profile from the one at index 3, whose zoom-in command shows up in the
                // saved file.
                Click(fSett, "menuNew");
                Field<TextBox>(fSett, "tbName").Text = "Stand-in";
                Field<TextBox>(fSett, "tbSource").Text = "127.0.0.1";
                Field<NumericUpDown>(fSett, "nudPort").Value = 8080;
                Field<TextBox>(fSett, "tbPassword").Text = "secret";
                Field<TabControl>(fSett, "tabSett").SelectedIndex = 1;
                Field<ComboBox>(fSett, "cbProfiles").SelectedIndex = 3;
                Click(fSett, "menuNew");
                Field<TextBox>(fSett, "tbPName").Text = "Mine";
                Field<TextBox>(fSett, "tbSnapshot").Text = sSnapshots;
                Field<CheckBox>(fSett, "chkHideInfo").Checked = true;
                Click(fSett, "menuOK");
            });
            Click(fMain, "menuSett");

            // The new camera is second in the list, and the first user profile gets ID 100.
            Assert.AreEqual("Stand-in (127.0.0.1)", Field<ComboBox>(fMain, "cbSource").Items[1]);
            string sProfiles = File.ReadAllText(SettingsFile("_CamProfilesPath"));
            StringAssert.Contains("ID=\"100\" Name=\"Mine\"", sProfiles);
            StringAssert.Contains("cmdPTZZoomIn=\"/axis-cgi/com/ptz.cgi?rzoom=400\"", sProfiles);

            NewStart(); // a new start reads them back
            CameraItem[] aCameras = (CameraItem[])Global("aCameras");
            Assert.AreEqual(2, aCameras.Length);
            Assert.AreEqual(8080, aCameras[1].Port);
            Assert.AreEqual("secret", aCameras[1].LoginPassword);
            Assert.AreEqual(true, Global("HideInfo"));
            // Compared without a trailing slash, since the temporary path and the saved one may
            // differ only there.
            Assert.AreEqual(sSnapshots.TrimEnd('/'), ((string)Global("SnapshotSavePath")).TrimEnd('/'));
        }

        [Test]
        public void SettingsCancelKeepsAll()
        {
            WriteSettings("", new string[0], Camera("First", AXIS_PTZ, 80, "a", "b", 20));
            // The bytes are kept to show that Cancel writes nothing, even after a name change and
            // two New clicks.
            byte[] aBefore = File.ReadAllBytes(SettingsFile("_SettingsPath"));
            OpenMain();

            OnDialog(delegate(Form fSett)
            {
                Field<TextBox>(fSett, "tbName").Text = "Changed";
                Click(fSett, "menuNew");
                Field<TabControl>(fSett, "tabSett").SelectedIndex = 1;
                Click(fSett, "menuNew");
                Click(fSett, "menuCancel");
            });
            Click(fMain, "menuSett");

            Assert.AreEqual(aBefore, File.ReadAllBytes(SettingsFile("_SettingsPath")));
            // Cancel leaves no user profile file and keeps the list text of the changed camera as
            // it was.
            Assert.IsFalse(File.Exists(SettingsFile("_CamProfilesPath")));
            Assert.AreEqual(1, ((CameraItem[])Global("aCameras")).Length);
            Assert.AreEqual("First (127.0.0.1)", Field<ComboBox>(fMain, "cbSource").Items[0]);
        }

        [Test]
        public void OnlyUnusedUserProfilesAreDeleted()
        {
            // Two user profiles, IDs 100 and 101; the only camera uses 101.
            WriteSettings("", new string[] { Profile(100, "Unused", false, "/a", false, ""), Profile(101, "Used", false, "/b", false, "") },
                Camera("First", 101, 80, "a", "b", 20));
            OpenMain();
            int iBuiltIn = -1, iUsed = -1, iUnused = -1;
            string sRefusal = null;

            OnDialog(delegate(Form fSett)
            {
                ComboBox cbProfiles = Field<ComboBox>(fSett, "cbProfiles");
                Field<TabControl>(fSett, "tabSett").SelectedIndex = 1;
                // Index 0 is built in; Del leaves it, and the count stays 6, four built-in plus
                // the two user profiles.
                cbProfiles.SelectedIndex = 0;
                Click(fSett, "menuDel");
                iBuiltIn = cbProfiles.Items.Count;
                // Index 5 is Used; deleting it opens a message box naming the camera that uses it,
                // answered by the nested handler, and the count stays 6.
                cbProfiles.SelectedIndex = 5;
                OnDialog(delegate(Form fBox)
                {
                    sRefusal = BoxText(fBox);
                    fBox.Close();
                });
                Click(fSett, "menuDel");
                iUsed = cbProfiles.Items.Count;
                // Index 4 is Unused and goes, leaving 5.
                cbProfiles.SelectedIndex = 4;
                Click(fSett, "menuDel");
                iUnused = cbProfiles.Items.Count;
                Click(fSett, "menuOK");
            });
            Click(fMain, "menuSett");

            Assert.AreEqual(6, iBuiltIn);
            StringAssert.Contains("First", sRefusal);
            Assert.AreEqual(6, iUsed);
            Assert.AreEqual(5, iUnused);
            string sProfiles = File.ReadAllText(SettingsFile("_CamProfilesPath"));
            StringAssert.Contains("Name=\"Used\"", sProfiles);
            StringAssert.DoesNotContain("Name=\"Unused\"", sProfiles);
            // The camera still shows its profile after OK.
            Assert.AreEqual("Used", Field<Label>(fMain, "lbInfo").Text);
        }

        [Test]
        public void AboutShowsTheVersion()
        {
            WriteSettings("", new string[0], Camera("First", AXIS_PTZ, 80, "a", "b", 20));
            OpenMain();
            string sText = null;

            OnDialog(delegate(Form fBox)
            {
                sText = BoxText(fBox);
                fBox.Close();
            });
            Click(fMain, "menuAbout");

            // The About box text is read from its fields by BoxText.
            StringAssert.Contains("version 2.1", sText);
        }

        [Test]
        public void EveryEncodedLoginDecodes()
        {
            MethodInfo miEnCode = tGlobal.GetMethod("EnCodeIt");
            MethodInfo miDeCode = tGlobal.GetMethod("DeCodeIt");
            for (int i = 0; i < 2000; i++) // each call draws its own key
            {
                // Encoding the same text and decoding it must give it back for each of the 2000
                // keys drawn.
                Assert.AreEqual("pass word", miDeCode.Invoke(null, new object[] { miEnCode.Invoke(null, new object[] { "pass word" }) }));
            }
        }

        [Test]
        public void ExitSavesSettingsWithLoginEncoded()
        {
            WriteSettings("", new string[0], Camera("First", AXIS_PTZ, 80, "a", "b", 20), Camera("Second", AXIS_PTZ, 81, "user", "pass word", 5));
            OpenMain();
            // Selecting the second camera sets the active source that Exit saves.
            Field<ComboBox>(fMain, "cbSource").SelectedIndex = 1;

            Click(fMain, "menuExit");

            Assert.IsTrue(fMain.IsDisposed);
            string sSettings = File.ReadAllText(SettingsFile("_SettingsPath"));
            // The login is encoded on save, so the plain password must not appear in the file, yet
            // a new start reads it back decoded.
            StringAssert.DoesNotContain("pass word", sSettings);
            StringAssert.Contains("<ActiveSourceID>1</ActiveSourceID>", sSettings);
            NewStart();
            CameraItem ci = ((CameraItem[])Global("aCameras"))[1];
            Assert.AreEqual("user", ci.LoginName);
            Assert.AreEqual("pass word", ci.LoginPassword);
            Assert.AreEqual(1, Global("ActiveSourceID"));
        }
    }
}
