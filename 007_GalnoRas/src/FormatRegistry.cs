/// <summary>
/// Represents a class with stream and file format helpers for internal usage.
/// </summary>
internal static class FormatRegistry
{
    /// <summary>
    /// The dictionary to get file type by extension.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, DocumentFormat> fileExtensionToType;

    /// <summary>
    /// Initializes static members of the <see cref="FormatRegistry"/> class.
    /// </summary>
    static FormatRegistry()
    {
        // Keys are lower-case and carry no leading dot, because GetFormat lower-cases its input
        // before the lookup. Add throws on a duplicate key, so adding an extension twice makes
        // this static constructor fail and the type unusable on first access.
        fileExtensionToType = new System.Collections.Generic.Dictionary<string, DocumentFormat>();
        fileExtensionToType.Add("doc", DocumentFormat.Doc);
        fileExtensionToType.Add("docm", DocumentFormat.Docm);
        fileExtensionToType.Add("docx", DocumentFormat.Docx);
        fileExtensionToType.Add("dot", DocumentFormat.Dot);
        fileExtensionToType.Add("dotm", DocumentFormat.Dotm);
        fileExtensionToType.Add("dotx", DocumentFormat.Dotx);
        fileExtensionToType.Add("rtf", DocumentFormat.Rtf);

        // plain text
        fileExtensionToType.Add("txt", DocumentFormat.Txt);

        // OpenOffice formats
        fileExtensionToType.Add("odt", DocumentFormat.Odt);
        fileExtensionToType.Add("ods", DocumentFormat.Ods);
        fileExtensionToType.Add("ott", DocumentFormat.Ott);
        fileExtensionToType.Add("mobi", DocumentFormat.Mobi);

        // spreadsheets
        fileExtensionToType.Add("xls", DocumentFormat.Xls);
        fileExtensionToType.Add("xlsx", DocumentFormat.Xlsx);
        fileExtensionToType.Add("xlsm", DocumentFormat.Xlsm);
        fileExtensionToType.Add("xlsb", DocumentFormat.Xlsb);
        fileExtensionToType.Add("csv", DocumentFormat.Csv);
        fileExtensionToType.Add("xls2003", DocumentFormat.Xls2003);
        fileExtensionToType.Add("ots", DocumentFormat.Ots);

        // presentations
        fileExtensionToType.Add("ppt", DocumentFormat.Ppt);
        fileExtensionToType.Add("pps", DocumentFormat.Pps);
        fileExtensionToType.Add("pptx", DocumentFormat.Pptx);
        fileExtensionToType.Add("ppsx", DocumentFormat.Ppsx);
        fileExtensionToType.Add("odp", DocumentFormat.Odp);
        fileExtensionToType.Add("otp", DocumentFormat.Otp);

        // PDF, e-books and markup
        fileExtensionToType.Add("pdf", DocumentFormat.Pdf);
        fileExtensionToType.Add("epub", DocumentFormat.Epub);
        fileExtensionToType.Add("tex", DocumentFormat.Tex);
        fileExtensionToType.Add("xml", DocumentFormat.Xml);
        fileExtensionToType.Add("htm", DocumentFormat.Htm);
        fileExtensionToType.Add("html", DocumentFormat.Html);
        fileExtensionToType.Add("html5", DocumentFormat.Html5);

        // fixed layout
        fileExtensionToType.Add("xps", DocumentFormat.Xps);

        // images
        fileExtensionToType.Add("tiff", DocumentFormat.Tiff);
        // tif and tiff map to separate values; PageRenderer treats both alike, so a new TIFF-aware
        // switch must list both.
        fileExtensionToType.Add("tif", DocumentFormat.Tif);
        // jpeg and jpg are likewise separate values handled together in PageRenderer.
        fileExtensionToType.Add("jpeg", DocumentFormat.Jpeg);
        fileExtensionToType.Add("jpg", DocumentFormat.Jpg);
        fileExtensionToType.Add("png", DocumentFormat.Png);
        fileExtensionToType.Add("gif", DocumentFormat.Gif);
        fileExtensionToType.Add("bmp", DocumentFormat.Bmp);
        fileExtensionToType.Add("ico", DocumentFormat.Ico);
        fileExtensionToType.Add("psd", DocumentFormat.Psd);
        fileExtensionToType.Add("djvu", DocumentFormat.Djvu);
        fileExtensionToType.Add("wmf", DocumentFormat.Wmf);
        fileExtensionToType.Add("emf", DocumentFormat.Emf);
        fileExtensionToType.Add("dcm", DocumentFormat.Dcm);
        fileExtensionToType.Add("webp", DocumentFormat.Webp);
        fileExtensionToType.Add("dng", DocumentFormat.Dng);
        fileExtensionToType.Add("svg", DocumentFormat.Svg);

        // archives
        fileExtensionToType.Add("zip", DocumentFormat.Zip);
        fileExtensionToType.Add("rar", DocumentFormat.Rar);

        // project
        fileExtensionToType.Add("mpt", DocumentFormat.Mpt);
        fileExtensionToType.Add("mpp", DocumentFormat.Mpp);

        // email
        fileExtensionToType.Add("msg", DocumentFormat.Msg);
        fileExtensionToType.Add("eml", DocumentFormat.Eml);
        fileExtensionToType.Add("emlx", DocumentFormat.Emlx);

        // MHT
        fileExtensionToType.Add("mht", DocumentFormat.Mht);

        // Visio
        fileExtensionToType.Add("vsd", DocumentFormat.Vsd);
        fileExtensionToType.Add("vsdx", DocumentFormat.Vsdx);
        fileExtensionToType.Add("vss", DocumentFormat.Vss);
        fileExtensionToType.Add("vst", DocumentFormat.Vst);
        fileExtensionToType.Add("vsx", DocumentFormat.Vsx);
        fileExtensionToType.Add("vtx", DocumentFormat.Vtx);
        fileExtensionToType.Add("vdw", DocumentFormat.Vdw);
        fileExtensionToType.Add("vdx", DocumentFormat.Vdx);
        fileExtensionToType.Add("vssx", DocumentFormat.Vssx);
        fileExtensionToType.Add("vstx", DocumentFormat.Vstx);
        fileExtensionToType.Add("vsdm", DocumentFormat.Vsdm);
        fileExtensionToType.Add("vssm", DocumentFormat.Vssm);
        fileExtensionToType.Add("vstm", DocumentFormat.Vstm);

        // javascript
        fileExtensionToType.Add("js", DocumentFormat.Js);

        // CAD
        fileExtensionToType.Add("dxf", DocumentFormat.Dxf);
        fileExtensionToType.Add("dwg", DocumentFormat.Dwg);
        fileExtensionToType.Add("dgn", DocumentFormat.Dgn);
        fileExtensionToType.Add("dwf", DocumentFormat.Dwf);

        // one note
        fileExtensionToType.Add("one", DocumentFormat.One);
    }

