/*
 * Loads an MHTML stream into a Workbook. It reads the charset from the header lines, splits the
 * stream into parts through ResourceStreamProvider, and feeds the HTML parts to
 * HtmlWorkbookLoader. Load must keep its order: DetectEncoding rewinds the stream that the
 * splitter reads, and ProcessParts reads the parts the splitter stored. The detected encoding, the
 * merged style table, the list of already loaded files and the document title are fields shared by
 * every LoadHtmlStream call, so later parts reuse styles and skip pages an earlier part already
 * loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class MhtmlLoader
{
    private Hashtable styleTable;

    [FieldFlag]
    private Workbook workbook;

    private HtmlLoadOptions loadOptions;

    private string documentTitle;

    private ResourceStreamProvider streamProvider;

    [FieldFlag]
    private Encoding encoding = Encoding.UTF8;

    /// <summary>
    /// Names of files already loaded by HtmlWorkbookLoader; ProcessParts skips any part whose name
    /// ends with one of them.
    /// </summary>
    private List<string> processedFiles = new List<string>();

    public MhtmlLoader(Workbook book, LoadOptions options)
    {
        workbook = book;
        streamProvider = new ResourceStreamProvider();
        // Any options that are not HtmlLoadOptions are replaced with defaults, so settings from
        // other LoadOptions types are not carried over.
        if (options == null || !(options is HtmlLoadOptions))
        {
            loadOptions = new HtmlLoadOptions();
        }
        else
        {
            loadOptions = (HtmlLoadOptions)options;
        }
        // Loaders built from these options get the same provider that holds the parts.
        loadOptions.StreamProvider = streamProvider;
    }

    public void Load(Stream stream)
    {
        EncodingConverter converter = new EncodingConverter();
        // Detection must come first because it rewinds the stream to position 0 for the splitter,
        // so the stream must be seekable.
        encoding = DetectEncoding(stream);
        streamProvider.SetStreams(converter.bpyl(stream, encoding));
        ProcessParts();
        streamProvider.CloseStreams();
    }

    private Encoding DetectEncoding(Stream stream)
    {
        // The reader is left undisposed because disposing a StreamReader closes the underlying
        // stream, which is still needed afterwards.
        StreamReader streamReader = new StreamReader(stream);
        int num = 0;
        Encoding result = Encoding.UTF8;
        while (streamReader.Peek() != -1)
        {
            string text = streamReader.ReadLine();
            num++;
            // Only the first 30 lines are examined; reading a 31st line ends the scan.
            if (num > 30)
            {
                break;
            }
            string text2 = text.Trim().ToLower();
            if (!text2.StartsWith("content-type"))
            {
                continue;
            }
            // Only the segment after the first semicolon is searched, after quoted-printable
            // decoding. For 'Content-Type: text/html; charset=iso-8859-1' the line is lowercased,
            // the segment is ' charset=iso-8859-1', and the name starts after the 8-character
            // marker and runs to the first semicolon, quote, space or '>'.
            string[] array = text2.Split(';');
            if (array.Length > 1)
            {
                string text3 = QuotedPrintableCodec.DecodeQuotedPrintable(array[1], Encoding.UTF8);
                int num2 = text3.IndexOf("charset=");
                if (num2 != -1)
                {
                    int num3 = num2 + 8;
                    string text4 = text3.Substring(num3).Trim(TrimCharacters.apdw);
                    int i;
                    for (i = 0; i < text4.Length; i++)
                    {
                        char ch = text4[i];
                        if (ch == ';' || ch == '"' || ch == '\'' || ch == ' ' || ch == '>')
                        {
                            break;
                        }
                    }
                    // An empty name stops the scan with UTF-8 still chosen.
                    if (i <= 0)
                    {
                        break;
                    }
                    text4 = text4.Substring(0, i);
                    // An unknown charset name leaves UTF-8 in place.
                    try
                    {
                        result = Encoding.GetEncoding(text4);
                    }
                    catch (ArgumentException)
                    {
                        result = Encoding.UTF8;
                    }
                    break;
                }
            }
        }
        // The reader has buffered ahead, so without this rewind the splitter would start past the
        // headers.
        stream.Position = 0L;
        return result;
    }

    private void ProcessParts()
    {
        List<PackagePart> list = streamProvider.GetStreams();
        // Several parts including stylesheet.css: that part is parsed as markup, the href of its
        // first link element is cut to its last path segment, and only the matching part is
        // loaded, or the one with .html appended.
        if (list.Count > 1 && FindPartStream(list, "stylesheet.css") is Stream stream)
        {
            string link = DocumentHelpers.FindAttributeValue((Node)(object)DocumentHelpers.ParseStream(stream, null, false).bcpm("link")[0], "href", true);
            string fileName = link.Substring(link.LastIndexOf('/') + 1);
            Stream stream2 = FindPartStream(list, fileName);
            if (stream2 == null)
            {
                stream2 = FindPartStream(list, fileName + ".html");
            }
            LoadHtmlStream(stream2);
        }
        else if (list.Count == 1)
        {
            // A single part is loaded directly.
            LoadHtmlStream(list[0].afge);
        }
        else
        {
            // Any other case, including no parts at all: styles from every part whose content type
            // mentions stylesheet are merged first, with a later part overwriting an earlier key,
            // so every page load can receive them.
            styleTable = new Hashtable();
            foreach (PackagePart item in list)
            {
                if (item.contentType.IndexOf("stylesheet") == -1)
                {
                    continue;
                }
                HtmlWorkbookLoader loader = new HtmlWorkbookLoader(null, item.afge, workbook, loadOptions);
                loader.bdlu(item.afge, null);
                foreach (string key in loader.bdim.qal().Keys)
                {
                    if (styleTable.ContainsKey(key))
                    {
                        styleTable[key] = loader.bdim.qal()[key];
                    }
                    else
                    {
                        styleTable.Add(key, loader.bdim.qal()[key]);
                    }
                }
            }
            foreach (PackagePart item2 in list)
            {
                if (!IsResourcePart(item2))
                {
                    continue;
                }
                // processedFiles grows as pages load, so a part already loaded by an earlier page
                // is skipped; the part whose name ends with the recorded document title is skipped
                // too.
                bool flag = true;
                foreach (string item3 in processedFiles)
                {
                    if (item2.partName.EndsWith(item3))
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag && (documentTitle == null || !item2.partName.EndsWith(documentTitle)))
                {
                    LoadHtmlStream(item2.afge);
                }
            }
        }
    }

    /// <summary>
    /// Finds the part that owns this exact stream instance and uses its afgg text as an encoding
    /// name. It falls back to UTF-8 when there is no match, no name, or an unrecognized name.
    /// </summary>
    private Encoding GetPartEncoding(Stream stream)
    {
        string text = string.Empty;
        foreach (PackagePart item in streamProvider.GetStreams())
        {
            if (item.afge == stream)
            {
                text = item.afgg;
                break;
            }
        }
        if (!string.IsNullOrEmpty(text))
        {
            try
            {
                return Encoding.GetEncoding(text);
            }
            catch (Exception)
            {
                return Encoding.UTF8;
            }
        }
        return Encoding.UTF8;
    }

    private void LoadHtmlStream(Stream stream)
    {
        try
        {
            // Every part is read with the encoding detected for the whole document, not with a
            // per-part encoding.
            loadOptions.Encoding = encoding;
            workbook.Settings.ciwu(loadOptions.Encoding);
            string htmlcontent = CssValueFormatter.GetFileStreamName(stream);
            HtmlWorkbookLoader loader = new HtmlWorkbookLoader(htmlcontent, stream, workbook, loadOptions);
            if (styleTable != null)
            {
                // The merged styles exist only in the multi-part case without stylesheet.css.
                loader.bdim.pyn(styleTable);
            }
            loader.bdlu(htmlcontent, stream, null);
            loader.bdim.qac();
            // When bdmz() returns true, a second pass runs against the workbook, and its processed
            // file names are recorded for the skip check in ProcessParts.
            if (loader.bdmz())
            {
                loader.bdlu(workbook, loadOptions.Encoding);
                CollectionHelper.AppendRange(processedFiles, loader.ProcessedFiles);
            }
            // A later part's non-empty title replaces an earlier one.
            if (!string.IsNullOrEmpty(loader.DocumentTitle))
            {
                documentTitle = loader.DocumentTitle;
            }
        }
        finally
        {
            // The part stream is closed even when loading fails, so the same part cannot be read
            // again.
            if (stream != null)
            {
                stream.Close();
            }
        }
    }

    private Stream FindPartStream(List<PackagePart> parts, string fileName)
    {
        foreach (PackagePart item in parts)
        {
            if (item.partName != null)
            {
                string[] array = item.partName.Split('/');
                // Matching is exact and case-sensitive on the final '/' segment; the first
                // matching part wins, and null means nothing matched.
                if (array[array.Length - 1].Equals(fileName))
                {
                    return item.afge;
                }
            }
        }
        return null;
    }

    private static bool IsResourcePart(PackagePart part)
    {
        if (part.contentType == "application/vnd.ms-excel.controlproperties+xml" || part.contentType == "text/html")
        {
            return true;
        }
        // text/css parts count only when their lowercased name ends with an HTML or image
        // extension; other CSS parts are used only by the stylesheet merge.
        if (part.contentType == "text/css" && part.partName != null)
        {
            string text = part.partName.ToLowerInvariant();
            if (text.EndsWith(".html") || text.EndsWith(".png") || text.EndsWith(".gif") || text.EndsWith(".jpg") || text.EndsWith(".jpeg"))
            {
                return true;
            }
        }
        return false;
    }
}
