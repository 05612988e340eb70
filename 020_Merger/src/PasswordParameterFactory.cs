/*
 * Translates between three format enumerations through two static tables: DocumentFormat to
 * FileType, and FileType to FileFormat2. The first table is filled by its field initializer, while
 * the second stays empty until the static constructor calls RegisterHandlers. Forward lookups go
 * through the dictionaries, and reverse lookups scan the entries for a matching value. Within each
 * table every value is distinct, so a reverse scan finds at most one key. Inputs a table does not
 * map end in an exception rather than a default value.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Merger.Domain;
using GalnoRas.Merger.Exceptions;

/// <summary>
/// Holds no per-call state, so its lookups need no instance and no setup call beyond type
/// initialization.
/// </summary>
internal static class PasswordParameterFactory
{
    /// <summary>
    /// Encapsulates the principles that defines type's.
    /// </summary>
    private static readonly Dictionary<DocumentFormat, FileType> FormatToFileType =
           new Dictionary<DocumentFormat, FileType>
        {
            {DocumentFormat.Vsdx, FileType.VSDX},
            {DocumentFormat.Vssx, FileType.VSSX},
            {DocumentFormat.Vsdm, FileType.VSDM},
            {DocumentFormat.Vstx, FileType.VSTX},
            {DocumentFormat.Vstm, FileType.VSTM},
            {DocumentFormat.Vssm, FileType.VSSM},
            {DocumentFormat.Vsx, FileType.VSX},
            {DocumentFormat.Vtx, FileType.VTX},
            {DocumentFormat.Vdx, FileType.VDX},
            {DocumentFormat.Epub, FileType.EPUB},
            {DocumentFormat.Jpeg, FileType.JPEG},
            {DocumentFormat.Png, FileType.PNG},
            {DocumentFormat.Bmp, FileType.BMP},
            {DocumentFormat.Ps, FileType.PS},
            {DocumentFormat.Html, FileType.HTML},
            {DocumentFormat.Mht, FileType.MHT},
            {DocumentFormat.One, FileType.ONE},
            {DocumentFormat.Pdf, FileType.PDF},
            {DocumentFormat.Xps, FileType.XPS},
            {DocumentFormat.Tex, FileType.TEX},
            {DocumentFormat.Ppt, FileType.PPT},
            {DocumentFormat.Pptx, FileType.PPTX},
            {DocumentFormat.Pps, FileType.PPS},
            {DocumentFormat.Ppsx, FileType.PPSX},
            {DocumentFormat.Odp,  FileType.ODP},
            {DocumentFormat.Otp,  FileType.OTP},
            {DocumentFormat.Xls,  FileType.XLS },
            {DocumentFormat.Xlsx, FileType.XLSX},
            {DocumentFormat.Xlsm, FileType.XLSM},
            {DocumentFormat.Xlsb, FileType.XLSB},
            {DocumentFormat.Csv,  FileType.CSV },
            {DocumentFormat.Tsv,  FileType.TSV },
            {DocumentFormat.Ods,  FileType.ODS},
            {DocumentFormat.Doc,  FileType.DOC },
            {DocumentFormat.Docx, FileType.DOCX},
            {DocumentFormat.Docm, FileType.DOCM},
            {DocumentFormat.Dot,  FileType.DOT },
            {DocumentFormat.Dotx, FileType.DOTX},
            {DocumentFormat.Dotm, FileType.DOTM},
            {DocumentFormat.Rtf,  FileType.RTF },
            {DocumentFormat.Txt,  FileType.TXT },
            {DocumentFormat.Odt,  FileType.ODT},
            {DocumentFormat.Ott,  FileType.OTT},
            {DocumentFormat.Xltm, FileType.XLTM},
            {DocumentFormat.Xltx, FileType.XLTX},
        };

    /// <summary>
    /// Translates supported element formats that has no directly analogues  in old implementation
    /// </summary>
    private static Dictionary<FileType, FileFormat2> FileTypeToHandler = new Dictionary<FileType, FileFormat2>();

    /// <summary>
    /// Static field initializers run before this body, so FileTypeToHandler already exists when
    /// RegisterHandlers adds to it, and the table is complete before any public method can read it.
    /// </summary>
    static PasswordParameterFactory()
    {
        RegisterHandlers();
    }

    /// <summary>
    /// ConvertOperation new file type to old file type.
    /// </summary>
    /// <param name="format">New file type.</param>
    /// <returns>Old file type.</returns>
    public static FileType ToFileType(DocumentFormat format)
    {
        // The indexer is used directly, so a DocumentFormat missing from the table raises
        // KeyNotFoundException instead of the formatted ArgumentException the reverse lookups
        // throw.
        return FormatToFileType[format];
    }

    /// <summary>
    /// ConvertOperation old file type to new file type.
    /// </summary>
    /// <param name="format">Old file type.</param>
    /// <returns>New file type.</returns>
    public static DocumentFormat ToFormat(FileType format)
    {
        // Linear scan returning the key whose value matches; for example, FileType.DOCX yields
        // DocumentFormat.Docx.
        foreach (var item in FormatToFileType)
        {
            if (item.Value == format)
                return item.Key;
        }
        // Reached only when no DocumentFormat maps to the given type.
        throw new System.ArgumentException(string.Format(ResourceStrings.GetString(-1934674651), format));
    }

    /// <summary>
    /// Each entry uses a distinct FileType key; Dictionary.Add throws on a duplicate, which would
    /// fail the static constructor and make every later use of the class throw
    /// TypeInitializationException.
    /// </summary>
    private static void RegisterHandlers()
    {
        // Call order here does not affect GetHandler results, since every key is distinct.
        FileTypeToHandler.Add(FileType.DOC, FileFormat2.Doc);
        FileTypeToHandler.Add(FileType.DOCM, FileFormat2.Docm);
        FileTypeToHandler.Add(FileType.DOCX, FileFormat2.Docx);
        FileTypeToHandler.Add(FileType.DOT, FileFormat2.Dot);
        FileTypeToHandler.Add(FileType.DOTM, FileFormat2.Dotm);
        FileTypeToHandler.Add(FileType.DOTX, FileFormat2.Dotx);
        FileTypeToHandler.Add(FileType.RTF, FileFormat2.Rtf);
        FileTypeToHandler.Add(FileType.ODT, FileFormat2.Odt);
        FileTypeToHandler.Add(FileType.OTT, FileFormat2.Ott);
        FileTypeToHandler.Add(FileType.HTML, FileFormat2.Html);
        FileTypeToHandler.Add(FileType.MHT, FileFormat2.Mht);
        FileTypeToHandler.Add(FileType.PS, FileFormat2.Ps);
        FileTypeToHandler.Add(FileType.TXT, FileFormat2.Txt);
        FileTypeToHandler.Add(FileType.CSV, FileFormat2.Csv);
        FileTypeToHandler.Add(FileType.TSV, FileFormat2.Tsv);
        FileTypeToHandler.Add(FileType.PPT, FileFormat2.Ppt);
        FileTypeToHandler.Add(FileType.PPS, FileFormat2.Pps);
        FileTypeToHandler.Add(FileType.PPTX, FileFormat2.Pptx);
        FileTypeToHandler.Add(FileType.PPSX, FileFormat2.Ppsx);
        FileTypeToHandler.Add(FileType.ODP, FileFormat2.Odp);
        FileTypeToHandler.Add(FileType.OTP, FileFormat2.Otp);
        FileTypeToHandler.Add(FileType.XLS, FileFormat2.Xls);
        FileTypeToHandler.Add(FileType.XLSX, FileFormat2.Xlsx);
        FileTypeToHandler.Add(FileType.XLSM, FileFormat2.Xlsm);
        FileTypeToHandler.Add(FileType.XLSB, FileFormat2.Xlsb);
        FileTypeToHandler.Add(FileType.XLTM, FileFormat2.Xltm);
        FileTypeToHandler.Add(FileType.XLTX, FileFormat2.Xltx);
        // XLT is registered only in this table, so GetHandler(FileType.XLT) returns
        // FileFormat2.Xlt while ToFormat(FileType.XLT) throws.
        FileTypeToHandler.Add(FileType.XLT, FileFormat2.Xlt);
        FileTypeToHandler.Add(FileType.ODS, FileFormat2.Ods);
        FileTypeToHandler.Add(FileType.PDF, FileFormat2.Pdf);
        FileTypeToHandler.Add(FileType.EPUB, FileFormat2.Epub);
        FileTypeToHandler.Add(FileType.XPS, FileFormat2.Xps);
        FileTypeToHandler.Add(FileType.TEX, FileFormat2.Tex);
        FileTypeToHandler.Add(FileType.VSDX, FileFormat2.Vsdx);
        FileTypeToHandler.Add(FileType.VSDM, FileFormat2.Vsdm);
        FileTypeToHandler.Add(FileType.VSSX, FileFormat2.Vssx);
        FileTypeToHandler.Add(FileType.VSSM, FileFormat2.Vssm);
        FileTypeToHandler.Add(FileType.VTX, FileFormat2.Vtx);
        FileTypeToHandler.Add(FileType.VSTM, FileFormat2.Vstm);
        FileTypeToHandler.Add(FileType.VDX, FileFormat2.Vdx);
        FileTypeToHandler.Add(FileType.VSTX, FileFormat2.Vstx);
        FileTypeToHandler.Add(FileType.VSX, FileFormat2.Vsx);
        FileTypeToHandler.Add(FileType.ONE, FileFormat2.One);
        FileTypeToHandler.Add(FileType.BMP, FileFormat2.Bmp);
        FileTypeToHandler.Add(FileType.PNG, FileFormat2.Png);
        FileTypeToHandler.Add(FileType.JPEG, FileFormat2.Jpeg);
    }

    /// <summary>
    /// Reverse of GetHandler: it scans for the FileType registered with the given FileFormat2, so
    /// FileFormat2.Pdf gives FileType.PDF, and it throws ArgumentException when no entry matches.
    /// </summary>
    public static FileType ToFileTypeFromHandler(FileFormat2 format)
    {
        foreach (var item in FileTypeToHandler)
        {
            if (item.Value == format)
                return item.Key;
        }
        throw new System.ArgumentException(string.Format(ResourceStrings.GetString(-1934674651), format));
    }

    /// <summary>
    /// ContainsKey is checked before indexing, so an unregistered type surfaces as
    /// FileTypeNotSupportedException rather than KeyNotFoundException; for example, FileType.PNG
    /// returns FileFormat2.Png.
    /// </summary>
    public static FileFormat2 GetHandler(FileType format)
    {
        if (FileTypeToHandler.ContainsKey(format))
        {
            return FileTypeToHandler[format];
        }
        // The message comes from a resource format string with the unsupported type as its
        // argument.
        throw new FileTypeNotSupportedException(string.Format(ResourceStrings.GetString(-1934673165), format));
    }
}
