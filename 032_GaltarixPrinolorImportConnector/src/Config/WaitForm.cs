/*
 * Shows a small wait dialog with one status label and a wait cursor, kept in a static field so
 * that only static methods drive it. ShowMessage builds and shows a new form owned by the given or
 * active form. SetMessage changes the label text while the form is visible, and HideMessage closes
 * the form and clears the field.
 */
#region using

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion using

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// This forms type is locked down to controlled use in this version.
    /// You can show/hide global default wait form.
    /// </summary>
    internal class WaitForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblStatus;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The form currently shown. ShowMessage sets it and HideMessage clears it; each
        /// ShowMessage call replaces it with a newly built form.
        /// </summary>
        private static WaitForm cm_oInstance;

        /// <summary>
        /// Private, so forms are created only through ShowMessage.
        /// </summary>
        private WaitForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WaitForm));
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.AccessibleDescription = resources.GetString("lblStatus.AccessibleDescription");
            this.lblStatus.AccessibleName = resources.GetString("lblStatus.AccessibleName");
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblStatus.Anchor")));
            this.lblStatus.AutoSize = ((bool)(resources.GetObject("lblStatus.AutoSize")));
            this.lblStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblStatus.Dock")));
            this.lblStatus.Enabled = ((bool)(resources.GetObject("lblStatus.Enabled")));
            this.lblStatus.Font = ((System.Drawing.Font)(resources.GetObject("lblStatus.Font")));
            this.lblStatus.Image = ((System.Drawing.Image)(resources.GetObject("lblStatus.Image")));
            this.lblStatus.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStatus.ImageAlign")));
            this.lblStatus.ImageIndex = ((int)(resources.GetObject("lblStatus.ImageIndex")));
            this.lblStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblStatus.ImeMode")));
            this.lblStatus.Location = ((System.Drawing.Point)(resources.GetObject("lblStatus.Location")));
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblStatus.RightToLeft")));
            this.lblStatus.Size = ((System.Drawing.Size)(resources.GetObject("lblStatus.Size")));
            this.lblStatus.TabIndex = ((int)(resources.GetObject("lblStatus.TabIndex")));
            this.lblStatus.Text = resources.GetString("lblStatus.Text");
            this.lblStatus.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStatus.TextAlign")));
            this.lblStatus.Visible = ((bool)(resources.GetObject("lblStatus.Visible")));
            // 
            // WaitForm
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.lblStatus);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "WaitForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Shows a non-modal text message box to the user and disables the form
        /// </summary>
        /// <param name="oOwner"></param>
        /// <param name="strMessage"></param>
        public static void ShowMessage(System.Windows.Forms.Form oOwner, string strMessage)
        {
            cm_oInstance = new WaitForm();

            cm_oInstance.lblStatus.Text = strMessage;

            if (oOwner == null)
            {
                // With no owner given, the form attaches to whichever form is active, if any, and
                // centres on it; otherwise it centres on the screen.
                oOwner = System.Windows.Forms.Form.ActiveForm;
            }

            cm_oInstance.Owner = oOwner;
            if (oOwner != null)
            {
                cm_oInstance.CenterToParent();
            }
            else
            {
                cm_oInstance.CenterToScreen();
            }

            cm_oInstance.Show();
            // Show is non-modal, so DoEvents processes pending messages and lets the form paint
            // before the caller continues on the same thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Hides the wait form
        /// </summary>
        public static void HideMessage()
        {
            if (cm_oInstance == null)
                return;

            if (cm_oInstance.IsDisposed)
                return;

            cm_oInstance.Owner = null;
            cm_oInstance.Hide();
            cm_oInstance.Close();
            // Clearing the field makes any later HideMessage call return early.
            cm_oInstance = null;
        }

        /// <summary>
        /// Sets the message being shown on the wait form
        /// Call ShowMessage before this
        /// </summary>
        /// <param name="strText"></param>
        public static void SetMessage(string strText)
        {
            // cm_oInstance is not null-checked here, so this method may only run between
            // ShowMessage and HideMessage.
            if (!cm_oInstance.Visible)
            {
                return;
            }
            cm_oInstance.lblStatus.Text = strText;
            // Refresh repaints immediately, so the new text appears without waiting for the
            // message loop.
            cm_oInstance.Refresh();
        }


    }
}
