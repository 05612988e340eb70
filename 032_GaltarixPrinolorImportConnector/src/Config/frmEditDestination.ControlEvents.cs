/*
 * Event handlers and checks for the destination editing form. They keep the in-memory
 * _destinationConfig in step with combo and numeric controls, and enable or disable dependent
 * controls as other controls change. IsValidXsltFileAvailable checks a mapping or rendering XSLT
 * stored under the brand schemas path in the destination's FolderID subfolder. It checks that the
 * file exists, that its stylesheet version matches the required one, and, for rendering, that
 * every referenced image can be found. The scaling handlers compare the two scale selections
 * through the ScalingSettings lookup and revert an invalid choice to the saved configuration
 * value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public partial class frmEditDestination : Form
	{
      /// <summary>
      /// Returns false only when the stylesheet is invalid or unusable, and shows a message box for
      /// each problem found. A missing file only raises a warning and still returns true, so the
      /// caller can go on without the file.
      /// </summary>
      private bool IsValidXsltFileAvailable(DestinationConfig newConfig, string sXsltFileName, string sReqXsltVersion, bool bRendering)
      {
         string sXsltFilePath;
         string sAltovaXsltVersion = string.Empty;
         // Despite its name, this holds the destination's folder path (schemas root plus
         // FolderID), which is later used as the base for resolving image paths.
         string sFolderID = System.IO.Path.Combine(BrandProviderRegistry.Instance().GetSchemasPath(), newConfig.FolderID);
         sXsltFilePath = System.IO.Path.Combine(sFolderID, sXsltFileName);
         try
         {
            if (!System.IO.File.Exists(sXsltFilePath))
            {
               MessageBox.Show(string.Format(bRendering ? Resources.MessageRenderingXsltNotExist : Resources.MessageXmlMappingXsltNotExist, sXsltFilePath),
                                             BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
               return true;
            }
            XmlDocument XslDoc = new XmlDocument();
            XslDoc.Load(sXsltFilePath);
            // XPath needs a namespace manager that maps the "xsl" prefix; without it the prefixed
            // query below would not match the stylesheet root.
            XmlNamespaceManager ns = GetXmlNsManager4Altova(XslDoc);
            XmlNode stylesheet = XslDoc.SelectSingleNode("xsl:stylesheet", ns);
            if (stylesheet != null)
            {
               XmlAttribute xAttr = stylesheet.Attributes["version"];
               if (xAttr != null)
               {
                  sAltovaXsltVersion = xAttr.Value;
               }
            }
            // If there is no stylesheet root or no version attribute, the version stays empty and
            // differs from any non-empty required version. For example, a stylesheet declaring
            // "1.0" when "2.0" is required is rejected, and both values appear in the message.
            if (sAltovaXsltVersion != sReqXsltVersion)
            {
               MessageBox.Show(string.Format(bRendering ? Resources.MessageRenderingXsltWrongVersion : Resources.MessageXmlMappingXsltWrongVersion, sAltovaXsltVersion, sReqXsltVersion),
                                             BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                             MessageBoxButtons.OK, MessageBoxIcon.Error);
               return false;
            }
            if (bRendering)
            {
               bool bRelativePaths4Image = false;
               bool bRelativePaths4Html = false;
               string curFolderBackupPath = System.IO.Directory.GetCurrentDirectory();
               // The helper returns the image file names found in the stylesheet and reports
               // through the ref flags whether image and HTML references are relative.
               string[] imageFileNames = CollectImageFilesNamesFromXSLT(sXsltFilePath, ref sAltovaXsltVersion, ref bRelativePaths4Image, ref bRelativePaths4Html);
               List<string> missingFiles = new List<string>();
               if (imageFileNames.Length > 0)
               {
                  // Image names may be relative, so the current directory is switched to the
                  // destination folder while File.Exists runs and is then put back. Relative names
                  // therefore resolve against the folder, not the process's working directory.
                  Directory.SetCurrentDirectory(sFolderID);
                  foreach (string sFileName in imageFileNames)
                  {
                     if (!System.IO.File.Exists(sFileName))
                     {
                        missingFiles.Add(sFileName);
                     }
                  }
                  Directory.SetCurrentDirectory(curFolderBackupPath);
               }
               if (missingFiles.Count > 0)
               {
                  StringBuilder sb = new StringBuilder();
                  sb.Append(Resources.MessageRenderingXsltWithMissingImageFiles);
                  foreach (string missingFile in missingFiles)
                  {
                     // Each missing file goes on its own line after the heading text, so the user
                     // sees the full list in one message.
                     sb.Append("\n\r");
                     sb.Append(missingFile);
                  }
                  MessageBox.Show(sb.ToString(),
                                BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                  return false;
               }
               // This check applies only when more than one image is referenced. For example, two
               // images referenced by absolute paths are rejected, while a single image passes
               // whatever its path style.
               if (imageFileNames.Length > 1)
               {
                  if (!bRelativePaths4Image)
                  {
                     MessageBox.Show(Resources.MessageXsltImportLinkedImages,
                                    BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                     return false;
                  }
               }
            }
         }
         catch (Exception)
         {
            // Any exception from loading, parsing or querying the stylesheet ends here and is
            // reported as an invalid mapping XSLT, including for rendering stylesheets.
            MessageBox.Show(string.Format(Resources.MessageMappingXsltInvalid, sXsltFilePath),
                                    BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
         }

         return true;
		}
      
      private void lbFolderFieldVars_KeyPress(object sender, KeyPressEventArgs e)
		{
            // Enter on a selected variable inserts it, so the list works from the keyboard as well
            // as with the mouse.
            if ('\r' == e.KeyChar && lbFolderFieldVars.SelectedItem != null)
            {
               InsertField(lbFolderFieldVars.SelectedItem.ToString());
            }
		}
    
      private void numImageQuality_ValueChanged(object sender, EventArgs e)
      {
         _destinationConfig.ImageQuality = (int)numImageQuality.Value;
      }

      private void cboImgFormat_SelectedIndexChanged(object sender, EventArgs e)
      {
         SetControlState();
      }
    

      private void cmbHandleMisMatchFields_SelectedIndexChanged(object sender, EventArgs e)
      {
         // The selected index is cast straight to the enum, so the combo items must be listed in
         // the same order as the enum values.
         _destinationConfig.MsgImportMode = (eMsgImportMode)cmbHandleMisMatchFields.SelectedIndex;
      }

      private void cmbHandleReceptionError_SelectedIndexChanged(object sender, EventArgs e)
      {
         _destinationConfig.MsgImportMode_ReceptionError = (eMsgImportMode_RecptionError)cmbHandleReceptionError.SelectedIndex;
      }

      private void chkIncludeOriginalContentMSG_CheckedChanged(object sender, EventArgs e)
      {
         SetControlState();
      }

      private void btnBrowseBeforemappingScript_Click(object sender, EventArgs e)
      {
         using (OpenFileDialog dialog = new OpenFileDialog())
         {
            dialog.Filter = BROWSE_CSHARP_FILES_PATTERN;
            if(dialog.ShowDialog() == DialogResult.OK)
            {
               // The chosen C# script path goes into the reroute script text box; the filter
               // limits browsing to the C# pattern constant.
               this.txtReRouteScriptPath.Text = dialog.FileName;
            }
         }
      }

      private void chkEdiToXMl_Click(object sender, EventArgs e)
      {
         SetControlState();
      }

      private void chkDisableForcingUniqueName_Click(object sender, EventArgs e)
      {
         // Unchecking restores the "{Batch-Id}" prefix only when the prefix box is empty, so a
         // prefix the user typed is kept. Checking leaves the box checked and only shows a
         // warning.
         if (chkDisableForcingUniqueName.Checked == false)
         {
            if (txtSubFolderFilePrefix.Text == "")
            {
               txtSubFolderFilePrefix.Text = "{Batch-Id}";
            }
            return;
         }

         MessageBox.Show(Resources.MessageWarnChkDisableForcingUniqueName, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);

      }

      private void cboConcatenatePDF_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Like the other enum-backed combos, this depends on item order matching
         // eConcatenateFiles.
         _destinationConfig.Concatenatefiles = (eConcatenateFiles)cboConcatenatePDF.SelectedIndex;
      }

      private void txtBx_AllowImporting_FileType_TextChanged(object sender, EventArgs e)
      {
         // An allow list excludes both skip lists, so both skip boxes are disabled while it has
         // text and enabled again once it is cleared.
         if (txtBx_AllowImporting_FileType.Text != "")
         {
            txtBx_SkipImporting_FileType.Enabled = false;
            txtBx_SkipConverting_FileType.Enabled = false;
         }
         else
         {
            txtBx_SkipImporting_FileType.Enabled = true;
            txtBx_SkipConverting_FileType.Enabled = true;
         }
      }

      private void txtBx_SkipImporting_FileType_TextChanged(object sender, EventArgs e)
      {
         // Only the skip-importing box locks the allow box here; the skip-converting box has no
         // such handler in this code.
         if (txtBx_SkipImporting_FileType.Text != "")
         {
            txtBx_AllowImporting_FileType.Enabled = false;
         }
         else
         {
            txtBx_AllowImporting_FileType.Enabled = true;
         }

      }

      private void chkNormalizePDF_CheckedChanged(object sender, EventArgs e)
      {
         SetControlState();
      }

      private void cboSelectPDFNormOption_SelectIndexChanged(object sender, EventArgs e)
      {
         ComboBox cb = (ComboBox)sender;
         string sConversionKey = GetComboValue(cb.SelectedItem);

         // Attaching the source file is offered only for conversion keys containing "PDFA3".
         // Otherwise the box is also unchecked so a hidden, disabled selection is not kept.
         if (sConversionKey.Contains("PDFA3"))
         {
            chkAttachSourceFile.Enabled = true;
         }
         else
         {
            chkAttachSourceFile.Enabled = false;
            chkAttachSourceFile.Checked = false;
         }
      }


      private void btnRemoveMappings_Click(object sender, EventArgs e)
      {
         // Batch is the default subject and list; if the selected tab matches none of the first
         // three pages, batch mappings are cleared.
         string sSubject = "batch";
         FieldMappingListView lvActive = this.lvBatchFieldMappings;
         if (tabControl2.SelectedTab == tabControl2.TabPages[0])
         {
            sSubject = "batch";
            lvActive = this.lvBatchFieldMappings;
         }
         else if (tabControl2.SelectedTab == tabControl2.TabPages[1])
         {
            sSubject = "folder";
            lvActive = this.lvFolderFieldMappings;
         }
         else if (tabControl2.SelectedTab == tabControl2.TabPages[2])
         {
            sSubject = "document";
            lvActive = this.lvDocFieldMappings;
         }

         if (DialogResult.Yes == MessageBox.Show(string.Format("Remove all {0} fields mappings?", sSubject), "Remove mappings", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
         {
            foreach (ListViewItem lvi in lvActive.Items)
            {
               // Only the mapping column (sub-item 2) is blanked. The field rows stay in the list,
               // so the fields remain available for new mappings.
               lvi.SubItems[2].Text = "";
            }
         }
      }
      private void btnKfxSettings_Click(object sender, EventArgs e)
      {
         // The advanced dialog edits the shared destination config and configuration directly. Its
         // IsDirty flag is then passed on to the form's change detector and the global altered
         // flag so the edits get saved.
         using (AdvancedConversionDetails kfxSettings = new AdvancedConversionDetails(_destinationConfig, _configuration))
         {
            kfxSettings.ShowDialog();

            if (kfxSettings.IsDirty)
            {
               _changeDetector.SetDirty();
               ConfigInfo.IsConfigAltered = true;
            }
         }
      }

      private void chkAdvancedConversionDetails_CheckedChanged(object sender, EventArgs e)
      {
         btnKfxSettings.Enabled = chkAdvancedConversionDetails.Checked;
      }

      private void chkAttachOriginalEMLMessage_CheckedChanged(object sender, EventArgs e)
      {
         SetControls();
      }
      private void SetControls()
      {
         // Attachments can be included only alongside the original EML message, and they are
         // switched on by default whenever it is.
         if (chkAttachOriginalEMLMessage.Checked)
         {
            chkIncludeAttachments.Enabled = true;
            chkIncludeAttachments.Checked = true;
         }
         else
         {
            chkIncludeAttachments.Enabled = false;
            chkIncludeAttachments.Checked = false;
         }

      }

      private void cboScaleToMin_SelectedIndexChanged(object sender, EventArgs e)
      {
         // The comparison runs only when both lists have items, both keys exist in ScalingSettings
         // and neither selection is "DISABLED".
         if (ValidateMinMax() &&
             !((ComboItem)cboScaleToMin.SelectedItem).Key.Equals("DISABLED") &&
             !((ComboItem)cboScaleTo.SelectedItem).Key.Equals("DISABLED"))
         {
            // The maximum must be at least the minimum on both axes. For example, scale-to 800x600
            // with minimum 1024x768 fails on x (800 < 1024), so the minimum reverts to the saved
            // ConversionScaleToMinOption.
            if ((ScalingSettings[((ComboItem)cboScaleTo.SelectedItem).Key].x < ScalingSettings[((ComboItem)cboScaleToMin.SelectedItem).Key].x) ||
                (ScalingSettings[((ComboItem)cboScaleTo.SelectedItem).Key].y < ScalingSettings[((ComboItem)cboScaleToMin.SelectedItem).Key].y))
            {
               MessageBox.Show(Resources.MessageWarnInvalidScalingOption, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               SelectComboValue(cboScaleToMin, _destinationConfig.ConversionScaleToMinOption);
            }
         }
      }

      private void cboScaleTo_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (ValidateMinMax() &&
             !((ComboItem)cboScaleTo.SelectedItem).Key.Equals("DISABLED") &&
             !((ComboItem)cboScaleToMin.SelectedItem).Key.Equals("DISABLED"))
         {
            if ((ScalingSettings[((ComboItem)cboScaleTo.SelectedItem).Key].x < ScalingSettings[((ComboItem)cboScaleToMin.SelectedItem).Key].x) ||
                (ScalingSettings[((ComboItem)cboScaleTo.SelectedItem).Key].y < ScalingSettings[((ComboItem)cboScaleToMin.SelectedItem).Key].y))
            {
               MessageBox.Show(Resources.MessageWarnInvalidScalingOption, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               // Here the scale-to selection is the one that was just changed, so it reverts to
               // the saved ConversionScaleToOption while the minimum stays as it is.
               SelectComboValue(cboScaleTo, _destinationConfig.ConversionScaleToOption);
            }
         }
      }
      private bool ValidateMinMax()
      {
         // The item counts are checked first, and && short-circuits, so the dictionary lookups run
         // only when both combos are populated.
         return (cboScaleToMin.Items.Count > 0 && cboScaleTo.Items.Count > 0) &&
                 (ScalingSettings.ContainsKey(((ComboItem)cboScaleTo.SelectedItem).Key) && ScalingSettings.ContainsKey(((ComboItem)cboScaleToMin.SelectedItem).Key));
      }
      private void cboConversionMode_SelectedIndexChanged(object sender, EventArgs e)
      {
         string conversionMode = GetComboValue(cboConversionMode.SelectedItem);
         if (conversionMode == "NO_IMAGE_CONVERSION")
         {
            this.chkScaleAutoOrientation.Checked = false;
            this.chkScaleKeepAspRatio.Checked = false;
            this.chkScaleAutoOrientation.Enabled = false;
            this.chkScaleKeepAspRatio.Enabled = false;

            // With no image conversion, the minimum combo is set to the saved scale-to option and
            // locked. The orientation and aspect boxes are cleared and disabled as well.
            SelectComboValue(cboScaleToMin, _destinationConfig.ConversionScaleToOption);
            this.cboScaleToMin.Enabled = false;
         }
         else
         {
            // The check boxes are restored from the saved bit mask, and each box is checked only
            // when its flag bit is set. For example, a mask containing SF_AUTOROTATE but not
            // SF_SCALE checks only auto-orientation.
            this.chkScaleAutoOrientation.Checked = (_destinationConfig.ScalingFlagValue & (int)eScalingFlags.SF_AUTOROTATE) == (int)eScalingFlags.SF_AUTOROTATE;
            this.chkScaleKeepAspRatio.Checked = (_destinationConfig.ScalingFlagValue & (int)eScalingFlags.SF_SCALE) == (int)eScalingFlags.SF_SCALE;
            this.chkScaleAutoOrientation.Enabled = true;
            this.chkScaleKeepAspRatio.Enabled = true;
            SelectComboValue(cboScaleToMin, _destinationConfig.ConversionScaleToMinOption);
            this.cboScaleToMin.Enabled = true;
         }
      }
      protected override void Dispose(bool disposing)
      {
         // Designer components are disposed only on an explicit Dispose, not during finalization;
         // the base class then releases the form's own resources.
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }
	}
}
