namespace GalnoRas.Merger.Domain.Format
{
    /// <summary>Enum type specifying document file format.</summary>
    public enum FileFormat : long
    {
        /// <summary>An unknown format was detected.</summary>
        Undefined = -1,

        /// <summary>Microsoft Word 97-2016 (or newer/older) compatible format.</summary>
        Doc,

        /// <summary>Microsoft Word 2007-2016 Macro-Enabled Document (or newer/older) compatible format.</summary>
        Docm,

        /// <summary>Microsoft Word 2007-2016 (or newer/older) compatible format.</summary>
        Docx,

        /// <summary>Microsoft Word 97-2016 (or newer/older) template compatible format.</summary>
        Dot,

        /// <summary>Microsoft Word 97-2016 (or newer/older) template compatible format.</summary>
        Dotm,

        /// <summary>Microsoft Word 97-2016 (or newer/older) template compatible format.</summary>
        Dotx,

        /// <summary>MS Word 97 (or newer/older) compatible RTF, or any RTF reader compatible format.</summary>
        Rtf,

        /// <summary>Open Office Text Document (.odt) compatible format.</summary>
        Odt,

        /// <summary>Open Office Text Template (.ott) compatible format.</summary>
        Ott,

        /// <summary>HyperText Markup Language (HTML) compatible web-page or other HTML-based document format.</summary>
        Html,

        /// <summary>Plain Text Format (Text).</summary>
        Txt,

        /// <summary>Comma-Separated Values Format (Text).</summary>
        Csv,
        /// <summary>Tab-Separated Values Format (Text).</summary>
        Tsv,

        /// <summary>Microsoft PowerPoint 97-2013 (or newer/older) presentation format.</summary>
        Ppt,

        /// <summary>Microsoft PowerPoint 97-2013 (or newer/older) presentation show format.</summary>
        Pps,

        /// <summary>PPTX - Microsoft PowerPoint 2007-2013 (or newer/older) compatible presentation format.</summary>
        Pptx,

        /// <summary>Microsoft PowerPoint 97-2013 (or newer/older) presentation show format.</summary>
        Ppsx,

        /// <summary>Open Office Presentation (.odp) compatible format.</summary>
        Odp,

        /// <summary>Open Office Presentation Template (.otp) compatible format.</summary>
        Otp,

        /// <summary>Microsoft Excel 97-2007 BINARY file format detected</summary>
        Xls,

        /// <summary>XLSX - new open file format for Microsoft Excel 2007-2013 (or newer/older)</summary>
        Xlsx,

        /// <summary>Macro-enabled workbook for Microsoft Excel 2007-2013 (or newer/older)</summary>
        Xlsm,

        /// <summary>XLSB—Excel binary workbook for Microsoft Excel 2007-2013 (or newer/older)</summary>
        Xlsb,

        /// <summary>Macro-enabled template for Microsoft Excel 2007-2013 (or newer/older)</summary>
        Xltm,

        /// <summary>XLTX—template for Microsoft Excel 2007-2013 (or newer/older)</summary>
        Xltx,

        /// <summary>XLT—template for Microsoft Excel 97-2007</summary>
        Xlt,

        /// <summary>Open Office Spreadsheet (.ods) compatible format.</summary>
        Ods,

        /// <summary>PDF - Adobe® Portable Document Format and equivalent.</summary>
        Pdf,

        /// <summary>EPUB e-book document format compatible format.</summary>
        Epub,

        /// <summary>XPS - Microsoft XML Paper Specification format compatible format.</summary>
        Xps,

        /// <summary>PS — PostScript format compatible format.</summary>
        Ps,

        /// <summary>Tex — TeX/LaTeX source code file format compatible format.</summary>
        Tex,

        /// <summary>Microsoft Visio Drawing format compatible format.</summary>
        Vsdx,

        /// <summary>Microsoft Visio macro-enabled Drawing format compatible format.</summary>
        Vsdm,

        /// <summary>Microsoft Visio Stencil format compatible format.</summary>
        Vssx,

        /// <summary>Microsoft Visio macro-enabled Stencil format compatible format.</summary>
        Vssm,

        /// <summary>Microsoft Visio Template format compatible format.</summary>
        Vtx,

        /// <summary>Microsoft Visio macro-enabled Template format compatible format.</summary>
        Vstm,

        /// <summary>Microsoft Visio Drawing Open XML Macro-Free format compatible format.</summary>
        Vdx,

        /// <summary>Microsoft Visio Stencil Open XML macro-free format compatible format.</summary>
        Vstx,

        /// <summary>Microsoft Visio format.</summary>
        Vsx,

        /// <summary>One - Microsoft OneNote format.</summary>
        One,

        /// <summary>Image BMP format.</summary>
        Bmp,

        /// <summary>Image PNG format.</summary>
        Png,

        /// <summary>Image TIFF format.</summary>
        Tiff
    }
}
