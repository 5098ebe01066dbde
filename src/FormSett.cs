/*
 * Edits cameras, camera profiles and two display options in arrays local to the form, and writes
 * them back to GlobalArea only when OK is chosen. Each selector combo's items stay index-parallel
 * with its array, and cbType mirrors cbProfiles, so one index is valid in all of them. Changing a
 * selector runs the matching Store method for the old row, then the Show method, which moves the
 * index to the new row. The bLoading flag silences the selector handlers while code edits the
 * lists.
 */
using System;
using System.Windows.Forms;

namespace MisaLin
{
public partial class FormSett : Form
{
    /// <summary>
    /// Item i is shown as cbCameras item i.
    /// </summary>
    private CameraItem[] aCameras;
    /// <summary>
    /// Item i is shown as item i of both cbProfiles and cbType, and a camera's TypeIndex points
    /// into it.
    /// </summary>
    private CamProfileItem[] aCamProfiles;
    private int iCamera = -1; //camera shown in the fields
    private int iProfile = -1; //profile shown in the fields
    private bool bLoading = false; //lists are being changed by the code

    public FormSett()
    {
        InitializeComponent();

        // Clone duplicates the array, so adding or removing cameras here leaves
        // GlobalArea.aCameras unchanged until OK.
        aCameras = (CameraItem[])GlobalArea.aCameras.Clone();
        aCamProfiles = GlobalArea.LoadCamProfiles(true, ref aCameras);

        foreach (CamProfileItem cp in aCamProfiles)
        {
            cbProfiles.Items.Add(cp.Name);
            cbType.Items.Add(cp.Name);
        } //foreach
        foreach (CameraItem ci in aCameras)
        {
            cbCameras.Items.Add(ci.Name + " (" + ci.Source + ")");
        } //foreach

        tbSnapshot.Text = GlobalArea.SnapshotSavePath;
        chkHideInfo.Checked = GlobalArea.HideInfo;

        // Raises cbProfiles_SelectedIndexChanged, which finds iProfile at -1, skips the store and
        // shows the first profile, so at least one profile is expected. With no cameras,
        // ShowCamera is called directly and the fields stay disabled.
        cbProfiles.SelectedIndex = 0;
        if (aCameras.Length > 0) cbCameras.SelectedIndex = 0;
        else ShowCamera();
    } //FormSett()

    /// <summary>
    /// Leaves the selector enabled, so the list stays usable while the fields are locked.
    /// </summary>
    private void EnableFields(Control cPage, Control cList, bool bEnabled)
    {
        foreach (Control c in cPage.Controls)
        {
            if (c != cList) c.Enabled = bEnabled;
        } //foreach
    } //EnableFields

    /// <summary>
    /// Sets iCamera before filling the fields, so a later StoreCamera writes back to the same row.
    /// With no selection, a blank item with TypeIndex -1 clears the profile combo.
    /// </summary>
    private void ShowCamera()
    {
        iCamera = cbCameras.SelectedIndex;
        CameraItem ci = new CameraItem();
        ci.TypeIndex = -1;
        if (iCamera >= 0) ci = aCameras[iCamera];

        tbName.Text = ci.Name;
        cbType.SelectedIndex = ci.TypeIndex;
        tbSource.Text = ci.Source;
        // Port and RefreshInterval must lie within 0–65535 and 0–86400, or NumericUpDown throws
        // when Value is set.
        nudPort.Value = ci.Port;
        tbLogin.Text = ci.LoginName;
        tbPassword.Text = ci.LoginPassword;
        nudRefresh.Value = ci.RefreshInterval;
        EnableFields(tabCameras, cbCameras, iCamera >= 0);
    } //ShowCamera

    private void StoreCamera()
    {
        if (iCamera < 0) return;

        aCameras[iCamera].Name = tbName.Text;
        // Type is copied only when a profile is selected, while TypeIndex is stored either way, so
        // -1 records no choice.
        if (cbType.SelectedIndex >= 0) aCameras[iCamera].Type = aCamProfiles[cbType.SelectedIndex].Type;
        aCameras[iCamera].TypeIndex = cbType.SelectedIndex;
        aCameras[iCamera].Source = tbSource.Text;
        aCameras[iCamera].Port = (int)nudPort.Value;
        aCameras[iCamera].LoginName = tbLogin.Text;
        aCameras[iCamera].LoginPassword = tbPassword.Text;
        aCameras[iCamera].RefreshInterval = (int)nudRefresh.Value;

        // If rewriting the item text raises SelectedIndexChanged, the flag makes the handler
        // return instead of storing and showing again.
        bLoading = true;
        cbCameras.Items[iCamera] = tbName.Text + " (" + tbSource.Text + ")";
        bLoading = false;
    } //StoreCamera

