using System;
using System.ComponentModel;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
   /// <summary>
   /// Represent the basic import connector configuration dialog.
   /// </summary>
    public partial class frmEditBaseImport : System.Windows.Forms.Form
    {
        #region public methods

        /// <summary>
        /// Return the display name.
        /// </summary>
      public string DisplayName
            {
                get 
                { 

                    // Read live from the text box, so after OK it holds the name that passed the
                    // empty check; after Cancel it holds whatever was last typed.
                    return frmBaseImportTxtDisplayName.Text; 
                }
            }

      #endregion

        #region construction

        /// <summary>
        /// Initialize a new instance of <see cref="frmEditBaseImport"/>.
        /// </summary>
        /// <param name="prefix">The display name.</param>
        public frmEditBaseImport(string prefix)
        {
         // Must run first, because every control assigned below is created here.
         this.InitializeComponent();

         // Change icon to display the new product name
         if (Brand.BrandProviderRegistry.IsPRINOLOR == false)
         {
            this.Icon = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Icon;
         }

         // Prefills the name with the given prefix; a null or empty prefix leaves the box empty,
         // which OK then rejects.
         this.frmBaseImportTxtDisplayName.Text = prefix;

         // Replaces the designer's "#" placeholder texts with localized resources.
         this.frmEditBaseImportlblDisplayName.Text = Resources.frmEditBaseImportlblDisplayName;
         this.btnBaseImportOK.Text = Resources.btnBaseImportOK;
         this.btnBaseImportCancel.Text = Resources.btnBaseImportCancel;
         this.frmEditBaseImportlblInfo.Text = Resources.frmEditBaseImportlblInfo;

        }

        #endregion

        #region private methods

        #region event handler
       /// <summary>
       /// Called if the user clicked the Ok button.
       /// </summary>
       /// <param name="sender">sender of type <see cref="object"/>.</param>
       /// <param name="e">e of type <see cref="EventArgs"/>.</param>
        private void btnBaseImportOK_Click(object sender, EventArgs e)
        {
         // Only a null or empty name is rejected, and the dialog stays open for correction; a name
         // of spaces passes.
         if (String.IsNullOrEmpty(this.frmBaseImportTxtDisplayName.Text))
            {
                MessageBox.Show(Resources.MessagePOP3DisplayNameEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
         else
         {
            this.DialogResult = DialogResult.OK;
            this.Close();
         }
 
        }
      #endregion
      
      #endregion
    }
}
