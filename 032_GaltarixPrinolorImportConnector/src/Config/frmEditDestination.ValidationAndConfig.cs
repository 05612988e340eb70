/*
 * Gathers, checks and applies the settings edited in the destination editor form. GetConfig reads
 * every control into a new DestinationConfig. IsValidForm checks such a config in a fixed order:
 * archive paths, unique name, conversion mode, then the brand's validator. On the first blocking
 * problem it shows a message, switches to the matching tab, focuses the control and returns false.
 * PrepareConfiguration copies an accepted config field by field into the existing
 * _destinationConfig. The rest routes help topics by tab, intercepts window close to offer saving,
 * and opens the designer schema folder.
 */
using static Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping.XmlTypes;
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Web;

using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation;
using System.Security.Cryptography;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public partial class frmEditDestination : Form
	{
		#region Private Methods

		/// <summary>
		/// Returns true only when no check blocks saving; warnings and user-confirmed validator
		/// results let it continue. It stops at the first blocking check, so the user sees one
		/// error at a time.
		/// </summary>
		private bool IsValidForm(DestinationConfig newConfig)
        {
			// Every exit path hides this wait message before showing a message box or returning,
			// so the two never overlap.
			WaitForm.ShowMessage(this, Resources.MessageValidatingConfiguration);
			int result = 0;
			// Each active archive target goes through the same check. ArchivePathCheck codes 1 to
			// 10 block saving, 11 only warns, and 0 or any other value passes.
			if (newConfig.ImportOkArchive.Active)
			{
				result = ArchivePathCheck(newConfig.ImportOkArchive.Folder,
					newConfig.ImportOkArchive.Prefix, newConfig.ImportOkArchive.DisableForcingUniqueName);

				// Code 2 gets the prefix-specific message and any other code in the range gets the
				// general path message. Code 1 focuses the folder box and every other blocking
				// code focuses the prefix box. So code 3 shows the path message but focuses the
				// prefix.
				if (result > 0 && result <= 10)// error codes lie in a range
				{
					WaitForm.HideMessage();
					if (result == 2)
					{
						MessageBox.Show(
							Resources. MessageErrorSubFolderPrefixPathInvalid,
							BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(
							Resources.MessageErrorPathInvalid,
							BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					// Selects the FolderOk entry in the notification editor before focusing the
					// path or prefix box.
					tabControl1.SelectedTab = tabEmailNotif;
					SwitchNotifConfiguration(eNotifEditState.FolderOk);

					if (result == 1)
					{
						txtFolderLocation.Focus();
					}
					else
					{
						txtSubFolderFilePrefix.Focus();
					}

					return false;
				} else if (result == 11) // not all variables in prefix are set: warn but continue
				{
					// Code 11 warns about unset prefix variables without returning, so the
					// remaining checks still run.
					WaitForm.HideMessage();
					MessageBox.Show(
						Resources.MessageWarnSubFolderPrefixPathInvalid,
						BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			// Same code handling as the OK archive, but the editor is switched to the
			// FolderPartial entry.
			if (newConfig.ImportPartialArchive.Active)
			{
				result = ArchivePathCheck(newConfig.ImportPartialArchive.Folder,
					newConfig.ImportPartialArchive.Prefix, newConfig.ImportPartialArchive.DisableForcingUniqueName);

				if (result > 0 && result <= 10)// error codes lie in a range
				{
					WaitForm.HideMessage();
					if (result == 2)
					{
						MessageBox.Show(
							Resources.MessageErrorSubFolderPrefixPathInvalid,
							BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(
							Resources.MessageErrorPathInvalid,
							BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					tabControl1.SelectedTab = tabEmailNotif;
					SwitchNotifConfiguration(eNotifEditState.FolderPartial);

					if (result == 1)
					{
						txtFolderLocation.Focus();
					}
					else
					{
						txtSubFolderFilePrefix.Focus();
					}

					return false;
				} else if (result == 11) // not all variables in prefix are set: warn but continue
                {
					WaitForm.HideMessage();
					MessageBox.Show(
						Resources.MessageWarnSubFolderPrefixPathInvalid,
						BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
            }

			// Same code handling again, with the editor switched to the FolderError entry.
			if (newConfig.ImportFailedArchive.Active)
			{
				result = ArchivePathCheck(newConfig.ImportFailedArchive.Folder,
					newConfig.ImportFailedArchive.Prefix, newConfig.ImportFailedArchive.DisableForcingUniqueName);

				if (result > 0 && result <= 10)// error codes lie in a range
				{
					WaitForm.HideMessage();
					if (result == 2)
					{
						MessageBox.Show(
							Resources.MessageErrorSubFolderPrefixPathInvalid,
							BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(
							Resources.MessageErrorPathInvalid,
							BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					tabControl1.SelectedTab = tabEmailNotif;
					SwitchNotifConfiguration(eNotifEditState.FolderError);

					if (result == 1)
					{
						txtFolderLocation.Focus();
					}
					else
					{
						txtSubFolderFilePrefix.Focus();
					}

					return false;
				} else if (result == 11) // not all variables in prefix are set: warn but continue
				{
					WaitForm.HideMessage();
					MessageBox.Show(
						Resources.MessageWarnSubFolderPrefixPathInvalid,
						BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			// The name was trimmed in GetConfig, so names that differ only in surrounding spaces
			// count as duplicates.
			if (!IsDestinationNameUnique(newConfig))
			{
				WaitForm.HideMessage();
				MessageBox.Show(Resources.ErrorDestinationNameNotUnique,
					BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				tabControl1.SelectedTab = tabImportSettings;
				txtDestinationName.Focus();
				txtDestinationName.SelectAll();
				return false;
			}

			// The conversion mode is checked only while its combo box is enabled. A disabled combo
			// box never blocks saving.
			if (cboConversionMode.Enabled && !IsCoversionModeValid())
			{
				WaitForm.HideMessage();
				MessageBox.Show(Resources.MessageErrorConversionModeConfigInvalid,
					BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK);
				tabControl1.SelectedTab = tabImportSettings;
				cboConversionMode.Focus();
				cboConversionMode.SelectAll();
				return false;
			}

			// The brand-specific validator runs last, after the local checks have passed.
			IConfigValidationProvider validator = BrandProviderRegistry.Instance().GetConfigValidator();
			eDestinationConfigValidationResult validationResult = validator.IsValidDestination(newConfig);
			if (validationResult != eDestinationConfigValidationResult.OK)
			{
				WaitForm.HideMessage();
				// The check relies on enum order. Results above Warning ask Yes/No, and No aborts
				// while Yes continues. Non-OK results at or below Warning get an OK-only error box
				// and then fall through to the checks below.
				if (validationResult > eDestinationConfigValidationResult.Warning)
				{
					if (MessageBox.Show(validator.GetErrorDesc(validationResult),
						BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					{
						return false;
					}
				}
				else
				{
					MessageBox.Show(validator.GetErrorDesc(validationResult),
						BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// Only the specific results tested from here on block saving and focus their control.
			// Any other non-OK result reaches the final return true once its message has been
			// shown.
			if (validationResult == eDestinationConfigValidationResult.XmlMappingWithoutXmlType ||
			validationResult == eDestinationConfigValidationResult.XmlMappingXmlAutoImport)
			{
				tabControl1.SelectedTab = tabImportSettings;
				cboxXmlType.Focus();
				return false;
			}

			if (validationResult == eDestinationConfigValidationResult.DestinationNameEmpty)
			{
				tabControl1.SelectedTab = tabImportSettings;
				txtDestinationName.Focus();
				return false;
			}

			if (validationResult == eDestinationConfigValidationResult.ImportContentNotSelected)
			{
				tabControl1.SelectedTab = tabImportSettings;
				cboImportContent.Focus();
				return false;
			}

			if (validationResult == eDestinationConfigValidationResult.ImportOptionNotSelected)
			{
				tabControl1.SelectedTab = tabImportSettings;
				chkConvertTiff.Focus();
				return false;
			}

			if (validationResult == eDestinationConfigValidationResult.BatchClassNotSelected)
			{
				tabControl1.SelectedTab = tabImportMappings;
				cboBatchClass.Focus();
				return false;
			}
			WaitForm.HideMessage();
			return true;
		}

		/// <summary>
		/// Builds both flag integers from the check boxes and writes them through the ref
		/// parameters. Unchecked boxes leave their bits clear.
		/// </summary>
		public void SetFlagValues(ref int smoothFlags, ref int renderFlags)
		{

			//SmoothFlags 
			ESmoothFlags smoothFlag = ESmoothFlags.None;
			if (chk_SF_PDPageDrawSmoothLineText.Checked)
			{
				// Each checked smoothing box ORs in its own enum bit. With none checked,
				// smoothFlags is the value of ESmoothFlags.None.
				smoothFlag |= ESmoothFlags.kPDPageDrawSmoothText;
			}
			if (chk_SF_PDPageDrawSmoothLineArt.Checked)
			{
				smoothFlag |= ESmoothFlags.kPDPageDrawSmoothLineArt;
			}

			if (chk_SF_PDPageDrawSmoothImage.Checked)
			{
				smoothFlag |= ESmoothFlags.kPDPageDrawSmoothImage;
			}
			smoothFlags = (int)smoothFlag;

			//RenderFlags, default value 193
			const int defaultRenderFlags = 193;
			// Render flags start from the fixed base value, and only the no-dither bit depends on
			// the UI. With chk_RF_PDPageNoDither unchecked, renderFlags stays exactly 193.
			ERenderFlag renderFlag = (ERenderFlag)defaultRenderFlags;
			if (chk_RF_PDPageNoDither.Checked)
			{
				renderFlag |= ERenderFlag.kPDPageNoDither;
			}
			renderFlags = (int)renderFlag;
		}

		/// <summary>
		/// Builds a fresh DestinationConfig from the current control values without touching
		/// _destinationConfig. It still has side effects: it rewrites the name text box, updates
		/// the form's flag fields and calls GetGuiData4NotifConfiguration.
		/// </summary>
		private DestinationConfig GetConfig()
		{
			DestinationConfig destConfig = new DestinationConfig();
			// The trimmed name is written back into the text box, so the displayed name matches
			// the one stored and compared for uniqueness.
			txtDestinationName.Text = txtDestinationName.Text.Trim();
			destConfig.DestinationName = txtDestinationName.Text;
			destConfig.DestinationDescription = txtDestinationDescription.Text;
			destConfig.TerminateMessages = !chkKeepMessageUnconfirmed.Checked;
			destConfig.BatchClass = GetComboValue(cboBatchClass.SelectedItem);
			destConfig.FolderClass = GetComboValue(cboFolderClass.SelectedItem);
			destConfig.DocumentClass = GetComboValue(cboDocClass.SelectedItem);
			destConfig.FormType = GetComboValue(cboFormType.SelectedItem);
			destConfig.BatchSize = (int)numBatchSize.Value;
			destConfig.BatchTimeOutSecnods = (int)numBatchTimeout.Value;
			destConfig.BatchPriority = (int)numPriority.Value;
			destConfig.ConversionImageFormatOption = GetComboValue(cboImgFormat.SelectedItem);
			destConfig.ConversionScaleToOption = GetComboValue(cboScaleTo.SelectedItem);
			destConfig.ConversionScaleToMinOption = GetComboValue(cboScaleToMin.SelectedItem);
			destConfig.ConversionModeOption = GetComboValue(cboConversionMode.SelectedItem);
			destConfig.PdfANormalizationOption = GetComboValue(cboSelectPDFNormOption.SelectedItem);
			destConfig.bAttachSource = chkAttachSourceFile.Checked;
			destConfig.ImportContentOption = GetComboValue(cboImportContent.SelectedItem);
			destConfig.DocumentImportOptionExtractNestedEmlMsg = GetComboValue(cboExtractNestedEmlMsg.SelectedItem);
			destConfig.DocumentImportOptionEml = chkIncludeOriginalContentEml.Checked;
			destConfig.DocumentImportOptionMSG = chkIncludeOriginalContentMSG.Checked;
            destConfig.DocumentImportMessageHeader = GetComboValue(cboBodyWithMessageHeader.SelectedItem);
			destConfig.DocumentImportOptionOriginal = chkIncludeOriginalContent.Checked;
			// EDI-to-XML overrides both conversion boxes. When chkEdiToXMl is checked, PDF and
			// TIFF conversion are false whatever the user ticked.
			destConfig.DocumentConversionOptionPdf = chkEdiToXMl.Checked || !chkConvertPDF.Checked ? false : true;
			destConfig.DocumentConversionOptionTiff = chkEdiToXMl.Checked || !chkConvertTiff.Checked ? false : true;
			destConfig.SkipConvertingFileTypes = this.txtBx_SkipConverting_FileType.Text.Trim();
			destConfig.IgnoreTypes = this.txtBx_SkipImporting_FileType.Text.Trim();
			destConfig.AllowedTypes = this.txtBx_AllowImporting_FileType.Text.Trim();
			destConfig.IndexFieldMappings = GetFieldMappings(lvDocFieldMappings);
			destConfig.BatchFieldMappings = GetFieldMappings(lvBatchFieldMappings);
			destConfig.FolderFieldMappings = GetFieldMappings(lvFolderFieldMappings);
			destConfig.BatchNameScriptPath = this.txtBatchNamingScriptPath.Text;
			destConfig.DocumentScriptPath = this.txtDocumentScriptPath.Text;

			destConfig.reRouteScriptPath = this.txtReRouteScriptPath.Text;
			destConfig.ViewMessageTimeOutSeconds = (int)numViewMessageTimeout.Value;
			destConfig.CreateDocPerAttachment = chkDocPerAttachment.Checked;
			destConfig.ImportExceptionPage = this.chkImportExceptionPage.Checked;
			destConfig.Send2QCOnError = chkSend2QC.Checked;
			destConfig.CreateEmptyAlertQCBatch = chkEmptyBatchOnError.Checked;
			destConfig.EnableEdiToXML = chkEdiToXMl.Checked;
			// true.ToString() is "True", so only a combo key of exactly "True" turns this on. An
			// empty key from no selection gives false.
			destConfig.SaveOriginals2Disk = GetComboValue(cboOriginalsOption.SelectedItem) == true.ToString() ? true : false;
			destConfig.RejectOnDocConvError = chkRejectOnDocConvError.Checked;
			destConfig.doNormalizePDF = chkNormalizePDF.Checked;
			destConfig.doAdvConvDetails = chkAdvancedConversionDetails.Checked;

			destConfig.renderFlags.PDPageNoDither = chk_RF_PDPageNoDither.Checked;
			destConfig.smoothFlags.PDDrawSmoothLineText = chk_SF_PDPageDrawSmoothLineText.Checked;
			destConfig.smoothFlags.PDDrawSmoothLineArt = chk_SF_PDPageDrawSmoothLineArt.Checked;
			destConfig.smoothFlags.PDDrawSmoothImage = chk_SF_PDPageDrawSmoothImage.Checked;

			// Bit 1 means auto orientation and bit 2 means keep aspect ratio. Other bits keep the
			// value the new config starts with. With both boxes checked and a start of 0, the
			// value becomes 3.
			if (chkScaleAutoOrientation.Checked)
			{ destConfig.ScalingFlagValue |= 1; }
			else
			{ destConfig.ScalingFlagValue &= ~(1); }
			if (chkScaleKeepAspRatio.Checked)
			{ destConfig.ScalingFlagValue |= 2; }
			else
			{ destConfig.ScalingFlagValue &= ~(2); }

			// The flag values go through the form fields smoothFlagValue and renderFlagValue, so
			// those fields also hold the last computed values after this call.
			this.SetFlagValues(ref this.smoothFlagValue, ref  this.renderFlagValue);
			destConfig.SmoothFlagsValue = this.smoothFlagValue;
			destConfig.RenderFlagValue = this.renderFlagValue;

			destConfig.doExtractPortfolioPDF = chkPortfolioPDFExtraction.Checked;
			destConfig.doConvertXFAUsingALC = chkConvertXFAFormUsingALC.Checked;

			destConfig.XmlMappingMode = GetXmlMappingMode();
			destConfig.XmlRendering = chkRender.Checked;
			
			destConfig.ImageQuality = (int) numImageQuality.Value;

			// SelectedIndex is cast straight to the enum, so the combo's item order must match the
			// enum's declaration order.
			destConfig.MsgImportMode = (eMsgImportMode)this.cmbHandleMisMatchFields.SelectedIndex;
			destConfig.MsgImportMode_ReceptionError = (eMsgImportMode_RecptionError)this.cmbHandleReceptionError.SelectedIndex;

			destConfig.Concatenatefiles = (eConcatenateFiles)this.cboConcatenatePDF.SelectedIndex;
			destConfig.DoVRSPdfFiles = chkVrsPdfFiles.Checked;
			destConfig.DoVRSDeprecatedHandling = chkVrsDeprecatedHandling.Checked;

			int xmlTypeId;
			// The namespace and root element are set only when the combo key parses as an integer.
			// An unknown id clears both to empty, and an unparsable key leaves the new config's
			// defaults.
			if (int.TryParse(GetComboValue(cboxXmlType.SelectedItem), out xmlTypeId))
			{
				XmlTypeItem xmlType = _xmlTypes.GetXmlTypeById(xmlTypeId);
				if (xmlType != null)
				{
					destConfig.XmlTypeNamespace = xmlType.Namespace;
					destConfig.XmlTypeRootElement = xmlType.RootElement;
				}
				else
				{
					destConfig.XmlTypeNamespace = string.Empty;
					destConfig.XmlTypeRootElement = string.Empty;
				}
			}

			string vrsExecAppMode = this.GetComboValue(this.cboVrs.SelectedItem);
			eVRSProcessing enumVRSProcessing;
			try
			{
				// No selection gives an empty key, and Enum.Parse throws on it. That case and any
				// unknown name fall back to eVRSProcessing.None.
				enumVRSProcessing = (eVRSProcessing)Enum.Parse(typeof(eVRSProcessing), vrsExecAppMode);
			}
			catch
			{
				enumVRSProcessing = eVRSProcessing.None;
			}
			destConfig.VrsProcessing = enumVRSProcessing;

			// Notification
			this.GetGuiData4NotifConfiguration(notifEditState);
			// These run after GetGuiData4NotifConfiguration and read notifSettings by eNotifStates
			// index. Each copies into the matching notification or archive object of the new
			// config.
			PrepareNotifConfiguration(notifSettings[(int)eNotifStates.OK], destConfig.ImportOkNotification);
			PrepareNotifConfiguration(notifSettings[(int)eNotifStates.Partial], destConfig.ImportPartialNotification);
			PrepareNotifConfiguration(notifSettings[(int)eNotifStates.Failed], destConfig.ImportFailedNotification);
			// Archiving
			PrepareNotifConfiguration(notifSettings[(int)eNotifStates.FolderOk], destConfig.ImportOkArchive);
			PrepareNotifConfiguration(notifSettings[(int)eNotifStates.FolderPartial], destConfig.ImportPartialArchive);
			PrepareNotifConfiguration(notifSettings[(int)eNotifStates.FolderError], destConfig.ImportFailedArchive);
			return destConfig;
		}

		/// <summary>
		/// Reports a change unless ConfigInfo.Equals says the configs are equal in both argument
		/// orders.
		/// </summary>
		private bool IsConfigChanged(DestinationConfig confOld, DestinationConfig confNew)
		{
			bool changed = true;
			// Both orders must agree, so a comparison that holds only one way still counts as
			// changed.
			if (ConfigInfo.Equals(confOld, confNew) 
				&& ConfigInfo.Equals(confNew, confOld)
				)
			{
				changed = false;
			}
			return changed;
		}

		/// <summary>
		/// Updates _destinationConfig in place rather than replacing it, so references to that
		/// object see the new values. Id is not among the copied fields, so the existing object
		/// keeps its own.
		/// </summary>
		private void PrepareConfiguration(DestinationConfig newConfig)
		{
			_destinationConfig.FolderID = newConfig.FolderID;
			_destinationConfig.DestinationName = newConfig.DestinationName;
			_destinationConfig.DestinationDescription = newConfig.DestinationDescription;
			_destinationConfig.TerminateMessages = newConfig.TerminateMessages;
			_destinationConfig.BatchClass = newConfig.BatchClass;
			_destinationConfig.FolderClass = newConfig.FolderClass;
			_destinationConfig.DocumentClass = newConfig.DocumentClass;
			_destinationConfig.FormType = newConfig.FormType;
			_destinationConfig.BatchSize = newConfig.BatchSize;
			_destinationConfig.BatchTimeOutSecnods = newConfig.BatchTimeOutSecnods;
			_destinationConfig.BatchPriority = newConfig.BatchPriority;
			_destinationConfig.ConversionImageFormatOption = newConfig.ConversionImageFormatOption;
			_destinationConfig.ConversionScaleToOption = newConfig.ConversionScaleToOption;
			_destinationConfig.ConversionScaleToMinOption = newConfig.ConversionScaleToMinOption;
			_destinationConfig.ConversionModeOption = newConfig.ConversionModeOption;
			_destinationConfig.ImportContentOption = newConfig.ImportContentOption;
			_destinationConfig.DocumentImportOptionEml = newConfig.DocumentImportOptionEml;
			_destinationConfig.DocumentImportOptionMSG = newConfig.DocumentImportOptionMSG;
			_destinationConfig.DocumentImportMessageHeader = newConfig.DocumentImportMessageHeader;
			_destinationConfig.DocumentImportOptionExtractNestedEmlMsg = newConfig.DocumentImportOptionExtractNestedEmlMsg;
			_destinationConfig.DocumentImportOptionOriginal = newConfig.DocumentImportOptionOriginal;
			_destinationConfig.DocumentConversionOptionPdf = newConfig.DocumentConversionOptionPdf;
			_destinationConfig.DocumentConversionOptionTiff = newConfig.DocumentConversionOptionTiff;
			_destinationConfig.VrsProcessing = newConfig.VrsProcessing;
			_destinationConfig.IndexFieldMappings = newConfig.IndexFieldMappings;
			_destinationConfig.BatchFieldMappings = newConfig.BatchFieldMappings;
			_destinationConfig.reRouteScriptPath = newConfig.reRouteScriptPath;
			_destinationConfig.ViewMessageTimeOutSeconds = newConfig.ViewMessageTimeOutSeconds;
			_destinationConfig.FolderFieldMappings = newConfig.FolderFieldMappings;
			_destinationConfig.BatchNameScriptPath = newConfig.BatchNameScriptPath;
			_destinationConfig.DocumentScriptPath = newConfig.DocumentScriptPath;
			_destinationConfig.CreateDocPerAttachment = newConfig.CreateDocPerAttachment;
			_destinationConfig.ImportExceptionPage = newConfig.ImportExceptionPage;
			_destinationConfig.Send2QCOnError = newConfig.Send2QCOnError;
			_destinationConfig.CreateEmptyAlertQCBatch = newConfig.CreateEmptyAlertQCBatch;
			_destinationConfig.EnableEdiToXML = newConfig.EnableEdiToXML;
			_destinationConfig.SaveOriginals2Disk = newConfig.SaveOriginals2Disk;
			_destinationConfig.RejectOnDocConvError = newConfig.RejectOnDocConvError;
			_destinationConfig.XmlTypeNamespace = newConfig.XmlTypeNamespace;
			_destinationConfig.XmlTypeRootElement = newConfig.XmlTypeRootElement;
			_destinationConfig.ImageQuality = newConfig.ImageQuality;
			_destinationConfig.DoVRSPdfFiles = newConfig.DoVRSPdfFiles;
			_destinationConfig.DoVRSDeprecatedHandling = newConfig.DoVRSDeprecatedHandling;
			_destinationConfig.doNormalizePDF = newConfig.doNormalizePDF;
			_destinationConfig.doAdvConvDetails = newConfig.doAdvConvDetails;
			_destinationConfig.PdfANormalizationOption = newConfig.PdfANormalizationOption;
			_destinationConfig.bAttachSource = newConfig.bAttachSource;

			_destinationConfig.renderFlags.PDPageNoDither = newConfig.renderFlags.PDPageNoDither;
			_destinationConfig.smoothFlags.PDDrawSmoothLineText = newConfig.smoothFlags.PDDrawSmoothLineText;
			_destinationConfig.smoothFlags.PDDrawSmoothLineArt = newConfig.smoothFlags.PDDrawSmoothLineArt;
			_destinationConfig.smoothFlags.PDDrawSmoothImage = newConfig.smoothFlags.PDDrawSmoothImage;
			_destinationConfig.SmoothFlagsValue = newConfig.SmoothFlagsValue;
			_destinationConfig.RenderFlagValue = newConfig.RenderFlagValue;
			_destinationConfig.ScalingFlagValue = newConfig.ScalingFlagValue;
			_destinationConfig.SkipConvertingFileSize = newConfig.SkipConvertingFileSize;
			_destinationConfig.SkipConvertingFileTypes = newConfig.SkipConvertingFileTypes;
			_destinationConfig.IgnoreTypes = newConfig.IgnoreTypes;
			_destinationConfig.IgnoreFileSize = newConfig.IgnoreFileSize;
			_destinationConfig.AllowedTypes = newConfig.AllowedTypes;

			_destinationConfig.doExtractPortfolioPDF = newConfig.doExtractPortfolioPDF;
			_destinationConfig.doConvertXFAUsingALC = newConfig.doConvertXFAUsingALC;
			// Notification and Archive
			CopyEAValues(newConfig.ImportOkArchive, _destinationConfig.ImportOkArchive);
			// Like the call above it, this hands the new sub-object first and the existing one
			// second to CopyEAValues. The same holds for the notification calls that follow.
			CopyEAValues(newConfig.ImportPartialArchive, _destinationConfig.ImportPartialArchive);
			CopyEAValues(newConfig.ImportFailedArchive, _destinationConfig.ImportFailedArchive);
			CopyEAValues(newConfig.ImportOkNotification, _destinationConfig.ImportOkNotification);
			CopyEAValues(newConfig.ImportPartialNotification, _destinationConfig.ImportPartialNotification);
			CopyEAValues(newConfig.ImportFailedNotification, _destinationConfig.ImportFailedNotification);
		}
		
		/// <summary>
		/// Copies nothing unless both objects are non-null and have the same runtime type. Active
		/// is always copied, and then only the fields of the exact matching type.
		/// </summary>
		private void PrepareNotifConfiguration(EABase src, EABase target)
		{
			if( src != null && target != null && src.GetType() == target.GetType())
			{
				target.Active = src.Active;
				// GetType is compared for equality, so a subclass of EmailNotification gets only
				// Active copied.
				if (src.GetType() == typeof(EmailNotification))
				{
					((EmailNotification)target).Subject = ((EmailNotification)src).Subject;
					((EmailNotification)target).BodyText = ((EmailNotification)src).BodyText;
					((EmailNotification)target).Originator = ((EmailNotification)src).Originator;
					((EmailNotification)target).RecipientEnabled = ((EmailNotification)src).RecipientEnabled;
					((EmailNotification)target).RecipientAddress = ((EmailNotification)src).RecipientAddress;
					((EmailNotification)target).DoAttachOriginalEML = ((EmailNotification)src).DoAttachOriginalEML;
					((EmailNotification)target).IncludeAttachmentsInEML = ((EmailNotification)src).IncludeAttachmentsInEML;
					((EmailNotification)target).CcRecipientAddress = ((EmailNotification)src).CcRecipientAddress;
					((EmailNotification)target).BccRecipientAddress = ((EmailNotification)src).BccRecipientAddress;
				}
				// For archive targets the folder, prefix, format and unique-name setting are
				// copied, which are the values IsValidForm checks.
				if (src.GetType() == typeof(ArchiveToFolder))
				{
					((ArchiveToFolder)target).Format = ((ArchiveToFolder)src).Format;
					((ArchiveToFolder)target).Folder = ((ArchiveToFolder)src).Folder;
					((ArchiveToFolder)target).Prefix = ((ArchiveToFolder)src).Prefix;
					((ArchiveToFolder)target).DisableForcingUniqueName = ((ArchiveToFolder)src).DisableForcingUniqueName;
				}
			}
		}

		/// <summary>
		/// Returns the Key of the selected ComboItem, or an empty string when nothing is selected.
		/// Any non-ComboItem object throws InvalidCastException.
		/// </summary>
		private String GetComboValue(object selectedItem)
		{
			if (selectedItem == null)
			{
				return string.Empty;
			}

			return ((ComboItem) selectedItem).Key;
		}

		/// <summary>
		/// Column 0 of each row is the source and column 2 is the target, and column 1 is not read.
		/// FieldMapping takes the target first.
		/// </summary>
		private FieldMappings GetFieldMappings(FieldMappingListView lvFieldMappings)
		{
			FieldMappings fieldMapping = new FieldMappings();
			foreach (ListViewItem item in lvFieldMappings.Items)
			{
				string src = item.SubItems[0].Text;
				string targetContent = item.SubItems[2].Text;
				// A target starting with "{Capture Default}" is stored as empty.
				if (targetContent.StartsWith("{Capture Default}"))
				{
					targetContent = String.Empty;
				}
				// Rows with an empty source column are skipped entirely.
				if (!string.IsNullOrEmpty(src))
				{
					FieldMapping mapping = new FieldMapping(targetContent, src);
					fieldMapping.Add(mapping);
				}
			}
			return fieldMapping;
		}

		/// <summary>
		/// This and the check box handlers below only make SetControlState re-evaluate which
		/// controls are enabled.
		/// </summary>
		private void chkFolderPerMessage_CheckedChanged(object sender, EventArgs e)
		{
			SetControlState();
		}

		private void chkConvertTiff_CheckedChanged(object sender, EventArgs e)
		{
			SetControlState();
		}

		private void checkBox2_CheckedChanged(object sender, EventArgs e)
		{
			SetControlState();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		/// <summary>
		/// Picks the help page for the selected tab. Any tab not listed here, including the import
		/// settings tab, uses c_importsettingstab.html.
		/// </summary>
		private void ShowHelp()
		{
			string topic = "c_importsettingstab.html";
			if (tabControl1.SelectedTab == tabImportMappings)
			{
				topic = "c_importmappingstab.html";
			}
			else if (tabControl1.SelectedTab == tabAdditionalSettings)
			{
				topic = "c_advancedtab.html";
			}
			else if (tabControl1.SelectedTab == tabEmailNotif)
			{
				topic = "c_emailnotificationsandarchivingtab.html";
			}
			else if (tabControl1.SelectedTab == tabAdvancedConvAndImport)
			{
				topic = "c_advancedconversionandimporttab.html";
			}

			// The path is the help root, then "Destinations\", then the topic, for example
			// <root>\Destinations\c_advancedtab.html.
			WebHelp.Instance.ShowHelp(string.Format(@"{0}\{1}{2}", BrandProviderRegistry.Instance().GetWebHelpPath(), @"Destinations\", topic));
		}

		private void chkIncludeOriginalContent_CheckedChanged(object sender, EventArgs e)
		{
			SetControlState();
		}

		private void chkConvertPDF_CheckedChanged(object sender, EventArgs e)
		{
			SetControlState();
		}

		private void frmEditDestination_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			ShowHelp();
		}

		/// <summary>
		/// Intercepts WM_CLOSE, the Win32 close message, so that closing the window can save
		/// unsaved edits.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			const int WM_CLOSE = 0x0010;
			// When PromptSaveIfDirty returns true, the OK handler runs instead of the close. The
			// message is then swallowed, so base processing never sees it.
			if (m.Msg == WM_CLOSE && _changeDetector.PromptSaveIfDirty())
			{
				// Passed nulls for sender and args, so btnOK_Click must not depend on them.
				btnOK_Click(null, null);
				return;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Scans all configured destinations for the same name with a different Id. The comparison
		/// is case-sensitive, so "Inbox" and "inbox" both pass.
		/// </summary>
		private bool IsDestinationNameUnique(DestinationConfig config)
		{
			LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "IsDestinationNameUnique");
			foreach (DestinationConfig destConfig in _configuration.Destinations)
			{
				// Matching Ids are skipped, so a destination being edited does not collide with
				// its own stored entry.
				if (destConfig.DestinationName == config.DestinationName
					&& destConfig.Id != config.Id)
				{
					_logger.Debug("IsDestinationNameUnique=false");
					return false;
				}
			}
			_logger.Debug("IsDestinationNameUnique=true");
			LogRegistry.GetLoggerInstance().DebugExit(GetType(), "IsDestinationNameUnique");
			return true;
		}

		private void cboOriginalsOption_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Only the NO_IMAGE_CONVERSION_AND_NORAMLIZE_IMAGES mode has a rule: PDF conversion must
		/// be on and TIFF conversion off. Every other mode passes.
		/// </summary>
		private bool IsCoversionModeValid()
		{
			if (GetComboValue(cboConversionMode.SelectedItem) == "NO_IMAGE_CONVERSION_AND_NORAMLIZE_IMAGES")
			{
				if (chkConvertTiff.Checked || !chkConvertPDF.Checked)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a full config just to read the root element, so GetConfig's side effects run on
		/// every selection change.
		/// </summary>
		private void cboxXmlType_SelectedIndexChanged(object sender, EventArgs e)
		{
			DestinationConfig destConfig = GetConfig();

			// The auto-import option is enabled only when the selected XML type's root element is
			// exactly "ImportSession".
			rbXmlMappingXmlAutoImport.Enabled = destConfig.XmlTypeRootElement.Equals("ImportSession");
		}

		/// <summary>
		/// Designer files are created from the current form values. The folder opened, though,
		/// comes from the stored _destinationConfig.FolderID.
		/// </summary>
		private void btnShowFilesForDesigner_Click(object sender, EventArgs e)

		{
			DestinationConfig destConfig = GetConfig();

			// Always create files for Designer to be sure to have latest version
			if (CreateDesignerFiles(destConfig))
			{
				try
				{
					// With no FolderID nothing is opened, even after the files were created.
					if (!String.IsNullOrEmpty(_destinationConfig.FolderID))
					{
							string designerfolder = System.IO.Path.Combine(BrandProviderRegistry.Instance().GetSchemasPath(), _destinationConfig.FolderID);
							string folderinfo = string.Format(Resources.MessageInfoVisualDesignedFilesGenerated, designerfolder);
							// Errors from starting Explorer, or from building the path, are caught
							// and shown as an error message box.
							Process.Start("explorer.exe", designerfolder);
						}
					}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		#endregion
	}
}
