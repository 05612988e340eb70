/*
 * Lets the user pick a VRS profile by name from the list the caller passes in, or type a new name
 * when the dialog is opened for saving. The list is kept by reference, so reading SelectedProfile
 * with an unknown name appends a new profile to the caller's list. OK closes the dialog with
 * DialogResult.OK only once SelectedProfile returns a profile.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    using Brand;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public partial class frmVRSProfiles : Form
    {
        /// <summary>
        /// Name being looked up by SelectedProfile; it is static, so every instance of the dialog
        /// shares it.
        /// </summary>
        private static string IDtoFind = string.Empty;
        public bool Save;
        List<VRSProfile> _vrsProfiles;

        /// <summary>
        /// Reading this property can show a message box and can add to the profile list. Example:
        /// typing Invoices when no profile has that name appends a new VRSProfile named Invoices,
        /// and a second read finds it and adds nothing.
        /// </summary>
        public VRSProfile SelectedProfile
        {
            get
            {
                // Returns null only when nothing is selected and no text has been typed.
                if (this.cboProfiles.SelectedIndex < 0 && string.IsNullOrEmpty(this.cboProfiles.Text))
                {
                    MessageBox.Show("Select an existing profile name or enter a new profile name", BrandProviderRegistry.Instance().MESSAGEBOX_TITLE);
                    return null;
                }
                // Typed text is used only when no list item is selected.
                if (this.cboProfiles.SelectedIndex < 0)
                {
                    IDtoFind = this.cboProfiles.Text;
                }
                else
                {
                    IDtoFind = this.cboProfiles.SelectedItem.ToString();
                }
                VRSProfile profileToReturn = this._vrsProfiles.Find((p) => p.Name == IDtoFind);
                if (profileToReturn == null)
                {
                    profileToReturn = new VRSProfile();
                    profileToReturn.Name = IDtoFind;
                    this._vrsProfiles.Add(profileToReturn);
                }
                return profileToReturn;
            }
        }

        public frmVRSProfiles(List<VRSProfile> vrsProfiles, bool bSave)
        {
            InitializeComponent();
            Text = Properties.Resources.frmVrsProfiles;
            btnCancel.Text = Properties.Resources.btnCancel;
            btnOk.Text = Properties.Resources.btnOk;
            _vrsProfiles = vrsProfiles;
            this.Save = bSave;
            // In save mode the combo box is editable so that a new name can be typed; otherwise
            // DropDownList limits the choice to existing names.
            if (this.Save)
            {
                this.cboProfiles.DropDownStyle = ComboBoxStyle.DropDown;
            }
            foreach (VRSProfile profile in vrsProfiles)
            {
                ComboItem item = new ComboItem(profile.Name, profile.Name);
                this.cboProfiles.Items.Add(item);
            }
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (this.SelectedProfile != null)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Changes the label above the combo box, not the window caption.
        /// </summary>
        public void SetDialogTitle(string text)
        {
            lblProfile.Text = text;
        }
    }
}
