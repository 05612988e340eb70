/*
 * Defines the connector's configuration enumerations, plus one struct with a fixed field order and
 * a parameterless delegate. Each enum gives every member an explicit number, so values do not
 * shift when members are reordered. Some enums use powers of two so that several choices fit in
 * one integer, and many members carry Description or XmlEnum attributes that supply text apart
 * from the member name.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	/// <summary>
	/// The field order defines the struct's sequential memory layout when it is marshalled, so Name
	/// must stay before Sid.
	/// </summary>
	internal struct LSA_TRUST_INFORMATION
	{
		public LSA_UNICODE_STRING Name;
		public IntPtr Sid;
	}

	public enum MappingComlumnEnum
	{
		IndexField = 0,
		DefaultValue = 1,
		Value = 2
	}

	public delegate void ShorcutDelegate();


	public enum VRSBackgroundColor
	{
		[Description("VRSBackgroundColorWhite")]
		White = 0,
		[Description("VRSBackgroundColorBlack")]
		Black = 1
	}

	/// <summary>
	/// Numbering starts at 1, so an uninitialized field of this type holds 0, which matches no
	/// member; VRSColorMode below behaves the same way.
	/// </summary>
	public enum VRSBackgroundSmoothingColor
	{
		[Description("VRSBackgroundSmoothingColorAutomatic")]
		Automatic = 1,
		[Description("VRSBackgroundSmoothingColorWhite")]
		White = 2,
		[Description("VRSBackgroundSmoothingColorBlack")]
		Black = 3
	}

	public enum VRSColorMode
	{
		[Description("VRSColorModeColor")]
		Color = 1,
		[Description("VRSColorModeGrayScale")]
		GrayScale = 2,
		[Description("VRSColorModeBlackandWhite")]
		BlackAndWhite = 3
	}

	public enum VRSFileFormat
	{
		Tif = 0,
		Jpg = 1,
		Png = 2,
		Bmp = 3,
		RetainFormat = 4
	}

	/// <summary>
	/// Every member except None is a distinct power of two, so a combined value such as Thinning
	/// plus SmoothAndclean is 2 + 8 = 10, and each filter can be tested with a bit mask.
	/// </summary>
	public enum VRSFilter
	{
		[Description("VRSFilterNone")]
		None = 0,
		[Description("VRSFilterThinning")]
		Thinning = 2,
		[Description("VRSFilterThicken")]
		Thicken = 4,
		[Description("VRSFilterSmoothAndClean")]
		SmoothAndclean = 8,
		[Description("VRSFilterFillLineBreaks")]
		Fill_line_breaks = 16,
		[Description("VRSFilterSmoothAndCleanAndPreserve")]
		SmoothAndcleanAndpreserve = 32,
		[Description("VRSFilterFillBreaksAndPreserve")]
		Fill_breaksAndpreserve = 64,
		[Description("VRSFilterLightThicken")]
		Light_thicken = 128
	}

	/// <summary>
	/// The Description texts here are readable phrases for the six comparison operators, while the
	/// member names are short codes.
	/// </summary>
	public enum VRSPropertyOperator
	{
		[Description("Equal")]
		EQU = 0,
		[Description("Not equal")]
		NEQ = 1,
		[Description("Less than")]
		LSS = 2,
		[Description("Less than or Equal")]
		LEQ = 3,
		[Description("Greater than")]
		GTR = 4,
		[Description("Greater than or equal")]
		GEQ = 5
	}

	/// <summary>
	/// Bit flags that line up with the matching renriLioServerFeatureBits values (FOIP 1, SMTP 2, WS 4).
	/// Several types can be active at once, for example 3 means FOIP and SMTP.
	/// </summary>
	public enum eActiveImportType
	{
		[Description("FOIP")]
		FOIP = 1,
		[Description("SMTP")]
		SMTP = 2,
		[Description("Webservice")]
		WS = 4,
		MC = 8,
		CSConnector = 16,
		DCTMConnector = 32,
		ImportEMail = 64,
		ImportFolder = 128,
		ImportHotFolder = 256
	}

	public enum eConcatenateFiles
	{
		ImportIndividualFiles = 0,
		ImportConcatenatedFile = 1,
		ImportConcatenatedAndIndividualPDFFiles = 2
	}

	public enum eEAStatus
	{
		Success = 0,
		Partial = 1,
		Failure = 2
	}

	public enum eFileDetectionMode
	{
		WaitForFile = 0,
		TriggerFile = 1
	}

	public enum eFileImportBit
	{
		Binary = 1,
		CustomXml = 2,
		KCXml = 4
	}

	/// <summary>
	/// Each XmlEnum name equals its member name, so XML serialization writes File, Eml or Xml; the
	/// values 1, 2 and 4 leave 0 unnamed.
	/// </summary>
	public enum eFormat
	{
		[XmlEnum(Name = "File")]
		File = 1,
		[XmlEnum(Name = "Eml")]
		Eml = 2,
		[XmlEnum(Name = "Xml")]
		Xml = 4
	}

	/// <summary>
	/// The numbers run from 86 to 101 without gaps, and only the first six members carry a
	/// Description.
	/// </summary>
	public enum eKICEDFeatures
	{
		[Description("GARDANIX - Email Integration")]
		Email = 86,
		[Description("GARDANIX - Fax Server Integration")]
		Fax = 87,
		[Description("GARDANIX - FOIP Integration")]
		Foip = 88,
		[Description("GARDANIX - File Interface")]
		File = 89,
		[Description("GARDANIX - Web Service Interface")]
		Webservice = 90,
		[Description("GARDANIX - VRS")]
		VRS = 91,
		MessagingCore = 92,
		EmberConnector = 93,
		DCTMImport = 94,
		RAImport = 95,
		PreMemoryConversion = 96,
		PostMemoryConversion = 97,
		PreReformat = 98,
		PostReformat = 99,
		DeleteTableLevel = 100,
		SplitPDF = 101
	}

	/// <summary>
	/// Each feature is a separate power of two; EVALUATION is 65536 (1 &lt;&lt; 16), so bits 128
	/// through 32768 stay free.
	/// </summary>
	public enum renriLioServerFeatureBits
	{
		FOIP = 1,
		SMTP = 2,
		WS = 4,
		Fax = 8,
		Mailbox = 16,
		Folder = 32,
		VRS = 64,
		EVALUATION = 65536
	}

	public enum eMsgImportMode
	{
		ContinueImportOnMissingField = 0,
		RejectMsgOnMissingField = 1,
		ContinueImportAndSendToQC = 2
	}

	public enum eMsgImportMode_RecptionError
	{
		ContinueImport = 0,
		RejectMsg = 1,
		ContinueImportAndSendToQC = 2
	}

	public enum eMultipageTIFF
	{
		Pages = 0,
		Documents = 1,
		Batches = 2
	}

	public enum eTriggerFileHandling
	{
		Delete = 0,
		Rename = 1
	}

	public enum eVRSProcessing
	{
		None = 0,
		AllImageAttachments = 1,
		AllOriginalImages = 2
	}

	public enum eXmlMappingMode
	{
		None = 0,
		Simple = 1,
		Generic = 2,
		XmlAutoImport = 3,
		LoosePages = 4
	}
}
