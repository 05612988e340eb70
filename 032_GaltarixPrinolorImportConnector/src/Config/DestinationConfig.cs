/*
 * Holds the settings for one import destination in public fields and change-checked properties,
 * along with small types for notifications, archiving, VRS profiles, render flags and field
 * mappings. Default resets an instance to general defaults. SingleDoc and MultiDoc each start from
 * the shared reset in InitCommon and then take their batch, document and form classes from
 * BrandProviderRegistry, with field mappings built from the connector's message fields. The Do*
 * predicates turn the class strings into create-or-skip decisions, and GetScalingFlagValue merges
 * the stored scaling bits with the VRS state. VRSParameterString changes only when
 * SetVRSParameterString is called.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.tws;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public class DestinationConfig
	{
		public int Id;
		private string _destinationname = null;
		private string _destinationdescription = null;
		private string _xmlTypeNamespace = null;
		private string _xmlTypeRootElement = null;
		public eXmlMappingMode XmlMappingMode;
		public bool XmlRendering;
		public string FolderID;
		public bool TerminateMessages = false;
		public SmoothFlags smoothFlags = new SmoothFlags();
		public int SmoothFlagsValue = 0;
		public RenderFlags renderFlags = new RenderFlags();
		public int RenderFlagValue = 0;
		public int ScalingFlagValue = 0;
		public int ImageQuality = 75;
		public bool DocumentConversionOptionPdf = false;
		public bool DocumentConversionOptionTiff;
		public string DocumentImportOptionExtractNestedEmlMsg;
		public bool DocumentImportOptionOriginal = false;
		public bool DocumentImportOptionEml = false;
		public bool DocumentImportOptionMSG = false;
		public string DocumentImportMessageHeader;
		public string ImportContentOption;
		public string ConversionImageFormatOption;
		public string ConversionScaleToOption;
		public string ConversionScaleToMinOption;
		public string ConversionModeOption;
		/// <summary>
		/// Holds the enum member's name as text ("PDFA1b"), not the enum value; Default and
		/// InitCommon reset it the same way.
		/// </summary>
		public string PdfANormalizationOption = ConversionDetailsTypePDFACompliance.PDFA1b.ToString();
		public bool bAttachSource = false;
		public eMsgImportMode MsgImportMode = eMsgImportMode.ContinueImportAndSendToQC;
		public eMsgImportMode_RecptionError MsgImportMode_ReceptionError;
		
		//	MAIL HANDLING	
		public eConcatenateFiles Concatenatefiles;
		public string SkipConvertingFileTypes = String.Empty;
		public string SkipConvertingFileSize = "-1";
		public string IgnoreTypes = String.Empty;
		public string IgnoreFileSize = "-1";
		public string AllowedTypes = String.Empty;
		public bool SaveOriginals2Disk = true;

		private string _batchclass = null;
		public string FolderClass;
		public string DocumentClass;
		public string FormType;
		public int BatchSize;
		public int BatchTimeOutSecnods;
		public int BatchPriority;
		/// <summary>
		/// These lists start null and are created only by Default, SingleDoc or MultiDoc, so a
		/// newly constructed instance has no mapping lists until one of those runs.
		/// </summary>
		public FieldMappings IndexFieldMappings = null;
		public FieldMappings BatchFieldMappings = null;
		public FieldMappings FolderFieldMappings = null;
		public string BatchNameScriptPath;
		public string DocumentScriptPath;
		public string reRouteScriptPath;
		public bool CreateDocPerAttachment = false;
		public bool Send2QCOnError;
		public bool ImportExceptionPage;
		public bool CreateEmptyAlertQCBatch;
		public bool EnableEdiToXML = false;

		// Archive Related Settings
		public EmailNotification ImportOkNotification = new EmailNotification();
		public EmailNotification ImportPartialNotification = new EmailNotification();
		public EmailNotification ImportFailedNotification = new EmailNotification();

		public ArchiveToFolder ImportOkArchive = new ArchiveToFolder();
		public ArchiveToFolder ImportPartialArchive = new ArchiveToFolder();
		public ArchiveToFolder ImportFailedArchive = new ArchiveToFolder();

		// ALC Related Settings
		public bool doNormalizePDF = false;
		public bool doExtractPortfolioPDF = false;
		public bool doConvertXFAUsingALC;
		public bool doAdvConvDetails = false;

		// VRS Related Settings
		public bool RejectOnDocConvError = false;
		public eVRSProcessing VrsProcessing;
		public bool DoVRSPdfFiles = false;
		public bool DoVRSDeprecatedHandling = false;

		public VRSParameters VRSParams = new VRSParameters();
		public AdvConversionDetails AdvancedConversionDetails = new AdvConversionDetails();

		/// <summary>
		/// 4 * 60 * 60 = 14400 seconds, i.e. four hours; Default resets it to the same value.
		/// </summary>
		public int ViewMessageTimeOutSeconds = 4 * 60 * 60;
	
		public string CombineOrder = "None";

		/// <summary>
		/// Each of these property setters returns early when the new string equals the current one,
		/// so assigning the same value does nothing; otherwise it stores the value.
		/// </summary>
		public string DestinationName
		{
			get
			{
				return _destinationname;
			}
			set
			{
				if (_destinationname == value)
					return;

				_destinationname = value;
			}
		}
		public string DestinationDescription
		{
			get
			{
				return _destinationdescription;
			}
			set
			{
				if (_destinationdescription == value)
					return;

				_destinationdescription = value;
			}
		}
		public string XmlTypeNamespace
		{
			get
			{
				return _xmlTypeNamespace;
			}
			set
			{
				if (_xmlTypeNamespace == value)
					return;

				_xmlTypeNamespace = value;
			}
		}
		public string XmlTypeRootElement
		{
			get
			{
				return _xmlTypeRootElement;
			}
			set
			{
				if (_xmlTypeRootElement == value)
					return;

				_xmlTypeRootElement = value;
			}
		}
		public string BatchClass
		{
			get
			{
				return _batchclass;
			}
			set
			{
				if (_batchclass == value)
					return;

				_batchclass = value;
			}
		}
		/// <summary>
		/// XmlIgnore keeps this derived string out of XmlSerializer output; it starts as "@" and
		/// changes only when SetVRSParameterString runs.
		/// </summary>
		[XmlIgnore]
		public string VRSParameterString = "@";
		/// <summary>
		/// Rebuilds the string from the current VRSParams, passing true as the builder's second
		/// argument; call it after VRSParams changes, because nothing else refreshes
		/// VRSParameterString.
		/// </summary>
		public void SetVRSParameterString()
		{
			VRSParameterString = VRSSettingsProcessor.BuildLegacySettingsString(VRSParams, true);
		}

		/// <summary>
		/// Adds one mapping per connector message field. The source is the registry's standard
		/// field mask used as a composite format string, with the field name as {0}, and the
		/// destination is the bare field name. Each call returns a new list, so lists from separate
		/// calls share no state.
		/// </summary>
		private FieldMappings CreateFieldMappings()
		{
			FieldMappings oFieldMappings = new FieldMappings();
			foreach (string strFieldName in BrandProviderRegistry.Instance().GetConnectorMessageFields())
			{
				oFieldMappings.Add(new FieldMapping(string.Format(BrandProviderRegistry.Instance().GetConnectorStandardFieldMask(), strFieldName), strFieldName));
			}

			return oFieldMappings;
		}

		/// <summary>
		/// Gives empty classes and script paths, single-item batches with a 300-second timeout,
		/// priority 5, empty mapping lists, quality-control routing on error and the standard
		/// conversion options. FolderClass, VRSParams, archives and notifications are left as they
		/// are.
		/// </summary>
		public void Default()
		{
			// On the PRINOLOR brand messages are kept by default; on every other brand they are
			// terminated.
			if (BrandProviderRegistry.IsPRINOLOR)
				TerminateMessages = false;
			else
				TerminateMessages = true;

			BatchClass = string.Empty;
			DocumentClass = string.Empty;
			FormType = string.Empty;
			BatchSize = 1;
			BatchTimeOutSecnods = 300;
			BatchPriority = 5;
			IndexFieldMappings = new FieldMappings();
			BatchFieldMappings = new FieldMappings();
			FolderFieldMappings = new FieldMappings();

			BatchNameScriptPath = string.Empty;
			DocumentScriptPath = string.Empty;
			reRouteScriptPath = string.Empty;

			Send2QCOnError = true;
			ImportExceptionPage = true;
			CreateEmptyAlertQCBatch = true;

			DocumentImportOptionExtractNestedEmlMsg = "EXTRACT_NESTED_EMAIL_EML_MSG";
			DocumentImportOptionOriginal = false;
			DocumentConversionOptionTiff = true;
			DocumentImportOptionEml = false;
			DocumentImportOptionMSG = false;

			DocumentImportMessageHeader = "EMAIL_HEADER_EXCLUDE";
			DocumentConversionOptionPdf = false;

			ConversionImageFormatOption = "200 T6";
			ImportContentOption = "ALL_BODY_FIRST";
			ConversionModeOption = "NO_IMAGE_CONVERSION";
			ConversionScaleToOption = "DISABLED";
			ConversionScaleToMinOption = "DISABLED";
			ImageQuality = 75;
			PdfANormalizationOption = ConversionDetailsTypePDFACompliance.PDFA1b.ToString();
			DoVRSPdfFiles = false;

			ViewMessageTimeOutSeconds = 4 * 60 * 60;
		}

		/// <summary>
		/// Shared reset for SingleDoc and MultiDoc. It empties DestinationName and sets the common
		/// script, error and conversion defaults. Batch class, document class, form type, batch
		/// size, timeout and mappings are left for the caller. Unlike Default, it does not touch
		/// DocumentImportMessageHeader, DoVRSPdfFiles or ViewMessageTimeOutSeconds.
		/// </summary>
		private void InitCommon()
		{
			if (BrandProviderRegistry.IsPRINOLOR)
				TerminateMessages = false;
			else
				TerminateMessages = true;

			DestinationName = string.Empty;
		
			BatchPriority=5;
			BatchNameScriptPath = string.Empty;
			DocumentScriptPath = string.Empty;
			reRouteScriptPath = string.Empty;

			Send2QCOnError = true;
			ImportExceptionPage = true;
			CreateEmptyAlertQCBatch = true;
			
			DocumentImportOptionExtractNestedEmlMsg = "EXTRACT_NESTED_EMAIL_EML_MSG";
			DocumentImportOptionOriginal = false;
			DocumentConversionOptionTiff = true;
			DocumentImportOptionEml = false;
			DocumentImportOptionMSG = false;

			DocumentConversionOptionPdf = false;

			ConversionImageFormatOption = "200 T6";
			ImportContentOption = "ALL_BODY_FIRST";
			ConversionModeOption = "NO_IMAGE_CONVERSION";
			ConversionScaleToOption = "DISABLED";
			ConversionScaleToMinOption = "DISABLED";
			ImageQuality = 75;
			PdfANormalizationOption = ConversionDetailsTypePDFACompliance.PDFA1b.ToString();
		}

		/// <summary>
		/// One message per batch (BatchSize 1). The message fields are mapped at batch and folder
		/// level, and index-level mappings stay empty.
		/// </summary>
		public void SingleDoc()
		{
			InitCommon();

			DestinationName = "SingleMessageDestination";
			BatchClass = BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_SINGLE_MSG_BATCH_CLASS;
			DocumentClass = BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_SINGLE_MSG_DOC_CLASS;
			FormType = BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_SINGLE_MSG_FORM_TYPE;
		
			BatchSize = 1;
			BatchTimeOutSecnods = 300;
			
			IndexFieldMappings = new FieldMappings();
			BatchFieldMappings = CreateFieldMappings();
			FolderFieldMappings = CreateFieldMappings();
		}

		/// <summary>
		/// Up to ten messages per batch. The message fields are mapped at index and folder level,
		/// and batch-level mappings stay empty.
		/// </summary>
		public void MultiDoc()
		{
			InitCommon();

			DestinationName = "MultiMessageConnection";
			BatchClass = BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_MULTI_MSG_BATCH_CLASS;
			DocumentClass = BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_MULTI_MSG_DOC_CLASS;
			FormType = BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_MULTI_MSG_FORM_TYPE;
		
			BatchSize = 10;
			BatchTimeOutSecnods = 300;
			
			IndexFieldMappings = CreateFieldMappings();
			FolderFieldMappings = CreateFieldMappings();
			BatchFieldMappings = new FieldMappings();
		}

		/// <summary>
		/// True only when FolderClass is non-empty and not "$Undefined$", and DocumentClass is not
		/// "$Loose$"; a null FolderClass gives false.
		/// </summary>
		public bool DoCreateFolder()
		{
			return !String.IsNullOrEmpty(FolderClass) && FolderClass != "$Undefined$" && DocumentClass != "$Loose$";				
		}

		/// <summary>
		/// Any DocumentClass other than "$Loose$" gives true, including null or empty.
		/// </summary>
		public bool DoCreateDocument()
		{
			return DocumentClass != "$Loose$" ;
		}

        /// <summary>
        /// Same rule as DoCreateFolder: a null, empty or "$Undefined$" FormType means no form type
        /// is assigned.
        /// </summary>
        public bool DoAssignFormType()
        {
            return !String.IsNullOrEmpty(FormType) && FormType != "$Undefined$";
        }

        public override string ToString()
		{
			return DestinationName;  
		}

		/// <summary>
		/// Returns the ScalingFlagValue that needs to be used
		/// OR the VRS needed value with the one stored in ScalingFlagValue
		/// </summary>		
		public int GetScalingFlagValue()
		{
			// Only the bit with value 4 is changed. It is set when VRS processing is on and the
			// conversion mode is anything other than NO_IMAGE_CONVERSION, and cleared otherwise.
			// For example, a stored 3 becomes 7 when VRS applies, and a stored 7 becomes 3 when
			// VrsProcessing is None.
			int iScalingFlags = ScalingFlagValue;
            bool bUseVRS = false;
            if (VrsProcessing != eVRSProcessing.None && ConversionModeOption != "NO_IMAGE_CONVERSION")
                bUseVRS = true;

            if (bUseVRS)
                iScalingFlags |= 4;
            else
                iScalingFlags &= ~4;
			return iScalingFlags;
		}
    }

    /// <summary>
    /// DestinationConfig keeps three non-null instances of this, for ok, partial and failed
    /// imports; Active comes from EABase.
    /// </summary>
    public class EmailNotification : EABase
    {
        public string Originator;
        public string BodyText;
        public string Subject;

        public bool RecipientEnabled;
        public string RecipientAddress;

        /// <summary> Specifies whether to attach the original EML to email notifications. </summary>
        public bool DoAttachOriginalEML = false;
        /// <summary> Specifies whether to include the attachments in the EML attached to notifications. </summary>
        public bool IncludeAttachmentsInEML = false;
        public string CcRecipientAddress = null;
        public string BccRecipientAddress = null;
    }

    /// <summary>
    /// One archive target per import outcome; DestinationConfig creates one each for ok, partial
    /// and failed imports.
    /// </summary>
    public class ArchiveToFolder : EABase
    {
        public string Folder;

        public string Prefix;

        public bool DisableForcingUniqueName = false;

        public uint Format = 1;
    }

    /// <summary>
    /// Base for EmailNotification and ArchiveToFolder; it gives each an Active flag that defaults
    /// to false.
    /// </summary>
    public class EABase
    {
        public bool Active;
    }

    /// <summary>
    /// A class to encapsulate saved VRS sets.
    /// </summary>
    public class VRSProfile
    {
        /// <summary>
        /// The name of the VRS profile.
        /// </summary>
        public string Name;

        /// <summary>
        /// The VRS settings associated with this profile.
        /// </summary>
        public VRSParameters Settings = new VRSParameters();
    }

	public class SmoothFlags
	{
        public bool PDDrawSmoothLineText = false ;
        public bool PDDrawSmoothLineArt = false;
        public bool PDDrawSmoothImage = false;
    }
	
	public class RenderFlags
	{
		public bool PDPageNoDither = false;
	}
	
	public class FieldMapping
	{
		public string Source;
		public string Destination;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances.
        /// </summary>
        public FieldMapping()
        {
        }

        public FieldMapping(string source, string destination)
        {
            Source = source;
            Destination = destination;
        }
	}
}
