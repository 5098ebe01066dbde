/*
 * Shared base of the test fixtures: reaches the program's GlobalArea settings store and the main
 * window's private controls by reflection, writes the settings files a test starts from, and
 * answers modal dialogs. Before each test the settings files are deleted and GlobalArea is
 * emptied, so a test begins as a first start unless it calls WriteSettings; after each test the
 * main window is closed through its Exit menu. A test writes settings, then opens the window, then
 * arms OnDialog before clicking a menu that opens a dialog.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using MisaLin;

namespace RCCameraTests
{
    // What the tests share: GlobalArea as the program reaches it, the settings files next to the RCCamera.exe
    // that the tests run, the main window as Program.Main makes it, and the answers to dialogs while they are open.
    public class Fixture
    {
        /// <summary>
        /// Looked up by name in the program's assembly; Global, SetGlobal, SettingsFile and the
        /// method calls in the tests all go through it.
        /// </summary>
        protected static readonly Type tGlobal = typeof(FormMain).Assembly.GetType("MisaLin.GlobalArea");
        protected FormMain fMain;

        static Fixture()
        {
            // Lets exceptions in event handlers reach the caller, so a failing handler fails the
            // test instead of raising the thread-exception dialog; the mode must be set before any
            // window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        protected static object Global(string sName)
        {
            return tGlobal.GetProperty(sName).GetValue(null, null);
        }

        protected static void SetGlobal(string sName, object oValue)
        {
            tGlobal.GetProperty(sName).SetValue(null, oValue, null);
        }

        protected static string SettingsFile(string sField)
        {
            // Reads a private static string field holding the path of one settings file.
            return (string)tGlobal.GetField(sField, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        protected static T Field<T>(object o, string sName)
        {
            // Looks only at fields declared on the object's own runtime type; a private field of a
            // base class is not found.
            return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        protected static void Click(object oForm, string sMenu)
        {
            // PerformClick runs the handlers synchronously; when they open a modal dialog the call
            // returns only after it closes.
            Field<MenuItem>(oForm, sMenu).PerformClick();
        }

        protected static CameraItem Camera(string sName, int iType, int iPort, string sLogin, string sPassword, int iRefresh)
        {
            CameraItem ci = new CameraItem();
            ci.Name = sName;
            ci.Type = iType;
            ci.Source = "127.0.0.1";
            ci.Port = iPort;
            ci.LoginName = sLogin;
            ci.LoginPassword = sPassword;
            ci.RefreshInterval = iRefresh;
            return ci;
        }

        // A user profile as RCCamera_CamProfiles.xml holds it
        protected static string Profile(int iID, string sName, bool bHTTP10, string sGetImage, bool bPTZ, string sPTZLeft)
        {
            return string.Format("<CamProfile ID=\"{0}\" Name=\"{1}\" UseHTTP10=\"{2}\" cmdGetInfo=\"\" resGetInfoField=\"\" cmdGetImage=\"{3}\" " +
                "UsePTZCmd=\"{4}\" cmdPTZLeft=\"{5}\" cmdPTZRight=\"\" cmdPTZUp=\"\" cmdPTZDown=\"\" cmdPTZHome=\"\" cmdPTZZoomIn=\"\" cmdPTZZoomOut=\"\" />",
                iID, sName, bHTTP10, sGetImage, bPTZ, sPTZLeft);
        }

        protected static void WriteSettings(string sSnapshotPath, string[] aUserProfiles, params CameraItem[] aCameras)
        {
            // Globals are set, saved to the files and then cleared, so the window opened next
            // reads everything back from disk as a fresh start does.
            SetGlobal("aCameras", aCameras);
            SetGlobal("SnapshotSavePath", sSnapshotPath);
            tGlobal.GetMethod("SaveSettings").Invoke(null, null);
            tGlobal.GetMethod("LoadCamProfiles", Type.EmptyTypes).Invoke(null, null); // the first start writes the built-in profiles
            SetGlobal("aCameras", null);
            SetGlobal("aCamProfiles", null);
            // User profiles are written last and replace that file as a whole.
            if (aUserProfiles.Length > 0)
                File.WriteAllText(SettingsFile("_CamProfilesPath"), "<CamProfiles>" + string.Join("", aUserProfiles) + "</CamProfiles>");
        }

        [SetUp]
        public void ResetSettings()
        {
            // File.Delete does nothing when a file is missing, so the first test needs no care
            // here.
            File.Delete(SettingsFile("_SettingsPath"));
            File.Delete(SettingsFile("_CamProfilesPath"));
            File.Delete(SettingsFile("_CamProfilesDefPath"));
            NewStart();
        }

        // GlobalArea as a new start of the program finds it: nothing read yet
        protected static void NewStart()
        {
            // Settings tests read these properties again after this call and get the values saved
            // in the files.
            SetGlobal("aCameras", null);
            SetGlobal("aCamProfiles", null);
            SetGlobal("HideInfo", false);
            SetGlobal("SnapshotSavePath", string.Empty);
            SetGlobal("ActiveSourceID", 0);
        }

        [TearDown]
        public void CloseMain()
        {
            // A test that already exited leaves a disposed window, which is not clicked again;
            // Exit also saves settings, which the next ResetSettings deletes.
            if (fMain != null && !fMain.IsDisposed) Click(fMain, "menuExit");
            fMain = null;
        }

        protected FormMain OpenMain()
        {
            fMain = new FormMain();
            fMain.Show();
            // DoEvents lets the messages queued by Show run before the test looks at controls.
            Application.DoEvents();
            return fMain;
        }

        protected static void Pump(int iMilliseconds)
        {
            // Keeps handling messages in 10 ms steps so timers, including those of OnDialog and
            // the main window, can fire while the test waits.
            DateTime tEnd = DateTime.Now.AddMilliseconds(iMilliseconds);
            while (DateTime.Now < tEnd)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // The texts a message box shows
        protected static string BoxText(Form fBox)
        {
            // Collects the title and every private string field of the box's own type; field order
            // is not fixed, so callers only search the result.
            string sText = fBox.Text;
            foreach (FieldInfo fi in fBox.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (fi.FieldType == typeof(string)) sText += "\n" + fi.GetValue(fBox);
            }
            return sText;
        }

        // Answers the next form that opens (a dialog or a message box) once it shows
        protected static void OnDialog(Action<Form> aAnswer)
        {
            // The form that opens next takes this index in OpenForms.
            int iOpen = Application.OpenForms.Count;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            // The timer ticks inside the modal dialog's own message loop, so the answer runs while
            // the Click that opened the dialog is still blocked.
            timer.Tick += delegate
            {
                if (Application.OpenForms.Count <= iOpen || !Application.OpenForms[iOpen].Visible) return;
                // Disposed first so the answer runs only once; an answer may arm another OnDialog
                // for a box its dialog opens.
                timer.Dispose();
                aAnswer(Application.OpenForms[iOpen]);
            };
            timer.Start();
        }
    }
}
