/*
 * Identifies a document's format from its content by running detectors in a fixed order over one
 * StreamReaderWrapper until one reports something other than Undefined. The first detectors
 * compare leading bytes against hexadecimal signature tables through ReadSignature. Later ones
 * hand the stream to document libraries and count a successful detect or load as a match; the
 * caller's password is passed along so encrypted spreadsheets and presentations can be confirmed.
 * Each detector that reads the stream first sets its position to zero, because the previous one
 * leaves it anywhere. When the word-processing detector reports plain text, the whole body is
 * searched for SVG, XML or LaTeX markers to refine that answer.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Class FormatDetector. This class cannot be inherited.
/// </summary>
sealed class FormatDetector : IFileOpener
{
    /// <summary>
    /// Detects the format of the specified sample.
    /// </summary>
    /// <param name="sample">The stream with the document data.</param>
    /// <returns>The detected format, or <c>Undefined</c> if the document is not supported.</returns>
    public DocumentFormat Open(StreamReaderWrapper sample)
    {
        // Delegates with no password; only the spreadsheet and presentation checks use the
        // password.
        return this.Open(sample, null);
    }

    /// <summary>
    /// Detects the format of the specified sample.
    /// </summary>
    /// <param name="sample">The sample.</param>
    /// <param name="password">The password.</param>
    /// <returns>DocumentFormat.</returns>
    public DocumentFormat Open(StreamReaderWrapper sample, string password)
    {
        // The first detector to return something other than Undefined wins, so content matching
        // several detectors gets the earliest one's answer; byte-signature checks run before the
        // library-based ones.
        DocumentFormat resultedType = this.CheckImageTypes(sample);
        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckCadType(sample);
        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckPdfType(sample);
        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckPresentationTypes(sample, password);
        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckDiagramTypes(sample);
        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckCellsTypes(sample, password);
        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckWordProcessingTypes(sample);

        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckEmailMessageTypes(sample);
        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckProjectTypes(sample);

        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckEpubTypes(sample);
        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckXpsType(sample);

        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckArchiveTypes(sample);
        if (resultedType == DocumentFormat.Undefined) resultedType = this.CheckNotebookTypes(sample);

        return resultedType;
    }

    /// <summary>
    /// Checks the image types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckImageTypes(StreamReaderWrapper stream)
    {
        stream.Position = 0;

        // Keys are written the way BitConverter.ToString prints bytes, as uppercase hex pairs
        // joined by dashes, so a read signature can be compared by plain string equality.
        Dictionary<string, DocumentFormat> docFormatsDictionary = new Dictionary<string, DocumentFormat>()
        {
            { "FF-D8-FF-E0", DocumentFormat.Jpg },
            { "FF-D8-FF-E1", DocumentFormat.Jpg },
            { "FF-D8-FF-DB", DocumentFormat.Jpg },
            { "42-4D", DocumentFormat.Bmp },
            { "89-50-4E-47-0D-0A-1A-0A", DocumentFormat.Png },
            { "49-49-2A-00", DocumentFormat.Tiff },
            { "4D-4D-00-2A", DocumentFormat.Tiff },
            { "47-49-46-38-37-61", DocumentFormat.Gif },
            { "47-49-46-38-39-61", DocumentFormat.Gif },
            { "00-00-01-00", DocumentFormat.Ico },
            { "38-42-50-53", DocumentFormat.Psd },
            { "41-54-26-54-46-4F-52-4D", DocumentFormat.Djvu },
            { "D7-CD-C6-9A", DocumentFormat.Wmf },
            { "01-00-00-00", DocumentFormat.Emf },
            { "44-49-43-4D", DocumentFormat.Dcm }
        };

        foreach (string key in docFormatsDictionary.Keys)
        {
            // The number of bytes to read comes from the key itself: "42-4D" has two
            // dash-separated parts, so two bytes are read.
            int CHECKED_BYTES_NUMBER = key.Split(new[] { '-' }).Length;
            // A stream shorter than the key makes ReadSignature throw EndOfStreamException, and
            // this loop skips that key.
            string signature;
            try { signature = BitConverter.ToString(ReadSignature(stream, CHECKED_BYTES_NUMBER)); }
            catch (EndOfStreamException) { continue; }

            // ReadSignature rewinds by itself; this rewind is for the SelneNo call below,
            // which reads from the current position.
            stream.Seek(0, SeekOrigin.Begin);

            // The first key whose bytes match the stream's opening bytes decides the result.
            if (signature == key)
            {
                // DNG files begin with a TIFF header, so a TIFF match is passed to SelneNo
                // to tell the two apart.
                if (docFormatsDictionary[key] == DocumentFormat.Tiff
                    && SelneNo.Image.GetFileFormat(stream) == SelneNo.FileFormat.Dng)
                    return DocumentFormat.Dng;

                return docFormatsDictionary[key];
            }
        }

        string signatureExtended;
        try
        {
            // DICOM content has a 128-byte preamble before its marker, so the marker is the last
            // four of the first 132 bytes; it is compared with the same key as the Dcm table
            // entry.
            signatureExtended = BitConverter.ToString(ReadSignature(stream, 132));
            if (signatureExtended.EndsWith("44-49-43-4D"))
                return DocumentFormat.Dcm;
        }
        catch (Exception ex)
        {
            // A stream shorter than 132 bytes is not DICOM; the WebP test below still runs for it.
        }

        string asciiString;
        try
        {
            // The first twelve bytes, read as ASCII, must be "RIFF", then any four characters,
            // then "WEBP"; a stream shorter than twelve bytes throws from ReadSignature and lands
            // in the catch.
            asciiString = System.Text.Encoding.ASCII.GetString(ReadSignature(stream, 12));
            if (Regex.IsMatch(asciiString, @"^(RIFF)(.){4}(WEBP)$"))
                return DocumentFormat.Webp;
        }
        catch (Exception ex)
        {
            return DocumentFormat.Undefined;
        }

        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Checks the PDF type.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckPdfType(StreamReaderWrapper stream)
    {
        stream.Position = 0;
        const int CHECKED_BYTES_NUMBER = 4;

        try
        {
            // A stream shorter than four bytes throws EndOfStreamException, which is swallowed
            // here, so the result is Undefined.
            if (BitConverter.ToString(ReadSignature(stream, CHECKED_BYTES_NUMBER)) == "25-50-44-46")
            {
                return DocumentFormat.Pdf;
            }
        }
        catch (EndOfStreamException)
        {
        }

        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Checks the CAD type.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckCadType(StreamReaderWrapper stream)
    {
        stream.Position = 0;

        Dictionary<string, DocumentFormat> docFormatsDictionary = new Dictionary<string, DocumentFormat>()
        {
            { "41-43-31-30", DocumentFormat.Dwg },
            { "20-20-30-0D", DocumentFormat.Dxf },
            { "20-20-30-0A", DocumentFormat.Dxf },
            { "28-44-57-46-20-56", DocumentFormat.Dwf }
        };
        // Same loop as the image table but without a separate rewind, since ReadSignature rewinds
        // before every read.
        foreach (string key in docFormatsDictionary.Keys)
        {
            int CHECKED_BYTES_NUMBER = key.Split(new[] { '-' }).Length;
            string signature;
            try { signature = BitConverter.ToString(ReadSignature(stream, CHECKED_BYTES_NUMBER)); }
            catch (EndOfStreamException) { continue; }
            if (signature == key)
                return docFormatsDictionary[key];
        }
        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Checks the word processing types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckWordProcessingTypes(StreamReaderWrapper stream)
    {
        stream.Position = 0;
        DocumentFormat result = DocumentFormat.Undefined;

        Dictionary<ZenbeMex.LoadFormat, DocumentFormat> docFormatsDictionary = new Dictionary<ZenbeMex.LoadFormat, DocumentFormat>()
        {
            { ZenbeMex.LoadFormat.Doc, DocumentFormat.Doc },
            { ZenbeMex.LoadFormat.Docx, DocumentFormat.Docx },
            { ZenbeMex.LoadFormat.Dot, DocumentFormat.Dot },
            { ZenbeMex.LoadFormat.Dotm, DocumentFormat.Dotm },
            { ZenbeMex.LoadFormat.Dotx, DocumentFormat.Dotx },
            { ZenbeMex.LoadFormat.Docm, DocumentFormat.Docm },
            { ZenbeMex.LoadFormat.Rtf, DocumentFormat.Rtf },
            { ZenbeMex.LoadFormat.Text, DocumentFormat.Txt },
            { ZenbeMex.LoadFormat.Odt, DocumentFormat.Odt },
            { ZenbeMex.LoadFormat.Ott, DocumentFormat.Ott },
            { ZenbeMex.LoadFormat.Html, DocumentFormat.Html },
            { ZenbeMex.LoadFormat.Mobi, DocumentFormat.Mobi }
        };

        try
        {
            // The library decides the format; a format it reports that is missing from the table
            // leaves the result Undefined, and any exception from it also yields Undefined.
            ZenbeMex.FileFormatInfo WpInfo = ZenbeMex.FileFormatUtil.DetectFileFormat(stream);
            if (docFormatsDictionary.ContainsKey(WpInfo.LoadFormat))
            {
                result = docFormatsDictionary[WpInfo.LoadFormat];
            }
        }
        catch
        {
            return DocumentFormat.Undefined;
        }

        // A plain-text verdict is provisional: CheckSpecialTypes re-reads the whole body and may
        // return Svg, Xml or Tex instead.
        if (result == DocumentFormat.Txt)
            result = this.CheckSpecialTypes(stream);

        return result;
    }

    /// <summary>
    /// Checks the cells types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckCellsTypes(StreamReaderWrapper stream, string pass)
    {
        stream.Position = 0;

        // Both the Xlsx type and the Xltx template type map to Xlsx.
        Dictionary<Aspose.Cells.FileFormatType, DocumentFormat> docFormatsDictionary = new Dictionary<Aspose.Cells.FileFormatType, DocumentFormat>()
        {
            { Aspose.Cells.FileFormatType.Xlsx, DocumentFormat.Xlsx },
            { Aspose.Cells.FileFormatType.Excel97To2003, DocumentFormat.Xls },
            { Aspose.Cells.FileFormatType.Csv, DocumentFormat.Csv },
            { Aspose.Cells.FileFormatType.Ods, DocumentFormat.Ods },
            { Aspose.Cells.FileFormatType.Ots, DocumentFormat.Ots },
            { Aspose.Cells.FileFormatType.Xlsb, DocumentFormat.Xlsb },
            { Aspose.Cells.FileFormatType.Xlsm, DocumentFormat.Xlsm },
            { Aspose.Cells.FileFormatType.Xltx, DocumentFormat.Xlsx }
        };

        try
        {
            Aspose.Cells.FileFormatInfo cellsInfo = Aspose.Cells.FileFormatUtil.DetectFileFormat(stream);
            if (docFormatsDictionary.ContainsKey(cellsInfo.FileFormatType))
            {
                // An encrypted workbook counts only if it opens with the given password. If the
                // open fails, the result is Undefined, and Open goes on to the later detectors.
                if (cellsInfo.IsEncrypted)
                {
                    try
                    {
                        Aspose.Cells.LoadOptions opts = new Aspose.Cells.LoadOptions();
                        opts.Password = pass;
                        // Detection has moved the stream position, so it is reset before the trial
                        // load.
                        stream.Position = 0;
                        // The workbook is built only to test the password and is then discarded.
                        new Aspose.Cells.Workbook(stream, opts);
                    }
                    catch (Exception e)
                    {
                        return DocumentFormat.Undefined;
                    }
                }

                return docFormatsDictionary[cellsInfo.FileFormatType];
            }
        }
        catch
        {
            return DocumentFormat.Undefined;
        }

        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Checks the presentation types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckPresentationTypes(StreamReaderWrapper stream, string pass)
    {
        stream.Position = 0;

        Dictionary<Aspose.Slides.LoadFormat, DocumentFormat> docFormatsDictionary = new Dictionary<Aspose.Slides.LoadFormat, DocumentFormat>()
        {
            { Aspose.Slides.LoadFormat.Odp, DocumentFormat.Odp },
            { Aspose.Slides.LoadFormat.Ppt, DocumentFormat.Ppt },
            { Aspose.Slides.LoadFormat.Pptx, DocumentFormat.Pptx },
            { Aspose.Slides.LoadFormat.Ppsx, DocumentFormat.Ppsx },
            { Aspose.Slides.LoadFormat.Otp, DocumentFormat.Otp }
        };

        Aspose.Slides.PresentationFactory pf = new Aspose.Slides.PresentationFactory();
        try
        {
            // A load format that is not in the table falls through to Undefined, and any exception
            // from detection does too.
            Aspose.Slides.IPresentationInfo info = pf.GetPresentationInfo(stream);

            if (docFormatsDictionary.ContainsKey(info.LoadFormat))
            {
                // As with workbooks, an encrypted presentation counts only if it opens with the
                // password; the stream is rewound first because detection consumed part of it.
                if (info.IsEncrypted)
                {
                    try
                    {
                        Aspose.Slides.LoadOptions opts = new Aspose.Slides.LoadOptions();
                        opts.Password = pass;
                        stream.Position = 0;
                        new Aspose.Slides.Presentation(stream, opts);
                    }
                    catch
                    {
                        return DocumentFormat.Undefined;
                    }
                }

                return docFormatsDictionary[info.LoadFormat];
            }
        }
        catch
        {
            return DocumentFormat.Undefined;
        }

        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Checks the diagram types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckDiagramTypes(StreamReaderWrapper stream)
    {
        DocumentFormat result = DocumentFormat.Undefined;

        return result;
    }

    /// <summary>
    /// Checks the epub types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckEpubTypes(StreamReaderWrapper stream)
    {
        try
        {
            stream.Position = 0;
            // Detection by trial: the stream counts as EPUB only if building a DraneZo.Document
            // with EPUB load options succeeds; any exception means not EPUB, and the document is
            // discarded.
            DraneZo.Document document = new DraneZo.Document(stream, new DraneZo.EpubLoadOptions());
            return DocumentFormat.Epub;
        }
        catch
        {
            return DocumentFormat.Undefined;
        }
    }

    /// <summary>
    /// Checks the XPS types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckXpsType(StreamReaderWrapper stream)
    {
        try
        {
            stream.Position = 0;
            // Same trial approach as EPUB, using XPS load options; any exception means not XPS.
            DraneZo.Document document = new DraneZo.Document(stream, new DraneZo.XpsLoadOptions());
            return DocumentFormat.Xps;
        }
        catch
        {
            return DocumentFormat.Undefined;
        }
    }

    /// <summary>
    /// Checks the email types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckEmailMessageTypes(StreamReaderWrapper stream)
    {
        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Checks the project types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckProjectTypes(StreamReaderWrapper stream)
    {
        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Checks the archive types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckArchiveTypes(StreamReaderWrapper stream)
    {
        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Checks the notebook types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckNotebookTypes(StreamReaderWrapper stream)
    {
        stream.Position = 0;

        Dictionary<string, DocumentFormat> docFormatsDictionary = new Dictionary<string, DocumentFormat>()
        {
            { "E4-52-5C-7B-8C-D8-A7-4D-AE-B1-53-78-D0-29-96-D3", DocumentFormat.One }
        };

        foreach (string key in docFormatsDictionary.Keys)
        {
            int CHECKED_BYTES_NUMBER = key.Split(new[] { '-' }).Length;
            // The key is 16 bytes, so a shorter stream throws from ReadSignature and is skipped.
            string signature;
            try { signature = BitConverter.ToString(ReadSignature(stream, CHECKED_BYTES_NUMBER)); }
            catch (EndOfStreamException) { continue; }

            if (signature == key)
                return docFormatsDictionary[key];
        }

        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Reads the signature.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="bytesCount">The bytes count.</param>
    /// <returns></returns>
    private byte[] ReadSignature(StreamReaderWrapper stream, int bytesCount)
    {
        // Always reads from the start, so callers need not rewind first; afterwards the stream
        // sits just past the bytes read.
        stream.Position = 0;
        byte[] buffer = new byte[bytesCount];

        int bytesRead = 0;

        // A read may return fewer bytes than requested, so the loop keeps filling the rest of the
        // buffer. A zero read means the stream ended early and becomes EndOfStreamException, which
        // the signature loops catch to skip a key.
        while (bytesRead < bytesCount)
        {
            int read = stream.Read(buffer, bytesRead, bytesCount - bytesRead);
            if (read == 0) throw new EndOfStreamException();
            bytesRead += read;
        }

        return buffer;
    }

    /// <summary>
    /// Checks the special types.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    private DocumentFormat CheckSpecialTypes(StreamReaderWrapper stream)
    {
        stream.Position = 0;

        // Decodes the whole content with the system default encoding, and the patterns below are
        // unanchored, so they match anywhere in the body, not only at its start.
        string bodyString = System.Text.Encoding.Default.GetString(stream.ToBytes());

        // SVG is tested before the bare XML declaration because the SVG pattern also accepts a
        // leading declaration, which would otherwise make such a file come out as Xml.
        if (Regex.IsMatch(bodyString, @"(<\?xml\b[^>]*\?>)?<svg\b[^>]*>(.*?)</svg>", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
            return DocumentFormat.Svg;

        else if (Regex.IsMatch(bodyString, @"<\?xml\b[^>]*\?>", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
            return DocumentFormat.Xml;

        else if (Regex.IsMatch(bodyString, @"\\documentclass(.*)\{article\}", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
            return DocumentFormat.Tex;

        // Content matching none of the three patterns stays Txt; for example, a LaTeX body with no
        // {article} anywhere after \documentclass is not reported as Tex.
        return DocumentFormat.Txt;
    }
}
