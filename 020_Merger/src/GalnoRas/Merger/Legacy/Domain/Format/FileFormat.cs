using System;

namespace GalnoRas.Merger.Legacy.Domain.Format
{
	/// <summary>
	/// Represents all supported file formats
	/// </summary>
	[Obsolete("This enum is obsolete and will be available till January 2020 (v20.1)")]
	public enum FileFormat : long
	{
		/// <summary>
		/// Format has not been defined
		/// </summary>
		Undefined = -1,

		/// <summary>
		/// Microsoft Word (Binary) document
		/// </summary>
		Doc,

		/// <summary>
		/// Microsoft Word (Open XML) macro-enabled document
		/// </summary>
		Docm,

		/// <summary>
		/// Microsoft Word (Open XML) document
		/// </summary>
		Docx,

		/// <summary>
		/// Microsoft Word (Binary) document template
		/// </summary>
		Dot,

		/// <summary>
		/// Microsoft Word (Open XML) macro-enabled document template
		/// </summary>
		Dotm,

		/// <summary>
		/// Microsoft Word (Open XML) document template
		/// </summary>
		Dotx,

		/// <summary>
		/// Rich Text Format document
		/// </summary>
		Rtf,

		/// <summary>
		/// OpenOffice (OpenDocument) text document
		/// </summary>
		Odt,

		/// <summary>
		/// OpenOffice (OpenDocument) text document template
		/// </summary>
		Ott,

		/// <summary>
		/// HyperText Markup Language document
		/// </summary>
		Html,

		/// <summary>
		/// Multipurpose Internet Mail Extensions HTML document
		/// </summary>
		Mht,

		/// <summary>
		/// Text document
		/// </summary>
		Txt,

		/// <summary>
		/// Comma-Separated Values
		/// </summary>
		Csv,

		/// <summary>
		/// Text files containing tab-separated values (TSV) are used for spreadsheet data
		/// </summary>
		Tsv,

		/// <summary>
		/// Microsoft PowerPoint (Binary) presentation
		/// </summary>
		Ppt,

		/// <summary>
		/// Microsoft PowerPoint (Binary) show
		/// </summary>
		Pps,

		/// <summary>
		/// Microsoft PowerPoint (Open XML) presentation
		/// </summary>
		Pptx,

		/// <summary>
		/// Microsoft PowerPoint (Open XML) show
		/// </summary>
		Ppsx,

		/// <summary>
		/// OpenOffice (OpenDocument) presentation
		/// </summary>
		Odp,

		/// <summary>
		/// OpenOffice (OpenDocument) presentation template
		/// </summary>
		Otp,

		/// <summary>
		/// Microsoft Excel (Binary) workbook
		/// </summary>
		Xls,

		/// <summary>
		/// Microsoft Excel (Open XML) workbook
		/// </summary>
		Xlsx,

		/// <summary>
		/// Microsoft Excel (Open XML) macro-enabled workbook
		/// </summary>
		Xlsm,

		/// <summary>
		/// Microsoft Excel (Open XML) binary workbook
		/// </summary>
		Xlsb,

		/// <summary>
		/// Microsoft Excel (Open XML) macro-enabled template
		/// </summary>
		Xltm,

		/// <summary>
		/// Microsoft Excel (Open XML) template
		/// </summary>
		Xltx,

		/// <summary>
		/// Microsoft Excel (Binary) template
		/// </summary>
		Xlt,

		/// <summary>
		/// OpenOffice (OpenDocument) spreadsheet
		/// </summary>
		Ods,

		/// <summary>
		/// Portable Document Format
		/// </summary>
		Pdf,

		/// <summary>
		/// Electronic Publication
		/// </summary>
		Epub,

		/// <summary>
		/// XML Paper Specification
		/// </summary>
		Xps,

		/// <summary>
		/// PostScript document
		/// </summary>
		Ps,

		/// <summary>
		/// TeX document
		/// </summary>
		Tex,

		/// <summary>
		/// Microsoft Visio (Open XML) drawing
		/// </summary>
		Vsdx,

		/// <summary>
		/// Microsoft Visio (Open XML) macro-enabled drawing
		/// </summary>
		Vsdm,

		/// <summary>
		/// Microsoft Visio (Open XML) stencil
		/// </summary>
		Vssx,

		/// <summary>
		/// Microsoft Visio (Open XML) macro-enabled stencil
		/// </summary>
		Vssm,

		/// <summary>
		/// Microsoft Visio (Binary) template
		/// </summary>
		Vtx,

		/// <summary>
		/// Microsoft Visio (Open XML) macro-enabled template
		/// </summary>
		Vstm,

		/// <summary>
		/// Microsoft Visio (Binary) drawing
		/// </summary>
		Vdx,

		/// <summary>
		/// Microsoft Visio (Open XML) template
		/// </summary>
		Vstx,

		/// <summary>
		/// Microsoft Visio (Binary) stencil
		/// </summary>
		Vsx,

		/// <summary>
		/// Microsoft OneNote notebook
		/// </summary>
		One,

		/// <summary>
		/// Bitmap image
		/// </summary>
		Bmp,

		/// <summary>
		/// Portable Network Graphic
		/// </summary>
		Png,

		/// <summary>
		/// Tiff raster image
		/// </summary>
		Tiff,

		/// <summary>
		/// Joint Photographic Experts Group image format
		/// </summary>
		Jpeg
	}
}
