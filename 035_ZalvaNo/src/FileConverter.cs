/*
 * Chooses a converter from the source file's extension. The uppercased extension is checked
 * against the office list, the workbook list, one pass-through extension that is copied unchanged,
 * and the image list, in that order. The first match handles the file; no match throws
 * UnsupportedFormatException with the extension appended.
 */
using System;
using System.IO;
using System.Text;
using ZalvaNo.Mpd;

internal static class FileConverter
{
    /// <summary>
    /// Matching is exact against the uppercased extension, period included, so entries must be
    /// stored the same way.
    /// </summary>
    static readonly string[] OFFICE_EXTS = { StringResolver.GetString(97332048), StringResolver.GetString(97332060), StringResolver.GetString(97332041), StringResolver.GetString(97332022) };
    static readonly string[] IMAGE_EXTS = { StringResolver.GetString(97331981), StringResolver.GetString(97332218), StringResolver.GetString(97332199), StringResolver.GetString(97332179) };
    static readonly string[] WORKBOOK_EXTS = { StringResolver.GetString(97332003), StringResolver.GetString(97332015) };

    internal static void Convert(ConvertArgs prefs, string sourceFilePath, string targetFilePath)
    {
        // ?. keeps a null extension from throwing here; it then reaches the exception.
        var ext = Path.GetExtension(sourceFilePath)?.ToUpperInvariant();

        if (IsIn(OFFICE_EXTS, ext))
        {
            WordDocumentConverter.ConvertDocument(prefs, sourceFilePath, targetFilePath);
            return;
        }

        if (IsIn(WORKBOOK_EXTS, ext))
        {
            WorkbookExporter.ExportWorkbook(prefs, sourceFilePath, targetFilePath);
            return;
        }

        if (ext == StringResolver.GetString(97332184))
        {
            // File.Copy without overwrite throws if the target already exists.
            File.Copy(sourceFilePath, targetFilePath);
            return;
        }

        if (IsIn(IMAGE_EXTS, ext))
        {
            ImageToPdfConverter.ConvertImage(prefs, sourceFilePath, targetFilePath);
            return;
        }

        throw new UnsupportedFormatException(StringResolver.GetString(97332165) + ext);
    }


    static bool IsIn(string[] exts, string ext)
    {
        return Array.IndexOf(exts, ext) >= 0;
    }
}
