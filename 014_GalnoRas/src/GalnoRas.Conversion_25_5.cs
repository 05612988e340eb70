/*
 * Works out a document's format from the bytes of a ReadOnlyStreamWrapper and returns it as a
 * DocumentExtension, or Undefined when no test matches. DetectFormatWithPassword runs a fixed
 * chain of family detectors and stops at the first defined result. Each family detector mixes
 * three kinds of test: hex signature comparison, text and regex heuristics, and format sniffing or
 * trial loading through document libraries. Every detector shares the one stream and leaves its
 * position anywhere, so each one rewinds before reading. The helpers ReadHeader, ReadHexAt and
 * MatchSignature do the byte-level reads. Many library calls are wrapped so that a throw counts as
 * Undefined rather than as an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

/// <summary>
/// Declares no fields of its own. Every detector works only on the stream passed in and on the
/// signature strings it builds locally on each call.
/// </summary>
internal sealed class FileFormatDetector : FormatDetectorBase {
    public FileFormatDetector() {
    }
    /// <summary>
    /// Passes a null password, so an encrypted spreadsheet or presentation is trial-loaded with no
    /// password. If that load fails, that detector yields Undefined and the chain moves on.
    /// </summary>
    public DocumentExtension DetectFormat(ReadOnlyStreamWrapper stream) {
        return DetectFormatWithPassword(stream, null);
    }
    /// <summary>
    /// Order decides the result, because a later detector runs only when every earlier one returned
    /// Undefined. For example, a file that DetectWordsFormat reports as Txt ends the chain there,
    /// and the project, archive and PCL checks never see it. The password reaches only the
    /// presentation and spreadsheet steps.
    /// </summary>
    public DocumentExtension DetectFormatWithPassword(ReadOnlyStreamWrapper stream, string password) {
        DocumentExtension format = DetectImageFormat(stream);
        if (format == DocumentExtension.Undefined) {
            format = DetectPdfFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectCadFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectPresentationFormat(stream, password);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectDiagramFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectSpreadsheetFormat(stream, password);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectMhtFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectEmailFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            // Besides word-processing formats, this step can also return archive, text-derived or
            // UUE results, because DetectWordsFormat refines Txt and Md answers.
            format = DetectWordsFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectProjectFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectEpubFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectXpsFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectVectorImageFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectEldeTixFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectArchiveFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectOneNoteFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectPclFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            // Flat ODS is tested last, so it only wins when every other detector has returned
            // Undefined.
            format = DetectFlatOdsFormat(stream);
        }
        return format;
    }
    /// <summary>
    /// Tries four checks in order: raster signatures, an XML attribute test, gzip-wrapped images,
    /// then a line scan. The first defined result is returned.
    /// </summary>
    private DocumentExtension DetectImageFormat(ReadOnlyStreamWrapper stream) {
        DocumentExtension rasterFormat = DetectRasterImageFormat(stream);
        if (rasterFormat != DocumentExtension.Undefined) {
            return rasterFormat;
        }
        DocumentExtension fodgFormat = DetectFodgFormat(stream);
        if (fodgFormat != DocumentExtension.Undefined) {
            return fodgFormat;
        }
        DocumentExtension compressedFormat = DetectCompressedImageFormat(stream);
        if (compressedFormat != DocumentExtension.Undefined) {
            return compressedFormat;
        }
        DocumentExtension aiFormat = DetectAiFormat(stream);
        if (aiFormat != DocumentExtension.Undefined) {
            return aiFormat;
        }
        return DocumentExtension.Undefined;
    }
    private DocumentExtension DetectFlatOdsFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        Dictionary<string, DocumentExtension> signatures = new Dictionary<string, DocumentExtension>();
        signatures.Add(ResourceStrings.dgc(1061106609), DocumentExtension.Fods);
        return MatchSignature(stream, signatures);
    }
    /// <summary>
    /// Keys are uppercase hex bytes joined by hyphens, the same form BitConverter.ToString
    /// produces, so a header read from the stream can be compared with plain string equality.
    /// </summary>
    private DocumentExtension DetectRasterImageFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        Dictionary<string, DocumentExtension> signatures = new Dictionary<string, DocumentExtension>();
        signatures.Add(ResourceStrings.dgc(1061105743), DocumentExtension.Jfif);
        signatures.Add(ResourceStrings.dgc(1061105785), DocumentExtension.Jpg);
        signatures.Add(ResourceStrings.dgc(1061105771), DocumentExtension.Jpg);
        signatures.Add(ResourceStrings.dgc(1061105669), DocumentExtension.Jpg);
        signatures.Add(ResourceStrings.dgc(1061105719), DocumentExtension.Jpg);
        signatures.Add(ResourceStrings.dgc(1061105697), DocumentExtension.Jpg);
        signatures.Add(ResourceStrings.dgc(1061105875), DocumentExtension.Bmp);
        signatures.Add(ResourceStrings.dgc(1061121120), DocumentExtension.Png);
        signatures.Add(ResourceStrings.dgc(1061105863), DocumentExtension.Tiff);
        signatures.Add(ResourceStrings.dgc(1061105905), DocumentExtension.Tiff);
        signatures.Add(ResourceStrings.dgc(1061105891), DocumentExtension.Gif);
        signatures.Add(ResourceStrings.dgc(1061105819), DocumentExtension.Gif);
        signatures.Add(ResourceStrings.dgc(1061105843), DocumentExtension.Ico);
        signatures.Add(ResourceStrings.dgc(1061105837), DocumentExtension.Psd);
        signatures.Add(ResourceStrings.dgc(1061105989), DocumentExtension.Psb);
        signatures.Add(ResourceStrings.dgc(1061106045), DocumentExtension.Djvu);
        signatures.Add(ResourceStrings.dgc(1061105939), DocumentExtension.Wmf);
        signatures.Add(ResourceStrings.dgc(1061105933), DocumentExtension.Emf);
        signatures.Add(ResourceStrings.dgc(1061105983), DocumentExtension.Dcm);
        signatures.Add(ResourceStrings.dgc(1061105961), DocumentExtension.Jpm);
        signatures.Add(ResourceStrings.dgc(1061106079), DocumentExtension.Jp2);
        signatures.Add(ResourceStrings.dgc(1061106081), DocumentExtension.J2c);
        signatures.Add(ResourceStrings.dgc(1061107283), DocumentExtension.Eps);
        signatures.Add(ResourceStrings.dgc(1061107277), DocumentExtension.Jpeg);
        signatures.Add(ResourceStrings.dgc(1061107327), DocumentExtension.Jls);
        foreach (string signature in signatures.Keys) {
            // The number of hyphen-separated parts is the byte count to read. For example, a key
            // of the form AA-BB-CC splits into 3 parts, so 3 bytes are read.
            int length = signature.Split(new char[] { '-' }).Length;
            string header = string.Empty;
            // ReadBytes throws EndOfStreamException when the stream is shorter than the signature.
            // The header then stays empty, cannot equal any key, and the loop goes on to the next
            // signature.
            try {
                header = BitConverter.ToString(ReadBytes(stream, length));
            } catch (EndOfStreamException) {
            }
            // Rewinds before any sub-check, since the SelneNo call and the later reads expect to
            // start at offset zero.
            stream.Seek(0L, SeekOrigin.Begin);
            if (header == signature) {
                // A TIFF signature match is handed to SelneNo. If SelneNo classes the stream as
                // Dng, that answer replaces Tiff.
                if (signatures[signature] == DocumentExtension.Tiff && SelneNo.Image.GetFileFormat(stream) == SelneNo.FileFormat.Dng) {
                    return DocumentExtension.Dng;
                }
                if (signatures[signature] == DocumentExtension.Jp2) {
                    // For a Jp2 match, the first 24 bytes are read as hex. If they end with a
                    // second marker, the file is reported as Jpx instead.
                    string jp2Header = BitConverter.ToString(ReadBytes(stream, 24));
                    stream.Seek(0L, SeekOrigin.Begin);
                    if (jp2Header.EndsWith(ResourceStrings.dgc(1061107305))) {
                        return DocumentExtension.Jpx;
                    }
                }
                if (signatures[signature] == DocumentExtension.Png) {
                    // ReadAscii does not throw on a short stream, so a PNG shorter than 10000
                    // bytes is scanned whole. Both markers must appear for the result to become
                    // Apng.
                    string pngContent = ReadAscii(stream, 10000, false);
                    stream.Seek(0L, SeekOrigin.Begin);
                    if (pngContent.Contains(ResourceStrings.dgc(1061107215)) && pngContent.Contains(ResourceStrings.dgc(1061107248))) {
                        return DocumentExtension.Apng;
                    }
                }
                return signatures[signature];
            }
        }
        try {
            // This is a second DICOM test, not a signature at offset zero. It reads 132 bytes and
            // checks whether they end with the same key used above. A stream shorter than 132
            // bytes throws here, which returns Undefined at once, so none of the later checks in
            // this method run.
            if (BitConverter.ToString(ReadBytes(stream, 132)).EndsWith(ResourceStrings.dgc(1061105983))) {
                return DocumentExtension.Dcm;
            }
        } catch (Exception) {
            return DocumentExtension.Undefined;
        }
        try {
            // The first 12 bytes are decoded as ASCII and matched against a regex rather than
            // compared exactly.
            if (Regex.IsMatch(Encoding.ASCII.GetString(ReadBytes(stream, 12)), ResourceStrings.dgc(1061107237))) {
                return DocumentExtension.Webp;
            }
        } catch (Exception) {
            return DocumentExtension.Undefined;
        }
        try {
            string cmxHeader = BitConverter.ToString(ReadBytes(stream, 11));
            stream.Seek(0L, SeekOrigin.Begin);
            // A CMX result needs both a fixed leading hex sequence and a fixed trailing one within
            // the first 11 bytes.
            if (cmxHeader.StartsWith(ResourceStrings.dgc(1061107422)) && cmxHeader.EndsWith(ResourceStrings.dgc(1061107400))) {
                return DocumentExtension.Cmx;
            }
        } catch (Exception) {
            return DocumentExtension.Undefined;
        }
        try {
            // The OTG and ODG tests read fixed-length ASCII prefixes of 90 and 81 bytes and look
            // only at how they end. The ODG marker is the same resource string that
            // DetectFodgFormat compares against an XML attribute.
            if (Encoding.ASCII.GetString(ReadBytes(stream, 90)).EndsWith(ResourceStrings.dgc(1061107449))) {
                return DocumentExtension.Otg;
            }
        } catch (Exception) {
            return DocumentExtension.Undefined;
        }
        try {
            if (Encoding.ASCII.GetString(ReadBytes(stream, 81)).EndsWith(ResourceStrings.dgc(1061094713))) {
                return DocumentExtension.Odg;
            }
        } catch (Exception) {
            return DocumentExtension.Undefined;
        }
        // HEIC and AVIF are tested last, by reading a hex sequence at byte offset 4 through
        // ReadHexAt.
        DocumentExtension format = DetectHeicFormat(stream);
        if (format == DocumentExtension.Undefined) {
            format = DetectAvifFormat(stream);
        }
        return format;
    }
    /// <summary>
    /// Scans at most 1000 non-null lines. The first line must contain one marker, and two other
    /// markers must each appear somewhere in the lines scanned.
    /// </summary>
    private DocumentExtension DetectAiFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        int lineCount = 0;
        bool hasFirstMarker = false;
        bool hasSecondMarker = false;
        // StreamReader reads ahead in blocks, so the stream position afterwards is not tied to the
        // last line read. Later detectors rewind for this reason.
        StreamReader reader = new StreamReader(stream);
        while (lineCount < 1000 && !reader.EndOfStream) {
            string line = reader.ReadLine();
            if (line != null) {
                // The first-line test rejects a file immediately, so most inputs cost only one
                // line read.
                if (lineCount == 0 && !line.Contains(ResourceStrings.dgc(1061107378))) {
                    return DocumentExtension.Undefined;
                }
                if (line.Contains(ResourceStrings.dgc(1061107372))) {
                    hasFirstMarker = true;
                }
                if (line.Contains(ResourceStrings.dgc(1061107544))) {
                    hasSecondMarker = true;
                }
                lineCount++;
            }
        }
        if (!hasFirstMarker || !hasSecondMarker) {
            return DocumentExtension.Undefined;
        }
        return DocumentExtension.Ai;
    }
    /// <summary>
    /// Only applies to streams with a gzip signature. It decompresses the whole payload and
    /// classifies it: WMF becomes Wmz, EMF becomes Emz, and SVG becomes Svgz.
    /// </summary>
    private DocumentExtension DetectCompressedImageFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        if (DetectArchiveSignature(stream) == DocumentExtension.Gzip) {
            stream.Position = 0L;
            try {
            Aspose.Zip.Gzip.GzipArchive archive = new Aspose.Zip.Gzip.GzipArchive(stream, false);
            using (Stream entryStream = archive.Open()) {
                using (MemoryStream buffer = new MemoryStream()) {
                    // The decompressed entry is copied in 8192-byte chunks into a MemoryStream so
                    // that the raster detector can seek and rewind it freely.
                    byte[] chunk = new byte[8192];
                    int read;
                    while (0 < (read = entryStream.Read(chunk, 0, chunk.Length))) {
                        buffer.Write(chunk, 0, read);
                    }
                    buffer.Position = 0L;
                    using (ReadOnlyStreamWrapper content = new ReadOnlyStreamWrapper(buffer)) {
                        // Reuses the same raster signature table on the decompressed bytes. Any
                        // other image type found inside falls through to the SVG test and then to
                        // Undefined.
                        DocumentExtension imageFormat = DetectRasterImageFormat(content);
                        if (imageFormat == DocumentExtension.Wmf) {
                            return DocumentExtension.Wmz;
                        }
                        if (imageFormat == DocumentExtension.Emf) {
                            return DocumentExtension.Emz;
                        }
                        if (DetectSvgFormat(content.GetBytes()) == DocumentExtension.Svg) {
                            return DocumentExtension.Svgz;
                        }
                    }
                }
            }
            } catch {
                // Any failure to open or decompress the gzip data counts as not a compressed
                // image.
                return DocumentExtension.Undefined;
            }
        }
        return DocumentExtension.Undefined;
    }
    /// <summary>
    /// Loads the whole stream as XML, so any non-XML input throws and yields Undefined. XmlResolver
    /// is set to null, so external resources referenced by the document are not resolved.
    /// </summary>
    private DocumentExtension DetectFodgFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        try {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(stream);
            // The attribute is looked up by name on the root element. A missing attribute gives
            // null, which the next line checks before comparing its value.
            XmlAttribute attribute = document.DocumentElement.Attributes[ResourceStrings.dgc(1061107572)];
            if (attribute != null && attribute.Value == ResourceStrings.dgc(1061094713)) {
                return DocumentExtension.Fodg;
            }
        } catch {
            return DocumentExtension.Undefined;
        }
        return DocumentExtension.Undefined;
    }
    /// <summary>
    /// The four structural detectors run before the signature table. The signatures are only
    /// compared when all four return Undefined.
    /// </summary>
    private DocumentExtension DetectCadFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        Dictionary<string, DocumentExtension> signatures = new Dictionary<string, DocumentExtension>();
        signatures.Add(ResourceStrings.dgc(1061107554), DocumentExtension.Dwg);
        signatures.Add(ResourceStrings.dgc(1061107484), DocumentExtension.Dxf);
        signatures.Add(ResourceStrings.dgc(1061107470), DocumentExtension.Dxf);
        signatures.Add(ResourceStrings.dgc(1061107512), DocumentExtension.Dwf);
        DocumentExtension format = DetectPltFormat(stream);
        if (format == DocumentExtension.Undefined) {
            format = DetectCf2Format(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectObjFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectIgesFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectDwfxFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            return MatchSignature(stream, signatures);
        }
        return format;
    }
    private DocumentExtension DetectDwfxFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        // Only ZIP containers are opened. Each entry is checked by file name alone, ignoring its
        // folder, and without regard to case.
        if (DetectArchiveSignature(stream) == DocumentExtension.Zip) {
            stream.Position = 0L;
            try {
            Aspose.Zip.Archive archive = new Aspose.Zip.Archive(stream, (Aspose.Zip.ArchiveLoadOptions)null, (Aspose.Zip.Saving.ArchiveEntrySettings)null);
            foreach (Aspose.Zip.ArchiveEntry entry in archive.Entries) {
                if (Path.GetFileName(entry.Name).Equals(ResourceStrings.dgc(1061107664), StringComparison.InvariantCultureIgnoreCase)) {
                    using (Stream entryStream = entry.Open((string)null)) {
                        // The entry text is read as UTF-8, because ReadAllText falls back to UTF-8
                        // when no encoding is given. It is read without rewinding, since each
                        // opened entry stream starts at its beginning. A matching marker anywhere
                        // in that text yields Dwfx.
                        if (ReadAllText(entryStream, null, false).Contains(ResourceStrings.dgc(1061107661))) {
                            return DocumentExtension.Dwfx;
                        }
                    }
                }
            }
            } catch {
                // A damaged or unreadable ZIP counts as not DWFX rather than raising an error.
                return DocumentExtension.Undefined;
            }
        }
        return DocumentExtension.Undefined;
    }
    /// <summary>
    /// With rewind false, reading starts at the stream's current position. A null encoding means
    /// UTF-8.
    /// </summary>
    private string ReadAllText(Stream stream, Encoding encoding, bool rewind) {
        if (rewind) {
            stream.Position = 0L;
        }
        return new StreamReader(stream, encoding == null ? Encoding.UTF8 : encoding).ReadToEnd();
    }
    /// <summary>
    /// Accepts a file as IGES only if the lines seen so far are exactly 80 characters long and one
    /// of them has 'S' at index 72, the 73rd column.
    /// </summary>
    private DocumentExtension DetectIgesFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        DocumentExtension format = DocumentExtension.Undefined;
        StreamReader reader = new StreamReader(stream);
        string line = string.Empty;
        // Each iteration tests the line read on the previous pass. The first pass sees the initial
        // empty string and only reads. Scanning stops after 1000 passes or at end of stream.
        for (int lineCount = 0; lineCount < 1000 && !reader.EndOfStream; lineCount++) {
            // The length test comes first, which keeps line[72] in range. For example, a
            // 79-character line ends the scan with Undefined. An 80-character line with 'S' at
            // index 72 yields Igs.
            if (!string.IsNullOrEmpty(line) && line.Length != 80) {
                break;
            }
            if (!string.IsNullOrEmpty(line) && line[72] == 'S') {
                format = DocumentExtension.Igs;
                break;
            }
            line = reader.ReadLine();
        }
        return format;
    }
    /// <summary>
    /// Scans up to 1000 lines for one regex. Like the IGES scan, it tests the line read on the
    /// previous pass, and it rewinds the stream before returning.
    /// </summary>
    private DocumentExtension DetectObjFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        DocumentExtension format = DocumentExtension.Undefined;
        string pattern = ResourceStrings.dgc(1061107681);
        StreamReader reader = new StreamReader(stream);
        string line = string.Empty;
        for (int lineCount = 0; lineCount < 1000 && !reader.EndOfStream; lineCount++) {
            if (!string.IsNullOrEmpty(line) && Regex.IsMatch(line, pattern)) {
                format = DocumentExtension.Obj;
                break;
            }
            line = reader.ReadLine();
        }
        stream.Position = 0L;
        return format;
    }
    /// <summary>
    /// No explicit rewind is needed, because ReadAscii goes through ReadHeader, which resets the
    /// position itself. A stream shorter than 100 bytes is searched in full.
    /// </summary>
    private DocumentExtension DetectCf2Format(ReadOnlyStreamWrapper stream) {
        if (ReadAscii(stream, 100, false).Contains(ResourceStrings.dgc(1061107646))) {
            return DocumentExtension.Cf2;
        }
        return DocumentExtension.Undefined;
    }
    /// <summary>
    /// Walks the whole stream in 1000-byte chunks and returns Plt as soon as any test passes on a
    /// chunk. Otherwise it returns Undefined after the last chunk.
    /// </summary>
    private DocumentExtension DetectPltFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        int bufferSize = 1000;
        bool hasPjlHeader = false;
        byte[] buffer = new byte[bufferSize];
        while (stream.Read(buffer, 0, bufferSize) > 0) {
            string hex = BitConverter.ToString(buffer);
            byte[] escapePrefix = new byte[] { 27, 37 };
            byte[] escapeDashPrefix = new byte[] { 27, 37, 45 };
            // Comparing hex-string prefixes is a byte-prefix comparison. The second prefix is one
            // byte longer than the first, so the range-checked byte and the byte after it shift
            // from indices 3 and 4 to indices 4 and 5.
            if (hex.StartsWith(BitConverter.ToString(escapePrefix)) && buffer[3] >= 48 && buffer[3] <= 51 && buffer[4] == 66 || hex.StartsWith(BitConverter.ToString(escapeDashPrefix)) && buffer[4] >= 48 && buffer[4] <= 51 && buffer[5] == 66) {
                return DocumentExtension.Plt;
            }
            byte[] plotterPrefix = new byte[] { 27, 46, 89 };
            byte[] plotterAltPrefix = new byte[] { 27, 46, 40 };
            if (hex.StartsWith(BitConverter.ToString(plotterPrefix)) || hex.StartsWith(BitConverter.ToString(plotterAltPrefix))) {
                return DocumentExtension.Plt;
            }
            // The chunk is decoded with Encoding.Default, and two resource strings are stripped
            // out first, so the four substring tests can match across those stripped characters.
            string text = Encoding.Default.GetString(buffer, 0, bufferSize).Replace(ResourceStrings.dgc(1061107619), string.Empty).Replace(ResourceStrings.dgc(1061107627), string.Empty);
            if (text.Contains(ResourceStrings.dgc(1061106771)) || text.Contains(ResourceStrings.dgc(1061106758)) || text.Contains(ResourceStrings.dgc(1061106762)) || text.Contains(ResourceStrings.dgc(1061106809))) {
                return DocumentExtension.Plt;
            }
            byte[] pjlHeader = new byte[] { 27, 37, 45, 49, 50, 51, 52, 53, 88, 64, 80, 74, 76 };
            // The header flag is never cleared, so a header found in one chunk lets the regex
            // match in that chunk or in any later one.
            if (hex.Contains(BitConverter.ToString(pjlHeader))) {
                hasPjlHeader = true;
            }
            if (hasPjlHeader && Regex.IsMatch(text, ResourceStrings.dgc(1061106797), RegexOptions.IgnoreCase)) {
                return DocumentExtension.Plt;
            }
        }
        return DocumentExtension.Undefined;
    }
    /// <summary>
    /// Two alternative leading signatures both map to Mht.
    /// </summary>
    private DocumentExtension DetectMhtFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        Dictionary<string, DocumentExtension> signatures = new Dictionary<string, DocumentExtension>();
        signatures.Add(ResourceStrings.dgc(1061106696), DocumentExtension.Mht);
        signatures.Add(ResourceStrings.dgc(1061106886), DocumentExtension.Mht);
        return MatchSignature(stream, signatures);
    }
    /// <summary>
    /// A CGM signature match is not trusted on its own. It must also survive a full load in
    /// DetectCgmFormat, otherwise the result is Undefined and the chain continues.
    /// </summary>
    private DocumentExtension DetectPdfFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        Dictionary<string, DocumentExtension> signatures = new Dictionary<string, DocumentExtension>();
        signatures.Add(ResourceStrings.dgc(1061106844), DocumentExtension.Pdf);
        signatures.Add(ResourceStrings.dgc(1061106830), DocumentExtension.Ps);
        signatures.Add(ResourceStrings.dgc(1061106872), DocumentExtension.Cgm);
        DocumentExtension format = MatchSignature(stream, signatures);
        if (format == DocumentExtension.Cgm) {
            format = DetectCgmFormat(stream);
        }
        return format;
    }
    /// <summary>
    /// Relies on ZenbeMex format detection. It then refines two answers: Txt goes through archive
    /// and text heuristics, and Md goes through a UUE check.
    /// </summary>
    private DocumentExtension DetectWordsFormat(ReadOnlyStreamWrapper stream) {
        DocumentExtension format = DocumentExtension.Undefined;
        stream.Position = 0L;
        Dictionary<ZenbeMex.LoadFormat, DocumentExtension> formats = new Dictionary<ZenbeMex.LoadFormat, DocumentExtension>();
        formats.Add(ZenbeMex.LoadFormat.Doc, DocumentExtension.Doc);
        formats.Add(ZenbeMex.LoadFormat.Docx, DocumentExtension.Docx);
        formats.Add(ZenbeMex.LoadFormat.Dot, DocumentExtension.Dot);
        formats.Add(ZenbeMex.LoadFormat.Dotm, DocumentExtension.Dotm);
        formats.Add(ZenbeMex.LoadFormat.Dotx, DocumentExtension.Dotx);
        formats.Add(ZenbeMex.LoadFormat.Docm, DocumentExtension.Docm);
        formats.Add(ZenbeMex.LoadFormat.Rtf, DocumentExtension.Rtf);
        formats.Add(ZenbeMex.LoadFormat.Markdown, DocumentExtension.Md);
        formats.Add(ZenbeMex.LoadFormat.Odt, DocumentExtension.Odt);
        formats.Add(ZenbeMex.LoadFormat.Ott, DocumentExtension.Ott);
        formats.Add(ZenbeMex.LoadFormat.Html, DocumentExtension.Html);
        formats.Add(ZenbeMex.LoadFormat.Mobi, DocumentExtension.Mobi);
        formats.Add(ZenbeMex.LoadFormat.Text, DocumentExtension.Txt);
        formats.Add(ZenbeMex.LoadFormat.Chm, DocumentExtension.Chm);
        // WordML is reported as Doc rather than as a separate extension.
        formats.Add(ZenbeMex.LoadFormat.WordML, DocumentExtension.Doc);
        try {
            ZenbeMex.FileFormatInfo info = ZenbeMex.FileFormatUtil.DetectFileFormat(stream);
            if (formats.ContainsKey(info.LoadFormat)) {
                format = formats[info.LoadFormat];
            }
        } catch {
            // Any exception from the detection library ends this detector with Undefined.
            return DocumentExtension.Undefined;
        }
        // A Txt verdict is re-examined. An archive signature, tar or lzma result wins first, then
        // DetectTextFormat. When DetectTextFormat returns Undefined, for example on one of its
        // exclusion patterns, the method still returns Txt.
        if (format == DocumentExtension.Txt) {
            DocumentExtension archiveFormat = DetectArchiveFormat(stream);
            if (archiveFormat != DocumentExtension.Undefined) {
                return archiveFormat;
            }
            DocumentExtension textFormat = DetectTextFormat(stream);
            if (textFormat != DocumentExtension.Undefined) {
                return textFormat;
            }
        }
        if (format == DocumentExtension.Md) {
            // Only Markdown results are checked for UUE content. If the check fails, Md is kept.
            DocumentExtension uueFormat = DetectUueFormat(stream);
            if (uueFormat != DocumentExtension.Undefined) {
                return uueFormat;
            }
        }
        return format;
    }
    /// <summary>
    /// Uses Aspose.Cells detection. Several library types collapse into one extension, such as
    /// Ooxml into Xlsx and both Numbers types into Numbers.
    /// </summary>
    private DocumentExtension DetectSpreadsheetFormat(ReadOnlyStreamWrapper stream, string password) {
        stream.Position = 0L;
        Dictionary<Aspose.Cells.FileFormatType, DocumentExtension> formats = new Dictionary<Aspose.Cells.FileFormatType, DocumentExtension>();
        formats.Add(Aspose.Cells.FileFormatType.Xlsx, DocumentExtension.Xlsx);
        formats.Add(Aspose.Cells.FileFormatType.Excel95, DocumentExtension.Xls);
        formats.Add(Aspose.Cells.FileFormatType.Excel97To2003, DocumentExtension.Xls);
        formats.Add(Aspose.Cells.FileFormatType.Csv, DocumentExtension.Csv);
        formats.Add(Aspose.Cells.FileFormatType.Ods, DocumentExtension.Ods);
        formats.Add(Aspose.Cells.FileFormatType.Ots, DocumentExtension.Ots);
        formats.Add(Aspose.Cells.FileFormatType.Xlsb, DocumentExtension.Xlsb);
        formats.Add(Aspose.Cells.FileFormatType.Xlsm, DocumentExtension.Xlsm);
        formats.Add(Aspose.Cells.FileFormatType.Ooxml, DocumentExtension.Xlsx);
        formats.Add(Aspose.Cells.FileFormatType.Xltx, DocumentExtension.Xltx);
        formats.Add(Aspose.Cells.FileFormatType.Xltm, DocumentExtension.Xltm);
        formats.Add(Aspose.Cells.FileFormatType.Xlt, DocumentExtension.Xlt);
        formats.Add(Aspose.Cells.FileFormatType.Xlam, DocumentExtension.Xlam);
        formats.Add(Aspose.Cells.FileFormatType.Fods, DocumentExtension.Fods);
        formats.Add(Aspose.Cells.FileFormatType.Sxc, DocumentExtension.Sxc);
        formats.Add(Aspose.Cells.FileFormatType.Numbers, DocumentExtension.Numbers);
        formats.Add(Aspose.Cells.FileFormatType.Numbers35, DocumentExtension.Numbers);
        formats.Add(Aspose.Cells.FileFormatType.Xml, DocumentExtension.Xml);
        try {
            Aspose.Cells.FileFormatInfo info = Aspose.Cells.FileFormatUtil.DetectFileFormat(stream);
            if (formats.ContainsKey(info.FileFormatType)) {
                // Encrypted workbooks are trial-loaded with the supplied password, which is null
                // when DetectFormat was called. A failed load returns Undefined, so the chain
                // continues.
                if (info.IsEncrypted) {
                    try {
                        Aspose.Cells.LoadOptions options = new Aspose.Cells.LoadOptions();
                        options.Password = password;
                        stream.Position = 0L;
                        // The workbook is disposed straight away. Only whether construction
                        // succeeds matters.
                        new Aspose.Cells.Workbook(stream, options).Dispose();
                    } catch (Exception) {
                        return DocumentExtension.Undefined;
                    }
                }
                // A Csv verdict is overridden when the stream also matches an archive signature or
                // opens as tar or lzma.
                if (info.FileFormatType == Aspose.Cells.FileFormatType.Csv) {
                    DocumentExtension archiveFormat = DetectArchiveFormat(stream);
                    if (archiveFormat != DocumentExtension.Undefined) {
                        return archiveFormat;
                    }
                }
                return formats[info.FileFormatType];
            }
        } catch {
            return DocumentExtension.Undefined;
        }
        return DocumentExtension.Undefined;
    }
    /// <summary>
    /// Same pattern as the spreadsheet detector. Aspose.Slides reports the type, and encrypted
    /// files must open with the given password to count.
    /// </summary>
    private DocumentExtension DetectPresentationFormat(ReadOnlyStreamWrapper stream, string password) {
        stream.Position = 0L;
        Dictionary<Aspose.Slides.LoadFormat, DocumentExtension> formats = new Dictionary<Aspose.Slides.LoadFormat, DocumentExtension>();
        formats.Add(Aspose.Slides.LoadFormat.Odp, DocumentExtension.Odp);
        formats.Add(Aspose.Slides.LoadFormat.Fodp, DocumentExtension.Fodp);
        formats.Add(Aspose.Slides.LoadFormat.Ppt, DocumentExtension.Ppt);
        formats.Add(Aspose.Slides.LoadFormat.Pptx, DocumentExtension.Pptx);
        formats.Add(Aspose.Slides.LoadFormat.Ppsx, DocumentExtension.Ppsx);
        formats.Add(Aspose.Slides.LoadFormat.Otp, DocumentExtension.Otp);
        formats.Add(Aspose.Slides.LoadFormat.Potx, DocumentExtension.Potx);
        formats.Add(Aspose.Slides.LoadFormat.Potm, DocumentExtension.Potm);
        formats.Add(Aspose.Slides.LoadFormat.Pptm, DocumentExtension.Pptm);
        formats.Add(Aspose.Slides.LoadFormat.Ppsm, DocumentExtension.Ppsm);
        Aspose.Slides.PresentationFactory factory = new Aspose.Slides.PresentationFactory();
        try {
            Aspose.Slides.IPresentationInfo info = factory.GetPresentationInfo(stream);
            if (formats.ContainsKey(info.LoadFormat)) {
                if (info.IsEncrypted) {
                    try {
                        Aspose.Slides.LoadOptions options = new Aspose.Slides.LoadOptions();
                        options.Password = password;
                        stream.Position = 0L;
                        new Aspose.Slides.Presentation(stream, options).Dispose();
                    } catch {
                        return DocumentExtension.Undefined;
                    }
                }
                return formats[info.LoadFormat];
            }
        } catch {
            return DocumentExtension.Undefined;
        }
        return DocumentExtension.Undefined;
    }
    private DocumentExtension DetectEmailFormat(ReadOnlyStreamWrapper stream) {
        // NSF is tested first by signature, then the Aspose.Email detector, and finally the mbox
        // heuristics when both give Undefined.
        DocumentExtension format = DetectNsfFormat(stream);
        if (format == DocumentExtension.Undefined) {
            stream.Position = 0L;
            Dictionary<Aspose.Email.FileFormatType, DocumentExtension> formats = new Dictionary<Aspose.Email.FileFormatType, DocumentExtension>();
            formats.Add(Aspose.Email.FileFormatType.Mbox, DocumentExtension.Mbox);
            formats.Add(Aspose.Email.FileFormatType.Eml, DocumentExtension.Eml);
            formats.Add(Aspose.Email.FileFormatType.Emlx, DocumentExtension.Emlx);
            formats.Add(Aspose.Email.FileFormatType.Msg, DocumentExtension.Msg);
            formats.Add(Aspose.Email.FileFormatType.Pst, DocumentExtension.Pst);
            formats.Add(Aspose.Email.FileFormatType.Ost, DocumentExtension.Ost);
            formats.Add(Aspose.Email.FileFormatType.Vcf, DocumentExtension.Vcf);
            formats.Add(Aspose.Email.FileFormatType.Olm, DocumentExtension.Olm);
            try {
                Aspose.Email.FileFormatInfo info = Aspose.Email.Tools.FileFormatUtil.DetectFileFormat(stream);
                if (formats.ContainsKey(info.FileFormatType)) {
                    format = formats[info.FileFormatType];
                }
            } catch {
                return DocumentExtension.Undefined;
            }
        }
        if (format == DocumentExtension.Undefined) {
            stream.Position = 0L;
            format = DetectMboxFormat(stream);
        }
        return format;
    }
    /// <summary>
    /// Reads the first 5000 bytes as ASCII and applies cheap text gates before any message parsing.
    /// The parsing then decides between Mbox and Eml.
    /// </summary>
    private DocumentExtension DetectMboxFormat(ReadOnlyStreamWrapper stream) {
        try {
            Aspose.Email.Storage.Mbox.MboxLoadOptions options = new Aspose.Email.Storage.Mbox.MboxLoadOptions();
            options.LeaveOpen = true;
            string content = ReadAscii(stream, 5000, false);
            // A single exclusion marker rules the stream out before any parsing is attempted.
            if (content.Contains(ResourceStrings.dgc(1061106857))) {
                return DocumentExtension.Undefined;
            }
            // At least one of two markers must be present to continue.
            if (!content.Contains(ResourceStrings.dgc(1061107036)) && !content.Contains(ResourceStrings.dgc(1061107021))) {
                return DocumentExtension.Undefined;
            }
            stream.Position = 0L;
            int messageCount = 0;
            // Counts non-null messages. For example, with two messages the first is read before
            // the loop, and the count reaches 2 when the third read returns null.
            using (Aspose.Email.Storage.Mbox.MboxrdStorageReader reader = new Aspose.Email.Storage.Mbox.MboxrdStorageReader(stream, options)) {
                Aspose.Email.MailMessage message = reader.ReadNextMessage();
                while (message != null) {
                    message = reader.ReadNextMessage();
                    messageCount++;
                }
            }
            // Zero messages gives Undefined, exactly one gives Eml, and two or more give Mbox.
            if (messageCount == 0) {
                return DocumentExtension.Undefined;
            }
            if (messageCount > 1) {
                return DocumentExtension.Mbox;
            }
            return DocumentExtension.Eml;
        } catch {
            // When the first reader throws, a second reader type is tried. Reading one message
            // without error is enough for Mbox, and a second failure gives Undefined.
            try {
                Aspose.Email.Storage.Mbox.MboxLoadOptions options = new Aspose.Email.Storage.Mbox.MboxLoadOptions();
                options.LeaveOpen = true;
                using (Aspose.Email.Storage.Mbox.MboxoStorageReader reader = new Aspose.Email.Storage.Mbox.MboxoStorageReader(stream, options)) {
                    reader.ReadNextMessage();
                }
                return DocumentExtension.Mbox;
            } catch {
                return DocumentExtension.Undefined;
            }
        }
    }
    /// <summary>
    /// The position is not reset here. MatchSignature's read rewinds, but its length guard uses the
    /// position the previous detector left.
    /// </summary>
    private DocumentExtension DetectNsfFormat(ReadOnlyStreamWrapper stream) {
        Dictionary<string, DocumentExtension> signatures = new Dictionary<string, DocumentExtension>();
        signatures.Add(ResourceStrings.dgc(1061107057), DocumentExtension.Nsf);
        return MatchSignature(stream, signatures);
    }
    /// <summary>
    /// Uses Aspose.Diagram detection. A Vdx answer is confirmed by a full load, and an Undefined
    /// answer gets one more try as Vdw.
    /// </summary>
    private DocumentExtension DetectDiagramFormat(ReadOnlyStreamWrapper stream) {
        DocumentExtension format = DocumentExtension.Undefined;
        stream.Position = 0L;
        Dictionary<Aspose.Diagram.FileFormatType, DocumentExtension> formats = new Dictionary<Aspose.Diagram.FileFormatType, DocumentExtension>();
        formats.Add(Aspose.Diagram.FileFormatType.VSDX, DocumentExtension.Vsdx);
        formats.Add(Aspose.Diagram.FileFormatType.VSD, DocumentExtension.Vsd);
        formats.Add(Aspose.Diagram.FileFormatType.VTX, DocumentExtension.Vtx);
        formats.Add(Aspose.Diagram.FileFormatType.VDX, DocumentExtension.Vdx);
        formats.Add(Aspose.Diagram.FileFormatType.VSTX, DocumentExtension.Vstx);
        formats.Add(Aspose.Diagram.FileFormatType.VSX, DocumentExtension.Vsx);
        formats.Add(Aspose.Diagram.FileFormatType.VSS, DocumentExtension.Vss);
        formats.Add(Aspose.Diagram.FileFormatType.VST, DocumentExtension.Vst);
        formats.Add(Aspose.Diagram.FileFormatType.VSSX, DocumentExtension.Vssx);
        formats.Add(Aspose.Diagram.FileFormatType.VSDM, DocumentExtension.Vsdm);
        formats.Add(Aspose.Diagram.FileFormatType.VSSM, DocumentExtension.Vssm);
        formats.Add(Aspose.Diagram.FileFormatType.VSTM, DocumentExtension.Vstm);
        try {
            Aspose.Diagram.FileFormatInfo info = Aspose.Diagram.FileFormatUtil.DetectFileFormat(stream);
            if (formats.ContainsKey(info.FileFormatType)) {
                format = formats[info.FileFormatType];
            }
        } catch {
            format = DocumentExtension.Undefined;
        }
        // If the Vdx load fails, the result becomes Undefined, so the Vdw trial below also runs.
        if (format == DocumentExtension.Vdx) {
            format = DetectVdxFormat(stream);
        }
        if (format == DocumentExtension.Undefined) {
            format = DetectVdwFormat(stream);
        }
        return format;
    }
    private DocumentExtension DetectProjectFormat(ReadOnlyStreamWrapper stream) {
        string mpxHeader = ResourceStrings.dgc(1061107049);
        // The MPX text header is compared before the project library runs. Files shorter than
        // the header yield fewer bytes and never match.
        if (Encoding.Default.GetString(ReadHeader(stream, mpxHeader.Length, false)).Equals(mpxHeader)) {
            return DocumentExtension.Mpx;
        }
        DocumentExtension format = DocumentExtension.Undefined;
        // Maps several MPP and MPT library versions onto single Mpp and Mpt extensions. Any
        // library exception gives Undefined.
        Dictionary<PribeVik.FileFormat, DocumentExtension> formats = new Dictionary<PribeVik.FileFormat, DocumentExtension>();
        formats.Add(PribeVik.FileFormat.MPX, DocumentExtension.Mpx);
        formats.Add(PribeVik.FileFormat.MPP12, DocumentExtension.Mpp);
        formats.Add(PribeVik.FileFormat.MPP14, DocumentExtension.Mpp);
        formats.Add(PribeVik.FileFormat.MPP8, DocumentExtension.Mpp);
        formats.Add(PribeVik.FileFormat.MPP9, DocumentExtension.Mpp);
        formats.Add(PribeVik.FileFormat.MPT12, DocumentExtension.Mpt);
        formats.Add(PribeVik.FileFormat.MPT14, DocumentExtension.Mpt);
        formats.Add(PribeVik.FileFormat.MPT9, DocumentExtension.Mpt);
        formats.Add(PribeVik.FileFormat.XER, DocumentExtension.Xer);
        try {
            stream.Position = 0L;
            PribeVik.ProjectFileInfo info = PribeVik.Project.GetProjectFileInfo(stream);
            if (formats.ContainsKey(info.ProjectFileFormat)) {
                format = formats[info.ProjectFileFormat];
            }
        } catch {
            format = DocumentExtension.Undefined;
        }
        return format;
    }
    /// <summary>
    /// Detection is a trial load. Any exception means not EPUB, and the loaded document is
    /// discarded.
    /// </summary>
    private DocumentExtension DetectEpubFormat(ReadOnlyStreamWrapper stream) {
        try {
            stream.Position = 0L;
            new DraneZo.Document(stream, new DraneZo.EpubLoadOptions());
            return DocumentExtension.Epub;
        } catch {
            return DocumentExtension.Undefined;
        }
    }
    /// <summary>
    /// Decodes the entire stream with Encoding.Default and runs one case-insensitive regex over it,
    /// so the cost grows with file size.
    /// </summary>
    private DocumentExtension DetectPclFormat(ReadOnlyStreamWrapper stream) {
        if (Regex.IsMatch(Encoding.Default.GetString(stream.GetBytes()), ResourceStrings.dgc(1061106992), RegexOptions.IgnoreCase)) {
            return DocumentExtension.Pcl;
        }
        return DocumentExtension.Undefined;
    }
    /// <summary>
    /// Same trial-load approach as EPUB, using XPS load options.
    /// </summary>
    private DocumentExtension DetectXpsFormat(ReadOnlyStreamWrapper stream) {
        try {
            stream.Position = 0L;
            new DraneZo.Document(stream, new DraneZo.XpsLoadOptions());
            return DocumentExtension.Xps;
        } catch {
            return DocumentExtension.Undefined;
        }
    }
    /// <summary>
    /// Confirms a Vdx verdict by loading the diagram. Failure yields Undefined.
    /// </summary>
    private DocumentExtension DetectVdxFormat(ReadOnlyStreamWrapper stream) {
        try {
            stream.Position = 0L;
            new Aspose.Diagram.Diagram(stream, Aspose.Diagram.LoadFileFormat.Vdx);
            return DocumentExtension.Vdx;
        } catch {
            return DocumentExtension.Undefined;
        }
    }
    /// <summary>
    /// Last resort for diagrams: success means the stream loads as Vdw.
    /// </summary>
    private DocumentExtension DetectVdwFormat(ReadOnlyStreamWrapper stream) {
        try {
            stream.Position = 0L;
            new Aspose.Diagram.Diagram(stream, Aspose.Diagram.LoadFileFormat.Vdw);
            return DocumentExtension.Vdw;
        } catch {
            return DocumentExtension.Undefined;
        }
    }
    /// <summary>
    /// Maps the ZenviNor format reported for the stream onto DWG, DWT, DXF, DGN and other CAD
    /// extensions. Many versions share one extension.
    /// </summary>
    private DocumentExtension DetectEldeTixFormat(ReadOnlyStreamWrapper stream) {
        DocumentExtension format = DocumentExtension.Undefined;
        stream.Position = 0L;
        Dictionary<ZenviNor.FileFormat, DocumentExtension> formats = new Dictionary<ZenviNor.FileFormat, DocumentExtension>();
        formats.Add(ZenviNor.FileFormat.DgnV7, DocumentExtension.Dgn);
        formats.Add(ZenviNor.FileFormat.DgnV8, DocumentExtension.Dgn);
        formats.Add(ZenviNor.FileFormat.DgnV9, DocumentExtension.Dgn);
        formats.Add(ZenviNor.FileFormat.STL, DocumentExtension.Stl);
        formats.Add(ZenviNor.FileFormat.IFC2X3, DocumentExtension.Ifc);
        formats.Add(ZenviNor.FileFormat.Plt, DocumentExtension.Plt);
        formats.Add(ZenviNor.FileFormat.OBJ, DocumentExtension.Obj);
        formats.Add(ZenviNor.FileFormat.IGES, DocumentExtension.Igs);
        formats.Add(ZenviNor.FileFormat.DwtCadR9, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR010, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR011_012, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR013, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR014, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR1_1, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR1_2, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR1_4, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR2_0, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR2_10, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR2_21, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR2_22, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR2_5, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.DwtCadR2_6, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.CadR2013, DocumentExtension.Dwt);
        formats.Add(ZenviNor.FileFormat.CadR2004, DocumentExtension.Dwg);
        formats.Add(ZenviNor.FileFormat.CadR2007, DocumentExtension.Dwg);
        formats.Add(ZenviNor.FileFormat.CadR2010, DocumentExtension.Dwg);
        formats.Add(ZenviNor.FileFormat.CF2, DocumentExtension.Cf2);
        formats.Add(ZenviNor.FileFormat.DXFCadR010, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR012, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR014, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR015, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR021, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR0221, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR0222, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR025, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR026, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR9, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR10, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR11, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR13, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR14, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR2000, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR2004, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR2007, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR2010, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.DXFCadR2013, DocumentExtension.Dxf);
        formats.Add(ZenviNor.FileFormat.FBX, DocumentExtension.Fbx);
        // This call has no try/catch, so an exception from it propagates out of
        // DetectFormatWithPassword to the caller.
        ZenviNor.FileFormat detected = ZenviNor.Image.GetFileFormat(stream);
        if (formats.ContainsKey(detected)) {
            format = formats[detected];
        }
        return format;
    }
    /// <summary>
    /// Uses the non-throwing ReadHeader. A stream shorter than the signature returns fewer bytes,
    /// whose hex string can never equal the key.
    /// </summary>
    private DocumentExtension DetectOneNoteFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        Dictionary<string, DocumentExtension> signatures = new Dictionary<string, DocumentExtension>();
        signatures.Add(ResourceStrings.dgc(1061107165), DocumentExtension.One);
        foreach (string signature in signatures.Keys) {
            int length = signature.Split(new char[] { '-' }).Length;
            if (BitConverter.ToString(ReadHeader(stream, length, false)) == signature) {
                return signatures[signature];
            }
        }
        return DocumentExtension.Undefined;
    }
    /// <summary>
    /// A successful load with CGM options is the proof. Any exception gives Undefined.
    /// </summary>
    private DocumentExtension DetectCgmFormat(ReadOnlyStreamWrapper stream) {
        try {
            stream.Position = 0L;
            new DraneZo.Document(stream, new DraneZo.CgmLoadOptions());
            return DocumentExtension.Cgm;
        } catch {
            return DocumentExtension.Undefined;
        }
    }
    /// <summary>
    /// Tries the archive signature table first, including ISO. Only if that fails does it copy the
    /// stream into memory and try the tar and lzma parsers in that order, taking the first defined
    /// result.
    /// </summary>
    private DocumentExtension DetectArchiveFormat(ReadOnlyStreamWrapper stream) {
        DocumentExtension format = DetectArchiveSignature(stream);
        if (format != DocumentExtension.Undefined) {
            return format;
        }
        stream.Seek(0L, SeekOrigin.Begin);
        IList<Func<MemoryStream, DocumentExtension>> detectors = new List<Func<MemoryStream, DocumentExtension>>();
        detectors.Add(new Func<MemoryStream, DocumentExtension>(DetectTarFormat));
        detectors.Add(new Func<MemoryStream, DocumentExtension>(DetectLzmaFormat));
        using (MemoryStream copy = new MemoryStream()) {
            // The detectors take a MemoryStream, so the wrapper's contents are copied once and
            // shared by both. CopyStreamRewind leaves the copy positioned at zero.
            CopyStreamRewind(stream, copy);
            foreach (Func<MemoryStream, DocumentExtension> detector in detectors) {
                DocumentExtension detected = detector(copy);
                if (detected != DocumentExtension.Undefined) {
                    return detected;
                }
            }
        }
        // Only reached when no signature or parser matched, so this returns Undefined.
        return format;
    }
    /// <summary>
    /// Compares a table of archive signatures at offset zero, where two different keys both map to
    /// Z. When none match, it falls back to the ISO check at a fixed offset.
    /// </summary>
    private DocumentExtension DetectArchiveSignature(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        Dictionary<string, DocumentExtension> signatures = new Dictionary<string, DocumentExtension>();
        signatures.Add(ResourceStrings.dgc(1061107179), DocumentExtension.Zip);
        signatures.Add(ResourceStrings.dgc(1061107077), DocumentExtension.Bz2);
        signatures.Add(ResourceStrings.dgc(1061107082), DocumentExtension.Gzip);
        signatures.Add(ResourceStrings.dgc(1061107131), DocumentExtension.Rar);
        signatures.Add(ResourceStrings.dgc(1061145171), DocumentExtension.SevenZ);
        signatures.Add(ResourceStrings.dgc(1061145163), DocumentExtension.Lz);
        signatures.Add(ResourceStrings.dgc(1061145189), DocumentExtension.Cpio);
        signatures.Add(ResourceStrings.dgc(1061145117), DocumentExtension.Xz);
        signatures.Add(ResourceStrings.dgc(1061145141), DocumentExtension.Cab);
        signatures.Add(ResourceStrings.dgc(1061145127), DocumentExtension.Z);
        signatures.Add(ResourceStrings.dgc(1061145131), DocumentExtension.Z);
        signatures.Add(ResourceStrings.dgc(1061145311), DocumentExtension.Zst);
        DocumentExtension format = MatchSignature(stream, signatures);
        if (format == DocumentExtension.Undefined) {
            format = DetectIsoFormat(stream);
        }
        return format;
    }
    /// <summary>
    /// Asks SelneNo for the format and accepts only Cdr, Tga and Svg. The call is not wrapped, so
    /// its exceptions propagate.
    /// </summary>
    private DocumentExtension DetectVectorImageFormat(ReadOnlyStreamWrapper stream) {
        DocumentExtension format = DocumentExtension.Undefined;
        stream.Position = 0L;
        Dictionary<SelneNo.FileFormat, DocumentExtension> formats = new Dictionary<SelneNo.FileFormat, DocumentExtension>();
        formats.Add(SelneNo.FileFormat.Cdr, DocumentExtension.Cdr);
        formats.Add(SelneNo.FileFormat.Tga, DocumentExtension.Tga);
        formats.Add(SelneNo.FileFormat.Svg, DocumentExtension.Svg);
        SelneNo.FileFormat detected = SelneNo.Image.GetFileFormat(stream);
        if (formats.ContainsKey(detected)) {
            format = formats[detected];
        }
        return format;
    }
    /// <summary>
    /// Only construction is tested. If the tar archive opens without throwing, the stream is
    /// reported as Tar.
    /// </summary>
    private DocumentExtension DetectTarFormat(Stream stream) {
        try {
            stream.Position = 0L;
            using (Aspose.Zip.Tar.TarArchive archive = new Aspose.Zip.Tar.TarArchive(stream)) {
                return DocumentExtension.Tar;
            }
        } catch {
            return DocumentExtension.Undefined;
        }
    }
    /// <summary>
    /// Requires full extraction into a scratch MemoryStream, so data whose header parses but does
    /// not decompress still counts as Undefined.
    /// </summary>
    private DocumentExtension DetectLzmaFormat(Stream stream) {
        try {
            stream.Position = 0L;
            using (Aspose.Zip.LZMA.LzmaArchive archive = new Aspose.Zip.LZMA.LzmaArchive(stream)) {
                archive.Extract(new MemoryStream());
                return DocumentExtension.Lzma;
            }
        } catch {
            return DocumentExtension.Undefined;
        }
    }
    private DocumentExtension DetectIsoFormat(ReadOnlyStreamWrapper stream) {
        DocumentExtension format = DocumentExtension.Undefined;
        string signature = ResourceStrings.dgc(1061145292);
        // The signature is read at byte offset 32769. A stream of 32769 bytes or fewer makes
        // ReadHexAt return an empty string, so it never matches.
        if (ReadHexAt(stream, signature, 32769) == signature) {
            format = DocumentExtension.Iso;
        }
        return format;
    }
    private DocumentExtension DetectHeicFormat(ReadOnlyStreamWrapper stream) {
        DocumentExtension format = DocumentExtension.Undefined;
        string signature = ResourceStrings.dgc(1061145339);
        // The signature is compared at byte offset 4.
        if (ReadHexAt(stream, signature, 4) == signature) {
            format = DocumentExtension.Heic;
        }
        return format;
    }
    private DocumentExtension DetectAvifFormat(ReadOnlyStreamWrapper stream) {
        DocumentExtension format = DocumentExtension.Undefined;
        string signature = ResourceStrings.dgc(1061145241);
        if (ReadHexAt(stream, signature, 4) == signature) {
            format = DocumentExtension.Avif;
        }
        return format;
    }
    /// <summary>
    /// Seeks to offset and reads as many bytes as the signature has hyphen-separated parts. It uses
    /// one Read call into a zero-filled buffer, so a short read leaves trailing 00 bytes in the hex
    /// result. At or past the end it returns an empty string.
    /// </summary>
    private string ReadHexAt(ReadOnlyStreamWrapper stream, string signature, int offset) {
        int length = signature.Split(new char[] { '-' }).Length;
        byte[] buffer = new byte[length];
        stream.Seek(offset, SeekOrigin.Begin);
        if (stream.Length <= offset) {
            return string.Empty;
        }
        stream.Read(buffer, 0, length);
        return BitConverter.ToString(buffer);
    }
    /// <summary>
    /// Rewinds both streams before and after copying in 81920-byte blocks, so the destination is
    /// ready to read from its start when the method returns.
    /// </summary>
    public static void CopyStreamRewind(Stream source, Stream destination) {
        source.Position = 0L;
        destination.Position = 0L;
        byte[] buffer = new byte[81920];
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) != 0) {
            destination.Write(buffer, 0, read);
        }
        source.Position = 0L;
        destination.Position = 0L;
    }
    /// <summary>
    /// Reads from offset zero and throws EndOfStreamException when fewer than count bytes exist.
    /// </summary>
    private byte[] ReadBytes(ReadOnlyStreamWrapper stream, int count) {
        return ReadHeader(stream, count, true);
    }
    /// <summary>
    /// Reads from offset zero and decodes as ASCII. With throwOnEnd false, a short stream just
    /// yields a shorter string.
    /// </summary>
    private string ReadAscii(ReadOnlyStreamWrapper stream, int count, bool throwOnEnd) {
        return Encoding.ASCII.GetString(ReadHeader(stream, count, throwOnEnd));
    }
    /// <summary>
    /// Always rewinds to zero first, so every caller reads the file header whatever the current
    /// position is. Read is looped because a single call may return fewer bytes than asked.
    /// </summary>
    private byte[] ReadHeader(ReadOnlyStreamWrapper stream, int count, bool throwOnEnd) {
        stream.Position = 0L;
        byte[] buffer = new byte[count];
        int total = 0;
        while (total < count) {
            int read = stream.Read(buffer, total, count - total);
            // The non-short-circuit & evaluates both sides. The result is true only when the
            // stream ended early and throwing was requested.
            if (read == 0 & throwOnEnd) {
                throw new EndOfStreamException();
            }
            if (read == 0) {
                break;
            }
            total += read;
        }
        // A short result is copied into an exact-size array. For example, asking for 24 bytes from
        // a 10-byte stream with throwOnEnd false returns 10 bytes.
        if (total == count) {
            return buffer;
        }
        byte[] result = new byte[total];
        Buffer.BlockCopy(buffer, 0, result, 0, total);
        return result;
    }
    /// <summary>
    /// Decodes with Encoding.Default and matches one regex. Singleline lets '.' match newlines, and
    /// IgnorePatternWhitespace ignores unescaped whitespace inside the pattern.
    /// </summary>
    private DocumentExtension DetectSvgFormat(byte[] content) {
        if (Regex.IsMatch(Encoding.Default.GetString(content), ResourceStrings.dgc(1061145279), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace)) {
            return DocumentExtension.Svg;
        }
        return DocumentExtension.Undefined;
    }
    /// <summary>
    /// Runs an ordered list of text heuristics over the whole content, and the first hit decides.
    /// Some patterns return Undefined on purpose, which the Txt path in DetectWordsFormat turns
    /// back into Txt.
    /// </summary>
    private DocumentExtension DetectTextFormat(ReadOnlyStreamWrapper stream) {
        stream.Position = 0L;
        StringComparison comparison = StringComparison.InvariantCultureIgnoreCase;
        // The whole stream is decoded once with Encoding.Default for the regex and substring
        // tests. GetBytes is called again for the SVG check.
        string text = Encoding.Default.GetString(stream.GetBytes());
        if (DetectSvgFormat(stream.GetBytes()) != DocumentExtension.Undefined) {
            return DocumentExtension.Svg;
        }
        if (Regex.IsMatch(text, ResourceStrings.dgc(1061145422), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace)) {
            return DocumentExtension.Xml;
        }
        if (Regex.IsMatch(text, ResourceStrings.dgc(1061145447), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace)) {
            return DocumentExtension.Tex;
        }
        if (Regex.IsMatch(text, ResourceStrings.dgc(1061145346), RegexOptions.IgnorePatternWhitespace)) {
            return DocumentExtension.Ifc;
        }
        // These two matches, like the ones further down that return Undefined, stop later tests
        // from classifying the text. Called via DetectWordsFormat, the file ends up as Txt.
        if (Regex.IsMatch(text, ResourceStrings.dgc(1061145406), RegexOptions.IgnorePatternWhitespace)) {
            return DocumentExtension.Undefined;
        }
        if (Regex.IsMatch(text, ResourceStrings.dgc(1061145388), RegexOptions.IgnorePatternWhitespace)) {
            return DocumentExtension.Undefined;
        }
        // This is the same resource string DetectProjectFormat compares at offset zero. Here it
        // may appear anywhere, in any case.
        if (text.IndexOf(ResourceStrings.dgc(1061107049), comparison) != -1) {
            return DocumentExtension.Mpx;
        }
        // All four markers must be present, in any order and any case, for the text to count as
        // Eml.
        if (text.IndexOf(ResourceStrings.dgc(1061145560), comparison) != -1 && text.IndexOf(ResourceStrings.dgc(1061145551), comparison) != -1 && text.IndexOf(ResourceStrings.dgc(1061145586), comparison) != -1 && text.IndexOf(ResourceStrings.dgc(1061145575), comparison) != -1) {
            return DocumentExtension.Eml;
        }
        // Checks that separators are evenly spread over rows. For example, if the separator
        // pattern matches 6 times, the first row holds 2 separators, and the row pattern matches 3
        // times, then 6 equals 3 times 2 and Tsv is returned. Zero separators skips the test.
        int separatorCount = Regex.Matches(text, ResourceStrings.dgc(1061145495)).Count;
        if (separatorCount > 0) {
            string firstRow = Regex.Match(text, ResourceStrings.dgc(1061145473), RegexOptions.Multiline).Value;
            int separatorsPerRow = Regex.Matches(firstRow, ResourceStrings.dgc(1061145495)).Count;
            if (separatorCount == Regex.Matches(text, ResourceStrings.dgc(1061145502)).Count * separatorsPerRow) {
                return DocumentExtension.Tsv;
            }
        }
        // Splitting into at most two parts isolates the first non-empty line cheaply. Trimming
        // removes a trailing carriage return and surrounding spaces before the code-language
        // patterns are applied.
        string[] lines = text.Split(new char[] { '\n' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string firstLine = lines.Length > 0 ? lines[0].Trim() : string.Empty;
        string csharpPattern = ResourceStrings.dgc(1061145524);
        string vbPattern = ResourceStrings.dgc(1061145512);
        string vbAltPattern = ResourceStrings.dgc(1061144642);
        // Two patterns each lead to Cs and two lead to Vb. They are tested on the first line only,
        // C# before VB.
        if (Regex.IsMatch(firstLine, ResourceStrings.dgc(1061144678))) {
            return DocumentExtension.Cs;
        }
        if (Regex.IsMatch(firstLine, csharpPattern)) {
            return DocumentExtension.Cs;
        }
        if (Regex.IsMatch(firstLine, vbPattern)) {
            return DocumentExtension.Vb;
        }
        if (Regex.IsMatch(firstLine, vbAltPattern)) {
            return DocumentExtension.Vb;
        }
        if (Regex.IsMatch(text, ResourceStrings.dgc(1061144604), RegexOptions.Singleline)) {
            return DocumentExtension.Undefined;
        }
        if (Regex.IsMatch(text, ResourceStrings.dgc(1061144628), RegexOptions.Singleline)) {
            return DocumentExtension.Undefined;
        }
        // The same resource string that gates the first line in DetectAiFormat is used here as a
        // regex over the whole text and yields Ps.
        if (Regex.IsMatch(text, ResourceStrings.dgc(1061107378), RegexOptions.Singleline)) {
            return DocumentExtension.Ps;
        }
        if (Regex.IsMatch(text, ResourceStrings.dgc(1061144799), RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace)) {
            return DocumentExtension.Undefined;
        }
        // These prefix tests apply only to the very start of the decoded text.
        if (text.StartsWith(ResourceStrings.dgc(1061144817))) {
            return DocumentExtension.Xer;
        }
        if (text.StartsWith(ResourceStrings.dgc(1061144804))) {
            return DocumentExtension.Fbx;
        }
        if (Regex.IsMatch(text, ResourceStrings.dgc(1061144808), RegexOptions.Singleline)) {
            return DocumentExtension.Lha;
        }
        // Any text that passes no other test is treated as plain text.
        return DocumentExtension.Txt;
    }
    /// <summary>
    /// Tests every signature with no early exit. When more than one key matches, the one enumerated
    /// later overwrites the earlier result.
    /// </summary>
    private DocumentExtension MatchSignature(ReadOnlyStreamWrapper stream, Dictionary<string, DocumentExtension> signatures) {
        DocumentExtension format = DocumentExtension.Undefined;
        foreach (string signature in signatures.Keys) {
            int length = signature.Split(new char[] { '-' }).Length;
            // The remaining-length guard skips keys longer than the data left to read, so
            // ReadBytes is not asked for more bytes than exist and does not throw.
            if (stream.Length - stream.Position >= length && BitConverter.ToString(ReadBytes(stream, length)) == signature) {
                format = signatures[signature];
            }
        }
        return format;
    }
    /// <summary>
    /// Runs one regex, with Multiline and Singleline set, over the whole stream decoded with
    /// Encoding.Default. A match means Uue.
    /// </summary>
    private DocumentExtension DetectUueFormat(ReadOnlyStreamWrapper stream) {
        if (!Regex.IsMatch(Encoding.Default.GetString(stream.GetBytes()), ResourceStrings.dgc(1061144728), RegexOptions.Multiline | RegexOptions.Singleline)) {
            return DocumentExtension.Undefined;
        }
        return DocumentExtension.Uue;
    }
}
