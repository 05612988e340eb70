/*
 * Gives the caller every file type the merger accepts as a lazy sequence of 46 distinct values in
 * a fixed order. Each enumeration starts a fresh iterator over the same list, so callers can
 * enumerate it many times.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Merger.Domain
{
    /// <summary>
    /// Represents all supported formats
    /// </summary>
    [Serializable]
    public sealed partial class FileType : IEquatable<FileType>
    {
        /// <summary>
        /// Gets all supported file types
        /// </summary>
		public static IEnumerable<FileType> GetSupportedFileTypes()
        {
                // Visio drawings, stencils and templates come first, in both Open XML and binary
                // forms.
                yield return FileType.VSDX;
                yield return FileType.VSSX;
                yield return FileType.VSDM;
                yield return FileType.VSTX;
                yield return FileType.VSTM;
                yield return FileType.VSSM;
                yield return FileType.VSX;
                yield return FileType.VTX;
                yield return FileType.VDX;
                // EPUB stands alone between the Visio group and the image group.
                yield return FileType.EPUB;
                // The raster image types start here. The list has no TIFF entry.
                yield return FileType.JPEG;
                yield return FileType.PNG;
                yield return FileType.BMP;
                // Page description and markup formats come next: PostScript, HTML, MHT, OneNote,
                // PDF, XPS and TeX.
                yield return FileType.PS;
                yield return FileType.HTML;
                yield return FileType.MHT;
                yield return FileType.ONE;
                yield return FileType.PDF;
                yield return FileType.XPS;
                yield return FileType.TEX;
                // The presentation formats are PowerPoint binary and Open XML decks and shows,
                // then the OpenDocument presentation and its template.
                yield return FileType.PPT;
                yield return FileType.PPTX;
                yield return FileType.PPS;
                yield return FileType.PPSX;
                yield return FileType.ODP;
                yield return FileType.OTP;
                // The spreadsheet types include CSV and TSV as delimited text, followed by the
                // OpenDocument spreadsheet.
                yield return FileType.XLS;
                yield return FileType.XLSX;
                yield return FileType.XLSM;
                yield return FileType.XLSB;
                yield return FileType.CSV;
                yield return FileType.TSV;
                yield return FileType.ODS;
                // The word processing formats run from DOC through the OpenDocument text template.
                yield return FileType.DOC;
                yield return FileType.DOCX;
                yield return FileType.DOCM;
                yield return FileType.DOT;
                yield return FileType.DOTX;
                yield return FileType.DOTM;
                yield return FileType.RTF;
                yield return FileType.TXT;
                yield return FileType.ODT;
                yield return FileType.OTT;
                // The Excel templates are listed last, after the text formats rather than beside
                // the other Excel types. Code that relies on this order will see them at the end.
                yield return FileType.XLT;
                yield return FileType.XLTM;
                yield return FileType.XLTX;
        }
    }
}
