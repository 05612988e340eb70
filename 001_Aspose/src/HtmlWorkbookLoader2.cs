/*
 * Loads an HTML document from a stream into an Aspose.Cells Workbook, first unwrapping it when the
 * stream holds a multipart archive. The constructor settles on one HtmlLoadOptions, and
 * LoadFromStream drives everything else. UnpackArchive probes the first lines and, when
 * FindRootBoundary finds a root boundary, ExtractParts flattens the selected parts into UTF-8
 * text; otherwise DetectEncoding sniffs a charset when cbgh is set. The resulting encoding is set
 * on the options and passed to the workbook settings before HtmlWorkbookLoader parses. SplitPart,
 * GetHeaderValue and DecodeBody are static helpers used by ExtractParts.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Cells;
internal sealed class HtmlWorkbookLoader2
{
    [FieldFlag]
    private Workbook targetWorkbook;
    /// <summary>
    /// Either the caller's own HtmlLoadOptions, kept by reference, or a new one; in the first case
    /// the Encoding changes made by LoadFromStream are visible on the caller's object.
    /// </summary>
    private HtmlLoadOptions loadOptions;
    /// <summary>
    /// Null gives default HtmlLoadOptions, and any other LoadOptions type is handed to cftx on a
    /// new HtmlLoadOptions.
    /// </summary>
    public HtmlWorkbookLoader2(Workbook workbook, LoadOptions options)
    {
        targetWorkbook = workbook;
        if (options == null)
        {
            loadOptions = new HtmlLoadOptions();
            return;
        }
        else if (((object)options is HtmlLoadOptions) == false)
        {
            loadOptions = new HtmlLoadOptions();
            loadOptions.cftx(options);
            return;
        }
        loadOptions = ((HtmlLoadOptions)options);
    }
    public void LoadFromStream(Stream stream)
    {
        string baseDir = CssValueFormatter.GetFileStreamName(stream);
        Stream unpacked = this.UnpackArchive(stream);
        // UnpackArchive returns the same stream object when there is nothing to unpack, so a
        // different reference means the input was replaced by extracted UTF-8 text.
        bool isUnpacked = !ReferenceEquals(unpacked, stream);
        stream = unpacked;
        // That text was encoded with UTF-8 in UnpackArchive, so it must be decoded that way; the
        // previous Encoding is saved so it can be put back afterwards.
        Encoding savedEncoding = this.loadOptions.Encoding;
        if (isUnpacked) this.loadOptions.Encoding = Encoding.UTF8;
        //Check the encoding settings, if it is auto detect encoding
        if (this.loadOptions.cbgh && !isUnpacked)
        {
            // DetectEncoding rewinds to position 0 itself, so the loader below reads from the
            // start of the stream.
            string encodingName = this.DetectEncoding(stream);
            if (!string.IsNullOrEmpty(encodingName))
            {
                try
                {
                    // Encoding.GetEncoding throws on a name it does not know; that case falls back
                    // to UTF-8, while a null or empty name leaves the configured encoding alone.
                    this.loadOptions.Encoding = System.Text.Encoding.GetEncoding(encodingName);
                }
                catch (System.Exception)
                {
                    this.loadOptions.Encoding = Encoding.UTF8;
                }
            }
        }
        this.targetWorkbook.Settings.ciwu(this.loadOptions.Encoding);
        HtmlWorkbookLoader loader = new HtmlWorkbookLoader(baseDir, stream, targetWorkbook, loadOptions);
        loader.bdlu(baseDir, stream, null);
        loader.bdim.qac();
        // The two workbook-level bdlu overloads run only when bdmz returns true, after bdim.qac.
        if (loader.bdmz())
        {
            loader.bdlu(targetWorkbook);
            loader.bdlu(targetWorkbook, targetWorkbook.Settings.ciwz());
        }
        loader.StyleMap.Clear();
        // Only the unpacked case restores the earlier encoding; one found by DetectEncoding stays
        // on the options after the call.
        if (isUnpacked) this.loadOptions.Encoding = savedEncoding;
    }
    /// <summary>
    /// Auto detect the stream encoding, the meta tag should be writed in the html head,
    /// and the tag like this
    /// <meta content=\"text/html;charset=utf-8\" http-equiv=\"Content-Type\">
    /// </summary>
    private string DetectEncoding(Stream stream)
    {
        // The reader is never disposed, since that would close the stream; it also buffers ahead
        // of the lines it returns, which is why Position is reset at the end.
        System.IO.StreamReader reader = new System.IO.StreamReader(stream);
        string retvalue = null;
        int locpos = 0; string str = null;
        while ((str = reader.ReadLine()) != null)
        {
            // locpos counts examined lines, so at most eleven are read; the matching branch reuses
            // it as a scratch index but always breaks out.
            if (locpos > 10) break;
            str = str.ToLower();
            int charsetPos = str.IndexOf(StringTable.xjd(-301426256));
            if (str.Trim().StartsWith(StringTable.xjd(-301264900)) || str.IndexOf(StringTable.xjd(-301264900)) != -1)
            {
                if (charsetPos > -1)
                {
                    var value = str.Substring(charsetPos, str.Length - charsetPos - 1);
                    retvalue = value.Trim().Substring(value.IndexOf(StringTable.xjd(-301352423)) + 1);
                    // The value is cut at the first double quote, then single quote, then slash; a
                    // remainder of utf-8"> becomes utf-8 after the first cut.
                    locpos = retvalue.IndexOf('"');
                    if (locpos != -1) //"
                    {
                        retvalue = retvalue.Substring(0, locpos);
                    }
                    locpos = retvalue.IndexOf('\'');
                    if (locpos != -1) //'
                    {
                        retvalue = retvalue.Substring(0, locpos);
                    }
                    locpos = retvalue.IndexOf('/');
                    if (locpos == -1) break;
                    retvalue = retvalue.Substring(0, locpos);
                    break;
                }
            }
            locpos++;
        }
        stream.Position = 0; //Seek the stream to begin
        if (!string.IsNullOrEmpty(retvalue)) retvalue = retvalue.Trim();
        return retvalue;
    }
    /// <summary>
    /// Returns the original stream at its original position, or a MemoryStream of UTF-8 bytes
    /// holding the extracted parts. An unseekable stream is returned untouched because the probe
    /// and the rewinds need Position.
    /// </summary>
    private System.IO.Stream UnpackArchive(System.IO.Stream stream)
    {
        if (!stream.CanSeek) return stream;
        if (!IsArchive(stream)) return stream;

        long position = stream.Position;
        string str = new System.IO.StreamReader(stream, Encoding.UTF8).ReadToEnd();
        stream.Position = position;
        var v = FindRootBoundary(str);
        if (string.IsNullOrEmpty(v)) return stream;
        var newStr = ExtractParts(str, v);
        if (string.IsNullOrEmpty(newStr)) return stream;
        return new MemoryStream(Encoding.UTF8.GetBytes(newStr));
    }
    /// <summary>
    /// Looks at most at the first 20 lines, read as ASCII, for either of two table strings; the
    /// finally block restores Position even if reading throws.
    /// </summary>
    private static bool IsArchive(System.IO.Stream stream)
    {
        long pos = stream.Position;
        var reader = new System.IO.StreamReader(stream, Encoding.ASCII);
        try
        {
            int lines = 0; string line;
            while ((line = reader.ReadLine()) != null && lines < 20)
            {
                if (StringHelper.bfhc(line, StringTable.xjd(-301264920)) ||
                    StringHelper.bfhc(line, StringTable.xjd(-301264932))) return true;
                lines++;
            }
            return false;
        }
        finally { stream.Position = pos; }
    }
    /// <summary>
    /// Collects a header that starts on a line matching a table string, folding in indented
    /// continuation lines, and looks inside it for a second table string. The value starts nine
    /// characters after the start of that match and loses surrounding spaces, quotes, semicolons
    /// and carriage returns, so a tail of "abc"; gives abc. The first non-empty value wins; null
    /// means none.
    /// </summary>
    private static string FindRootBoundary(string html)
    {
        using (var reader = new StringReader(html))
        {
            string mergedLine = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (string.IsNullOrEmpty(mergedLine))
                {
                    if (StringHelper.bfhc(line, StringTable.xjd(-301265091))) mergedLine = line;
                    continue;
                }
                // 折行归并
                if (line.Length > 0 && (line[0] == ' ' || line[0] == '\t'))
                {
                    mergedLine += line.TrimStart();
                    continue;
                }
                // 处理当前完整行
                int idx = StringHelper.bfhe(mergedLine, StringTable.xjd(-301265119));
                if (idx >= 0)
                {
                    string head = mergedLine.Substring(idx + 9);
                    head = head.Trim(new[] { ' ', '"', ';', '\r' });
                    if (head.Length > 0) return head;
                }
                // 提前结束归并（兼容少见情况）
                mergedLine = StringHelper.bfhc(line, StringTable.xjd(-301265091)) ? line : null;
            }
            // 文件结尾时处理残留行
            if (mergedLine != null)
            {
                int idx = StringHelper.bfhe(mergedLine, StringTable.xjd(-301265119));
                if (idx >= 0)
                {
                    string head = mergedLine.Substring(idx + 9);
                    head = head.Trim(new[] { ' ', '"', ';', '\r' });
                    if (head.Length > 0) return head;
                }
            }
        }
        return null;
    }

    private static string ExtractParts(string text, string charset) => ExtractParts(text, charset, false);

    /// <summary>
    /// Walks the parts that follow each occurrence of the table prefix plus charset; each part runs
    /// from the line after a marker to the next marker or the end of the text. Nested parts recurse
    /// with their own boundary, and parts whose content type contains another table string are
    /// decoded. Without selectSingle the results are concatenated; with it, each qualifying part
    /// overwrites selected, so the last one wins.
    /// </summary>
    private static string ExtractParts(string text, string charset, bool selectSingle)
    {
        var sb = new StringBuilder();
        string marker = StringTable.xjd(-301217553) + charset;
        string selected = null;
        int searchPos = 0;
        while (true)
        {
            int markerPos = text.IndexOf(marker, searchPos);
            if (markerPos < 0) break;
            int lineEnd = text.IndexOf('\n', markerPos);
            if (lineEnd < 0) break;
            // Moving searchPos to partEnd lets the next pass find the following marker right
            // there; the loop stops when no marker is left or a marker line has no line feed.
            searchPos = lineEnd + 1;
            int nextMarker = text.IndexOf(marker, searchPos);
            int partEnd = nextMarker < 0 ? text.Length : nextMarker;
            string part = text.Substring(searchPos, partEnd - searchPos);
            searchPos = partEnd;
            string[] headerAndBody = SplitPart(part);
            if (headerAndBody == null) continue;
            string contentType = GetHeaderValue(headerAndBody[0], StringTable.xjd(-301400679));
            if (contentType == null) continue;
            if (StringHelper.bfhc(contentType, StringTable.xjd(-301400690)))
            {
                string innerBoundary = GetBoundary(contentType);
                if (innerBoundary != null)
                {
                    bool selectInner = StringHelper.bfhe(contentType, StringTable.xjd(-301265135)) >= 0;
                    string inner = ExtractParts(headerAndBody[1], innerBoundary, selectInner);
                    if (inner != null)
                    {
                        if (selectSingle) selected = inner;
                        else sb.Append(inner);
                    }
                }
            }
            else if (StringHelper.bfhe(contentType, StringTable.xjd(-301265145)) >= 0)
            {
                string body = DecodeBody(headerAndBody[0], headerAndBody[1]);
                if (selectSingle)
                {
                    selected = body;
                }
                else
                {
                    sb.Append(body);
                    sb.Append('\n');
                }
            }
            else if (selectSingle)
            {
                if (!StringHelper.bfhc(contentType, StringTable.xjd(-301265033)) &&
                    !StringHelper.bfhc(contentType, StringTable.xjd(-301265054)) &&
                    !StringHelper.bfhc(contentType, StringTable.xjd(-301265059)))
                {
                    selected = DecodeBody(headerAndBody[0], headerAndBody[1]);
                }
            }
        }
        if (selectSingle) return selected;
        // Null instead of an empty string makes UnpackArchive fall back to the original stream.
        if (sb.Length <= 0) return null;
        return sb.ToString();
    }

    /// <summary>
    /// The body is passed through DecodeQuotedPrintable only when the header read into
    /// transferEncoding contains a given table string; otherwise it is returned as is.
    /// </summary>
    private static string DecodeBody(string headers, string body)
    {
        string transferEncoding = GetHeaderValue(headers, StringTable.xjd(-301265080));
        if (transferEncoding != null && StringHelper.bfhe(transferEncoding, StringTable.xjd(-301265752)) >= 0)
            return DecodeQuotedPrintable(body);
        return body;
    }

    /// <summary>
    /// Uses the same nine-character offset as FindRootBoundary but also trims line feeds.
    /// </summary>
    private static string GetBoundary(string contentType)
    {
        if (string.IsNullOrEmpty(contentType)) return null;
        int idx = StringHelper.bfhe(contentType, StringTable.xjd(-301265119));
        if (idx < 0) return null;
        string value = contentType.Substring(idx + 9);
        value = value.Trim(new[] { ' ', '"', ';', '\r', '\n' });
        if (value.Length <= 0) return null;
        return value;
    }

    /// <summary>
    /// Headers run until the first empty line or a line equal to a table string, and the remainder
    /// is the body. Indented lines after the first header are joined to the previous one, other
    /// header lines are separated by line feeds, and a part with no separator line has an empty
    /// body. Null or empty input yields null.
    /// </summary>
    private static string[] SplitPart(string part)
    {
        if (string.IsNullOrEmpty(part)) return null;
        using (var reader = new StringReader(part))
        {
            var headers = new StringBuilder();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (line.Length == 0 || line == StringTable.xjd(-301432539))
                {
                    string body = reader.ReadToEnd();
                    return new[] { headers.ToString(), body == null ? string.Empty : body };
                }
                if (headers.Length > 0 && (line[0] == ' ' || line[0] == '\t'))
                {
                    headers.Append(line.TrimStart());
                    continue;
                }
                if (headers.Length > 0) headers.Append('\n');
                headers.Append(line);
            }
            return new[] { headers.ToString(), string.Empty };
        }
    }

    /// <summary>
    /// Returns the trimmed text after the first colon of the first line that bfhc matches with
    /// name; null when headers is null or nothing matches.
    /// </summary>
    private static string GetHeaderValue(string headers, string name)
    {
        if (headers == null) return null;
        using (var reader = new StringReader(headers))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (StringHelper.bfhc(line, name))
                {
                    int colon = line.IndexOf(':');
                    if (colon >= 0) return line.Substring(colon + 1).Trim();
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Encodes the text as UTF-8, decodes it through QuotedPrintableCodec.DecodeStream and reads
    /// the result back as UTF-8; null and empty input are returned unchanged.
    /// </summary>
    private static string DecodeQuotedPrintable(string text)
    {
        if (string.IsNullOrEmpty(text)) return text;
        using (var input = new MemoryStream(Encoding.UTF8.GetBytes(text)))
        using (Stream decoded = QuotedPrintableCodec.DecodeStream(input, Encoding.UTF8))
        using (var reader = new StreamReader(decoded, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }
}