    private void ShowProfile()
    {
        iProfile = cbProfiles.SelectedIndex;
        // Needs a selected profile. Read-only profiles are shown with their fields disabled.
        CamProfileItem cp = aCamProfiles[iProfile];

        tbPName.Text = cp.Name;
        chkHTTP10.Checked = cp.bUseHTTP10;
        tbGetInfo.Text = cp.cmdGetInfo;
        tbInfoField.Text = cp.resGetInfoField;
        tbGetImage.Text = cp.cmdGetImage;
        chkPTZ.Checked = cp.bUsePTZCmd;
        tbPTZLeft.Text = cp.cmdPTZLeft;
        tbPTZRight.Text = cp.cmdPTZRight;
        tbPTZUp.Text = cp.cmdPTZUp;
        tbPTZDown.Text = cp.cmdPTZDown;
        tbPTZHome.Text = cp.cmdPTZHome;
        tbPTZZoomIn.Text = cp.cmdPTZZoomIn;
        tbPTZZoomOut.Text = cp.cmdPTZZoomOut;
        EnableFields(tabProfiles, cbProfiles, !cp.bReadOnly);
    } //ShowProfile

    private void StoreProfile()
    {
        if (iProfile < 0 || aCamProfiles[iProfile].bReadOnly) return;

        aCamProfiles[iProfile].Name = tbPName.Text;
        aCamProfiles[iProfile].bUseHTTP10 = chkHTTP10.Checked;
        aCamProfiles[iProfile].cmdGetInfo = tbGetInfo.Text;
        aCamProfiles[iProfile].resGetInfoField = tbInfoField.Text;
        aCamProfiles[iProfile].cmdGetImage = tbGetImage.Text;
        aCamProfiles[iProfile].bUsePTZCmd = chkPTZ.Checked;
        aCamProfiles[iProfile].cmdPTZLeft = tbPTZLeft.Text;
        aCamProfiles[iProfile].cmdPTZRight = tbPTZRight.Text;
        aCamProfiles[iProfile].cmdPTZUp = tbPTZUp.Text;
        aCamProfiles[iProfile].cmdPTZDown = tbPTZDown.Text;
        aCamProfiles[iProfile].cmdPTZHome = tbPTZHome.Text;
        aCamProfiles[iProfile].cmdPTZZoomIn = tbPTZZoomIn.Text;
        aCamProfiles[iProfile].cmdPTZZoomOut = tbPTZZoomOut.Text;

        bLoading = true;
        // Both combos get the new name, so they stay parallel with aCamProfiles.
        cbProfiles.Items[iProfile] = tbPName.Text;
        cbType.Items[iProfile] = tbPName.Text;
        bLoading = false;
    } //StoreProfile

    #region Form objects events

    private void cbCameras_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (bLoading) return;
        // Store must come first while iCamera still holds the old row: moving from row 0 to row 2
        // saves the fields into camera 0, then ShowCamera sets iCamera to 2.
        StoreCamera();
        ShowCamera();
    } //cbCameras_SelectedIndexChanged