    /// <summary>
    /// Reads the whole stream into a new reader wrapper.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns>Wrapped stream.</returns>
    public static StreamReaderWrapper LoadBuffer(System.IO.Stream stream)
    {
        // ReadAllBytes takes MemoryStream and DeferredWriteStream content directly; any other
        // stream is rewound and read to its end.
        byte[] buffer = ReadAllBytes(stream);

        return new StreamReaderWrapper(buffer);
    }

    /// <summary>
    /// Copies the stream from its beginning into a new deferred write stream.
    /// </summary>
    /// <param name="stream">The stream to copy.</param>
    /// <returns>The deferred write stream holding the copied content.</returns>
    public static DeferredWriteStream CopyToBuffer(System.IO.Stream stream)
    {
        // 16 KB chunks; the chunk size affects only speed, not the copied content.
        byte[] buffer = new byte[16384];
        DeferredWriteStream outputStream = new DeferredWriteStream();
        // Rewinds so the copy always starts at the beginning; a non-seekable source throws
        // NotSupportedException here, and the source is left at its end and open.
        stream.Seek(0, System.IO.SeekOrigin.Begin);
        int read;
        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
            outputStream.Write(buffer, 0, read);
        }

        // The result has no target stream and is positioned after the last byte, so closing it
        // only drops the buffer.
        return outputStream;
    }

    /// <summary>
    /// Reads all bytes of the given stream.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns>The stream content.</returns>
    public static byte[] ReadAllBytes(System.IO.Stream stream)
    {
        // MemoryStream.ToArray copies the whole content whatever the current Position, so no seek
        // is needed.
        if (stream is System.IO.MemoryStream)
        {
            return ((System.IO.MemoryStream)stream).ToArray();
        }

        // DeferredWriteStream reports CanRead as false, so its content is taken through ToBytes
        // rather than the read loop below.
        if (stream is DeferredWriteStream)
        {
            return ((DeferredWriteStream)stream).ToBytes();
        }

        byte[] buffer = new byte[16384];
        System.IO.MemoryStream outputStream = new System.IO.MemoryStream();
        try
        {
            // A non-seekable stream throws here; the stream is read to its end and not closed.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                outputStream.Write(buffer, 0, read);
            }

            return outputStream.ToArray();
        }
        finally
        {
            // ToArray has already returned a separate array, so disposing the temporary buffer
            // here does not affect the result, even when reading failed.
            outputStream.Dispose();
        }
    }

    /// <summary>
    /// Closes the given streams.
    /// </summary>
    /// <param name="streams">The streams to close.</param>
    public static void CloseAll(StreamWrapper[] streams)
    {
        // A null array throws; a stream that fails to close, or a null entry, does not stop the
        // remaining streams from being closed.
        foreach (StreamWrapper stream in streams)
        {
            CloseQuietly(stream);
        }
    }

    /// <summary>
    /// Closes the given stream ignoring any exception.
    /// </summary>
    /// <param name="stream">The stream to close.</param>
    public static void CloseQuietly(StreamWrapper stream)
    {
        try
        {
            // The catch-all also swallows the NullReferenceException from a null entry.
            stream.Close();
        }
        catch
        {
            // Errors while closing are ignored.
        }
    }

    /// <summary>
    /// Determines if the specified string is null or empty.
    /// </summary>
    /// <param name="input">The input string.</param>
    /// <returns>true if specified string is null or empty, otherwise false.</returns>
    public static bool IsBlank(string input)
    {
        // Whitespace-only strings such as " " are not blank.
        return string.IsNullOrEmpty(input);
    }

    /// <summary>
    /// Gets file type associated with the specified extension.
    /// </summary>
    /// <param name="extension">The file extension.</param>
    /// <returns>The file type.</returns>
    public static DocumentFormat GetFormat(string extension)
    {
        // The extension must not include the leading dot: "PDF" gives Pdf, ".pdf" gives Undefined,
        // and null throws. Invariant lower-casing keeps e.g. "ICO" matching "ico" under a Turkish
        // culture, where the current culture would lower-case the "I" to a dotless i.
        if (!fileExtensionToType.ContainsKey(extension.ToLower(System.Globalization.CultureInfo.InvariantCulture)))
        {
            return DocumentFormat.Undefined;
        }

        return fileExtensionToType[extension.ToLower(System.Globalization.CultureInfo.InvariantCulture)];
    }
}
