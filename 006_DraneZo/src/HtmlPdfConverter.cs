/*
 * Loads an HTML stream into a Document and has helpers that derive a base path, font search
 * folders and a cache of font bytes keyed by font name. ConvertHtml hands the stream to ConvDoc.
 * When the options ask for a single page, it runs ConvDoc twice: the first pass counts pages, then
 * the page height grows to fit all content and the document is rebuilt. AutoDetectEncode is what
 * lets the stream be read a second time. The helpers are static, read only their arguments and
 * keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using DraneZo;
using DraneZo.Text;

/// <summary>
/// Html Loader
/// </summary>
internal sealed partial class HtmlPdfConverter : DocumentConverter2
{
    /// <summary>
    /// Load html to DraneZo Document.
    /// </summary>
    /// <param name="source">Html source stream</param>
    /// <param name="options">Html parameter interface</param>
    internal static IList<PointF> ConvertHtml(Stream source, DraneZo.Document doc, HtmlLoadOptions options)
    {
        // Delegates with an empty docKey, so the four-argument overload does all the work.
        return ConvertHtml(source, doc, options, string.Empty);
    }

    /// <summary>
    /// Functionname/method to get BasePath
    /// </summary>
    private static string GetBasePath(HtmlLoadOptions options)
    {
        string basePath = options.BasePath;
        // A null or empty BasePath falls back to the working directory with a trailing separator.
        // An absolute URI is kept as given, and any other value, such as a relative folder, is
        // made absolute against the working directory.
        if (string.IsNullOrEmpty(basePath))
        {
            basePath = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar;
        }
        else if (!Uri.IsWellFormedUriString(basePath, UriKind.Absolute))
        {
            basePath = Path.GetFullPath(basePath);
        }
        return basePath;
    }

    private static string[] GetFolderFontPath(DraneZo.Text.FontSourceCollection fonts)
    {
        List<string> fontDirs = new List<string>();
        // A system source adds the platform search paths and a folder source adds its folder.
        // Other source kinds add nothing, and duplicate folders are not removed.
        foreach (var item in fonts)
        {
            if (item is SystemFontSource)
            {
                IList<string> sysFontFilesPath = PdfUtilities.GetSearchPaths();
                fontDirs.AddRange(sysFontFilesPath);
            }
            if (item is FolderFontSource)
            {
                fontDirs.Add((item as FolderFontSource).FolderPath);
            }
        }
        return fontDirs.ToArray();
    }

    private static Dictionary<string, byte[]> GetCustomizeFontCache(DraneZo.Text.FontSourceCollection fonts)
    {
        // Stays null unless a memory or file source is present, so callers get null rather than an
        // empty dictionary. Only the first font name of each source is used as the key, and Add
        // throws if two sources report the same name.
        Dictionary<string, byte[]> customizeCache = null;
        foreach (var font in fonts)
        {
            if (font is MemoryFontSource || font is FileFontSource)
            {
                if (customizeCache == null)
                {
                    customizeCache = new Dictionary<string, byte[]>();
                }
                var fmsource = font as MemoryFontSource;
                string fontName;
                if (fmsource != null)
                {
                    fontName = fmsource.GetFonts()[0].GetFontName();
                    customizeCache.Add(fontName, fmsource.FontBytes);
                }
                var fssource = font as FileFontSource;
                if (fssource != null)
                {
                    fontName = fssource.GetFonts()[0].GetFontName();
                    // The whole font file is copied into memory so the cache holds bytes rather
                    // than a path.
                    using (var reader = new FileStream(fssource.FilePath, FileMode.Open, FileAccess.Read))
                    {
                        using (var stream = new MemoryStream())
                        {
                            reader.CopyTo(stream);
                            customizeCache.Add(fontName, stream.ToArray());
                        }
                    }
                }
            }
        }

        return customizeCache;
    }

    private static string AutoDetectEncode(ref Stream source)
    {
        // The whole stream is read as text. The reader is not disposed, since disposing it would
        // also close the source stream before it can be rewound.
        var mystr = new StreamReader(source).ReadToEnd();
        if (source.CanSeek)
        {
            source.Seek(0, SeekOrigin.Begin);
        }
        else
        {
            // A stream that cannot seek cannot be reread, so it is replaced by a memory stream of
            // the text's UTF-8 bytes. The caller's variable is updated through ref.
            source.Dispose();
            source = new MemoryStream(Encoding.UTF8.GetBytes(mystr));
        }
        return mystr;
    }

    internal static IList<PointF> ConvertHtml(Stream source, DraneZo.Document doc, HtmlLoadOptions options, string docKey)
    {
        // Buffering a stream that cannot seek before the first pass lets the second pass read it
        // again.
        if (options.IsRenderToSinglePage && !source.CanSeek)
        {
            AutoDetectEncode(ref source);
        }
        ConvDoc(source, doc, options, docKey);
        if (options.IsRenderToSinglePage)
        {
            // The first pass consumed the stream, so it must be rewound before the
            // second pass.
            AutoDetectEncode(ref source);
            // The second pass gets one tall page sized to the first pass's page count. For
            // example, three pages with PureHeight 842 give Height 2526.
            options.PageInfo.Height = options.PageInfo.PureHeight * doc.Pages.Count;
            // Deleting index 1 until no pages remain clears everything from the first pass, so the
            // second pass starts from an empty document.
            while (doc.Pages.Count > 0)
            {
                doc.Pages.Delete(1);
            }
            ConvDoc(source, doc, options, docKey);
        }
        // Callers always receive an empty list, whichever path was taken.
        return new List<PointF>();
    }

    private static void ConvPdfMargin(DraneZo.MarginInfo marginInfo, PageMargins margin)
    {
        // Each side is converted by UnitConverter4 and written into the matching PageMargins
        // value.
        margin.GetTop().SetValue(UnitConverter4.ConvertUnit((float)marginInfo.Top));
        margin.GetLeft().SetValue(UnitConverter4.ConvertUnit((float)marginInfo.Left));
        margin.GetRight().SetValue(UnitConverter4.ConvertUnit((float)marginInfo.Right));
        margin.GetBottom().SetValue(UnitConverter4.ConvertUnit((float)marginInfo.Bottom));
    }
}