    private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (bLoading) return;
        StoreProfile();
        ShowProfile();
    } //cbProfiles_SelectedIndexChanged

    private void menuNew_Click(object sender, EventArgs e)
    {
        // Pending edits are saved first, because the selection changes below put another row in
        // the fields.
        StoreCamera();
        StoreProfile();

        if (tabSett.SelectedTab == tabCameras)
        {
            aCameras = (CameraItem[])GlobalArea.IncArray(aCameras);
            int i = aCameras.Length - 1;
            // Named after the new count, so "Camera 4" when three exist. The list text uses the
            // same Name (Source) form with an empty source.
            aCameras[i].Name = "Camera " + aCameras.Length.ToString();
            aCameras[i].Type = aCamProfiles[0].Type;
            aCameras[i].TypeIndex = 0;
            aCameras[i].Source = string.Empty;
            aCameras[i].Port = 80;
            aCameras[i].LoginName = string.Empty;
            aCameras[i].LoginPassword = string.Empty;
            aCameras[i].RefreshInterval = 20;

            cbCameras.Items.Add(aCameras[i].Name + " ()");
            cbCameras.SelectedIndex = i;
        } //if
        else if (tabSett.SelectedTab == tabProfiles)
        { // a copy of the shown profile, as user profile
            CamProfileItem cp = aCamProfiles[iProfile];
            cp.bReadOnly = false;
            // Yields at least 100 and more than every existing Type of 100 or more. With types 0–3
            // it stays 100, and with 100 and 101 present it becomes 102.
            cp.Type = 100;
            foreach (CamProfileItem p in aCamProfiles)
            {
                if (p.Type >= cp.Type) cp.Type = p.Type + 1;
            } //foreach

            aCamProfiles = (CamProfileItem[])GlobalArea.IncArray(aCamProfiles);
            aCamProfiles[aCamProfiles.Length - 1] = cp;
            cbType.Items.Add(cp.Name);
            cbProfiles.Items.Add(cp.Name);
            // Stores the old profile and shows the copy, with its fields enabled.
            cbProfiles.SelectedIndex = aCamProfiles.Length - 1;
        } //else
    } //menuNew_Click

    private void menuDel_Click(object sender, EventArgs e)
    {
        StoreCamera();
        StoreProfile();

        if (tabSett.SelectedTab == tabCameras && iCamera >= 0)
        {
            aCameras = (CameraItem[])GlobalArea.DelArrayItem(aCameras, iCamera);
            // Keeps the handler from storing the deleted camera's fields into the row that moves
            // into its slot, so ShowCamera is called directly. Deleting row 2 of 3 selects row 1,
            // and deleting the only camera selects -1.
            bLoading = true;
            cbCameras.Items.RemoveAt(iCamera);
            cbCameras.SelectedIndex = Math.Min(iCamera, aCameras.Length - 1);
            bLoading = false;
            ShowCamera();
        } //if
        else if (tabSett.SelectedTab == tabProfiles && !aCamProfiles[iProfile].bReadOnly)
        {
            // A profile that any camera still uses, matched by Type, is kept, and the user is told
            // which camera uses it.
            int iUser = GlobalArea.LookCamProfileInSources(ref aCameras, aCamProfiles[iProfile].Type);
            if (iUser != -1)
            {
                MessageBox.Show("The profile is used by the camera " + aCameras[iUser].Name + ".", this.Text);
                return;
            } //if

            aCamProfiles = (CamProfileItem[])GlobalArea.DelArrayItem(aCamProfiles, iProfile);
            // Cameras pointing past the removed profile shift down by one, so TypeIndex 5 becomes
            // 4 after profile 4 is deleted.
            for (int i = 0; i < aCameras.Length; i++)
            {
                if (aCameras[i].TypeIndex > iProfile) aCameras[i].TypeIndex--;
            } //for
            bLoading = true;
            cbType.Items.RemoveAt(iProfile);
            cbProfiles.Items.RemoveAt(iProfile);
            cbProfiles.SelectedIndex = iProfile - 1;
            bLoading = false;
            ShowProfile();
            // Refreshes the camera's profile combo, whose items have moved.
            ShowCamera();
        } //else
    } //menuDel_Click

    private void menuOK_Click(object sender, EventArgs e)
    {
        StoreCamera();
        StoreProfile();

        GlobalArea.aCameras = aCameras;
        GlobalArea.SaveCamProfiles(aCamProfiles);
        GlobalArea.aCamProfiles = null; //the main window loads the profiles in use again
        GlobalArea.HideInfo = chkHideInfo.Checked;
        GlobalArea.SnapshotSavePath = tbSnapshot.Text;
        GlobalArea.SaveSettings();

        // Closes the dialog when it is shown modally.
        this.DialogResult = DialogResult.OK;
    } //menuOK_Click

    private void menuCancel_Click(object sender, EventArgs e)
    {
        // Closes without the GlobalArea assignments and saves that OK performs.
        this.DialogResult = DialogResult.Cancel;
    } //menuCancel_Click

    #endregion

}} //namespace
