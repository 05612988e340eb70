using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class AboutForm : System.Windows.Forms.Form
    {
        private Button btnOK;
        private PictureBox pictureBox1;
        private Label lblProductName;
        private Label lblVersion;
        private Label lblCopyright;
        private GroupBox groupBox1;
        private Label lblCopyWarning;
        private Label lblGaltarixProductName;
        private Label lblGaltarixProductVersion;
        private Container components;

        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, IntPtr operation, string lpFile, IntPtr lpParameters, IntPtr lpDirectory, int nShow);
        
        public AboutForm()
        {
            // Must run first, because the lines below overwrite properties of controls that it
            // creates and fills from resources.
            InitializeComponent();
            // The PRINOLOR brand keeps the icon applied from the form resources.
            if (!BrandProviderRegistry.IsPRINOLOR)
            {
                this.Icon = Resources.Icon;
            }

            // AboutForm_Load reads this text back for the accessible description, so it has to be
            // set before the form loads.
            lblVersion.Text = BrandProviderRegistry.Instance().GetFormatVersionNumber();
        }
        protected override void Dispose( bool disposing )
        {
            // Child components are released only when disposing is true; base disposal runs in
            // both cases.
            if(disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblProductName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblCopyWarning = new System.Windows.Forms.Label();
            this.lblGaltarixProductName = new System.Windows.Forms.Label();
            this.lblGaltarixProductVersion = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // lblProductName
            // 
            resources.ApplyResources(this.lblProductName, "lblProductName");
            this.lblProductName.Name = "lblProductName";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // lblCopyright
            // 
            resources.ApplyResources(this.lblCopyright, "lblCopyright");
            this.lblCopyright.Name = "lblCopyright";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblCopyWarning
            // 
            resources.ApplyResources(this.lblCopyWarning, "lblCopyWarning");
            this.lblCopyWarning.Name = "lblCopyWarning";
            // 
            // lblGaltarixProductName
            // 
            resources.ApplyResources(this.lblGaltarixProductName, "lblGaltarixProductName");
            this.lblGaltarixProductName.Name = "lblGaltarixProductName";
            // 
            // lblGaltarixProductVersion
            // 
            resources.ApplyResources(this.lblGaltarixProductVersion, "lblGaltarixProductVersion");
            this.lblGaltarixProductVersion.Name = "lblGaltarixProductVersion";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnOK;
            this.Controls.Add(this.lblGaltarixProductVersion);
            this.Controls.Add(this.lblGaltarixProductName);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblCopyWarning);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.AboutForm_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        /// <summary>
        /// perform the Help button click action.
        /// </summary>
        private void ShowHelp()
        {
            // Brand providers of type AEFIBrandProvider use web help. Every other brand opens
            // compiled HTML Help at the technical assistance topic id.
            if (BrandProviderRegistry.Instance() is AEFIBrandProvider)
            {
                // The relative part leads one folder up from the web help path into All_Shared, so
                // the page is resolved beside the brand's own help folder.
                WebHelp.Instance.ShowHelp(string.Format(@"{0}\{1}", BrandProviderRegistry.Instance().GetWebHelpPath(), @"..\All_Shared\c_technical_assistance_for_Galtarix_Product.html"));
            }
            else
            {
                ConfigInfo.HtmlHelp(this.Handle, BrandProviderRegistry.Instance().GetHelpPath(), (int)ConfigInfo.GHTMLHelpCommands.HH_HELP_CONTEXT, (int)ConfigInfo.GHelpTopics.TechAssistance);
            }
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            this.Text = BrandProviderRegistry.Instance().PRODUCT_NAME;

            lblProductName.Text = BrandProviderRegistry.Instance().PRODUCT_NAME;
            lblGaltarixProductName.Text = BrandProviderRegistry.Instance().GetGaltarixProductName();
            lblGaltarixProductVersion.Text = BrandProviderRegistry.Instance().GetGaltarixProductVersion();
            lblCopyright.Text = Properties.Resources.lblCopyright;
            lblCopyWarning.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblCopyWarning;

            this.btnOK.AccessibleDescription = BrandProviderRegistry.Instance().PRODUCT_NAME + this.lblVersion.Text + Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblCopyright + Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblCopyWarning;
       }

        private void AboutForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            this.ShowHelp();
        }
    }
}
