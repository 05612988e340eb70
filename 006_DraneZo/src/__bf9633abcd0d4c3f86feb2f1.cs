/*
 * Requantizes image pixels in place where they stand out from their neighbours, serializes an
 * annotation entry, looks up A4 page sizes, writes and optionally signs a document, tokenizes
 * quoted format patterns and describes a configuration node. The document writer holds the most
 * state: its constructor writes a header, and each BeginPage/EndPage pair writes one page. The
 * first page also sets up security and the signature field. Finish then writes the remaining
 * parts, the cross-reference table and the trailer before signing. The image filter's passes share
 * a three-row buffer that keeps each row's pre-pass values while pixels are rewritten.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

/// <summary>
/// Reduces channel precision of pixels that differ from at least one of their four neighbours, over
/// several passes whose strength falls from pass to pass.
/// </summary>
internal static class ImageFilter3
{
    /// <summary>
    /// Returns true on every path; pixels is changed in place.
    /// </summary>
    public static bool ProcessImage(int width, int height, int quality, IIndexedValues pixels)
    {
        // Three row-sized slots used as a ring buffer by ProcessPass, so neighbour checks read a
        // row's values from before this pass changed it.
        int[] lines = new int[3 * width];
        int passes = GetPassCount(quality);
        // Images under 64 pixels in both dimensions are left untouched; one that is small in only
        // one dimension is still processed.
        if (width < 64)
        {
            if (height < 64)
            {
                return true;
            }
        }
        // Passes run with shift from passes down to 1, so quality 50 gives shifts 3, 2, 1 and
        // thresholds 8, 4, 2, while quality 100 gives no pass and no change.
        for (int pass = passes; pass != 0; pass--)
        {
            ProcessPass(pass, lines, width, height, pixels);
        }

        return true;
    }


    private static void ProcessPass(int shift, int[] lines, int width, int height, IIndexedValues pixels)
    {
        int x, current, next, y, previous, rowStart;
        int threshold = 1 << shift;
        previous = 0;
        current = width;
        next = current + width;
        // Rows 0 and 1 prime the previous and current slots; the first and last rows and columns
        // are read but never rewritten.
        LargeArray.CopyTo(pixels, 0, lines, 0, width * 2);
        for (y = 1; y < height - 1; y++)
        {
            rowStart = y * width;
            int nextRowStart = rowStart + width;
            // Row y+1 overwrites the slot that held row y-2, which is no longer needed.
            LargeArray.CopyTo(pixels, nextRowStart, lines, next, width);
            for (x = 1; x < width - 1; x++)
            {
                // The check uses the buffered copies, so pixels already requantized on the row
                // above in this pass do not affect the decision.
                if (!IsFlatNeighborhood(lines, previous, current, next, x, threshold))
                {
                    pixels[rowStart + x] = QuantizePixel(lines[current + x], shift);
                }
            }
            // Rotating the three offsets instead of copying rows makes current the row just loaded
            // and frees the oldest slot for the next row.
            int swap = previous;
            previous = current;
            current = next;
            next = swap;
        }
    }
    /// <summary>
    /// Each of the four 8-bit channels, alpha included, is requantized independently and repacked
    /// at its original position.
    /// </summary>
    private static int QuantizePixel(int argb, int shift)
    {
        int alpha = QuantizeChannel(argb >> 24 & 255, shift) << 24;
        return alpha | QuantizeChannel(argb >> 16 & 255, shift) << 16 | QuantizeChannel(argb >> 8 & 255, shift) << 8 | QuantizeChannel(argb & 255, shift);
    }
    private static int QuantizeChannel(int value, int shift)
    {
        int offset, error;
        // Tries the value one step down, unchanged and one step up, where a step is 1 << shift,
        // and keeps the lowest error. Example with value 200 and shift 3: offset 0 gives 206 with
        // error 12, offset -1 gives 198 with error 4 + 1 = 5, and offset +1 gives 214 with error
        // 29, so 198 wins.
        int best = value;
        int bestError = 256;
        for (offset = -1; offset <= 1; offset++)
        {
            int candidate = 0;
            error = 0;
            int shifted = MathHelpers.ClampToByte(value + offset * (1 << shift));
            ComputeCandidate(value, shifted, shift, ref candidate, ref error);
            // ComputeCandidate always returns an even error, so this one-point penalty only breaks
            // ties, and ties go to the unmoved value.
            if (offset != 0) error++;
            if (error < bestError)
            {
                bestError = error;
                best = candidate;
            }
        }

        return best;
    }

   /// <summary>
   /// Clears the low shift bits of shifted and fills them with its top shift bits, so 192 with
   /// shift 3 becomes 192 | 6 = 198.
   /// </summary>
   private static void ComputeCandidate(int value, int shifted, int shift, ref int candidate, ref int error) {
      int mask = ~((1 << shift) - 1);
      candidate = (shifted & mask) | (shifted >> (8 - shift));
      error = 2 * System.Math.Abs(value - candidate);
     }
    /// <summary>
    /// True when every channel difference lies strictly between -threshold and threshold. Masking
    /// with 255 after the shift extracts alpha correctly even when the packed int is negative.
    /// </summary>
    private static bool IsSimilar(int first, int second, int threshold)
    {
        for (int channel = 0; channel < 4; channel++)
        {
            int difference = (first >> (channel * 8) & 255) - (second >> (channel * 8) & 255);
            if (difference >= threshold || difference <= -threshold) return false; 
        }

        return true;
    }
    /// <summary>
    /// Compares the centre only with its left, right, upper and lower neighbours, ignoring
    /// diagonals; the first mismatch ends the check.
    /// </summary>
    private static bool IsFlatNeighborhood(int[] lines, int previous, int current, int next, int x, int threshold)
    {
        if (IsSimilar(lines[current + x], lines[current + x - 1], threshold) && IsSimilar(lines[current + x], lines[current + x + 1], threshold) && IsSimilar(lines[current + x], lines[previous + x], threshold))
        {
            return IsSimilar(lines[current + x], lines[next + x], threshold);
        }

        return false;
    }
    /// <summary>
    /// Quality 0 through 19 gives 5 passes, 20 through 39 gives 4, and so on down to 100, which
    /// gives 0.
    /// </summary>
    private static int GetPassCount(int quality)
    {
        int passes = 5 - quality / 20;
        return passes;
    }
}
/// <summary>
/// Serializes an annotation entry with fixed name/value pairs, its bounds, an optional rotation and
/// signer name, and the attached content object.
/// </summary>
internal sealed class SignatureAnnotation : ItemBase, ISerializer
{
    /// <summary>
    /// Formatted inside the entry by Render; when null, nothing is written for it.
    /// </summary>
    private IFormatter3 contentObject;
    /// <summary>
    /// -1 means unset; Render writes a rotation entry only for values of 0 or more.
    /// </summary>
    private int rotation = -1;
    private string signerName;
    private readonly System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;

    internal SignatureAnnotation(RenderContext4 context, System.Drawing.RectangleF rectangle, IFormatter3 content) : base(context)
    {
        bounds = rectangle;
        contentObject = content;
    }

    public override void Render(StreamTableWriter writer)
    {
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580292473));
        writer.WriteNameValue(StringDecoder2.GetString(1580293431), StringDecoder2.GetString(1580245207));
        // This integer entry depends on the inherited layoutHost being enabled.
        if (layoutHost.IsEnabled())
        {
            writer.WriteNameInteger(StringDecoder2.GetString(1580292372), 28);
        }

        writer.WriteNameRectangle(StringDecoder2.GetString(1580292399), bounds);
        if (rotation >= 0)
        {
            writer.WriteNameInteger(StringDecoder2.GetString(1580292387), rotation);
        }

        // The name is escaped and placed between two fixed raw fragments rather than written as a
        // name/value pair; a null or empty name writes none of the three.
        if (!string.IsNullOrEmpty(signerName))
        {
            writer.WriteRaw(StringDecoder2.GetString(1580245227));
            writer.WriteRaw(StringDecoder2.GetString(1580704169));
            writer.WriteEscapedString(signerName);
            writer.WriteRaw(StringDecoder2.GetString(1580704161));
        }

        if (!layoutHost.GetHost().ejcx())
        {
            writer.WriteNameValue(StringDecoder2.GetString(1580245242), StringDecoder2.GetString(1580245132));
        }

        contentObject?.Format(writer);
        writer.WriteEndArray();
        writer.WriteEnd();
    }
    /// <summary>
    /// Pushes the keyed state into content that is a SettingKeyed and the loader state into content
    /// that is a DictionaryStateLoader, then renders. The state must come first because Render
    /// formats the content object.
    /// </summary>
    void ISerializer.__nfd300e4e105ae789445464bf(StreamTableWriter writer, System.Collections.IDictionary loaderState, System.Collections.IDictionary keyedState)
    {
        if (contentObject != null)
        {
            ForwardingWriter2 target = contentObject as SettingKeyed;
            if (target != null)
            {
                target.ApplyState(keyedState);
            }

            target = contentObject as DictionaryStateLoader;
            if (target != null)
            {
                target.ApplyState(loaderState);
            }
        }

        Render(writer);
    }

    internal IFormatter3 GetContentObject()
    {
        return contentObject;
    }

    internal void SetContentObject(IFormatter3 value)
    {
        contentObject = value;
    }
    internal int GetRotation()
    {
        return rotation;
    }

    internal void SetRotation(int value)
    {
        rotation = value;
    }

    internal string GetSignerName()
    {
        return signerName;
    }

    internal void SetSignerName(string value)
    {
        signerName = value;
    }
}
/// <summary>
/// Maps a paper format and resolution to pixel dimensions; only A4 at 72, 300 or 600 dpi is
/// supported, and any other combination throws NotSupportedException.
/// </summary>
internal sealed class PaperSizeResolver
{
    private readonly grh resolution;
    private readonly qdv paperFormat;

    public PaperSizeResolver(qdv format, grh dpi)
    {
        paperFormat = format;
        resolution = dpi;
    }
    public System.Drawing.SizeF GetPaperSize()
    {
        if (paperFormat == qdv.A4)
        {
            switch (resolution)
            {
                case grh.Dpi72:
                    return new System.Drawing.SizeF(595, 842);

                // A4 is about 8.27 by 11.69 inches, so 300 dpi gives 2480 by 3508; the 600 dpi
                // size is exactly double.
                case grh.Dpi300:
                    return new System.Drawing.SizeF(2480, 3508);

                case grh.Dpi600:
                    return new System.Drawing.SizeF(4960, 7016);
            }

            throw new System.NotSupportedException();
        }

        throw new System.NotSupportedException();
    }
}
internal sealed class PdfSigner
{
    /// <summary>
    /// Makes Finish run once, and it is set only after every step has succeeded.
    /// </summary>
    private bool finished;
    private ContentWriter3 writer;
    private SummaryWriter summaryWriter;
    private ReportPart reportPart;
    private CanvasElement currentPage;
    private GenerationContext context;
    private ChannelRegistry channels;
    private PdfStandardSecurity security;
    private BoxElement signatureBox;
    private RecordMetadata documentInfo = new RecordMetadata();
    /// <summary>
    /// True only for the path constructor, which created the file and so closes it in Finish.
    /// </summary>
    private bool ownsStream;
    /// <summary>
    /// Cached so that security setup and the trailer carry the same identifier.
    /// </summary>
    private byte[] documentId;

    public PdfSigner(string path, TiffEncoderOptions options)
    {
        UtilityHelpers.RequireNonEmpty(path, StringDecoder2.GetString(1580697451));
        // File.Create truncates an existing file; if Initialize throws, the new stream is disposed
        // before the exception propagates.
        System.IO.Stream stream = System.IO.File.Create(path);
        try
        {
            Initialize(stream, options, true, 0);
        }
        catch
        {
            stream.Dispose();
            throw;
        }
    }
    /// <summary>
    /// The caller keeps ownership of stream, and Finish leaves it open.
    /// </summary>
    public PdfSigner(System.IO.Stream stream, TiffEncoderOptions options, int startPage = 0)
    {
        Initialize(stream, options, false, startPage);
    }
    public void Finish()
    {
        if (finished)
        {
            return;
        }

        // Order matters: the parts are written before WriteXref, whose returned offset the trailer
        // records, and signing reads the finished output before an owned stream is closed.
        channels.Dispatch(writer);
        summaryWriter.Write(writer);
        reportPart.Write(writer);
        int xrefOffset = writer.WriteXref();
        WriteTrailer(xrefOffset);
        writer.WriteWithEndToken(StringDecoder2.GetString(1580248340));
        if (signatureBox != null)
        {
            bqy.Sign(GetOutputStream(), signatureBox.GetPainter().GetIndex(), context.GetSettings().Writer().GetCertificate(), context.GetSettings().Writer().GetProfile());
        }

        if (ownsStream)
        {
            writer.Close();
        }

        finished = true;
    }
    /// <summary>
    /// Only one page can be open. Its id comes from the context's id map under pageNumber - 1, so
    /// page 1 looks up key 0, and is 0 when absent. WriteSecurity and AddSignatureField act only
    /// when the metadata part holds exactly one name.
    /// </summary>
    public void BeginPage(float width, float height, int pageNumber)
    {
        if (currentPage != null)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580248360));
        }

        currentPage = new CanvasElement(context, width, height, context.GetIdMap().ContainsKey(pageNumber - 1) ? context.GetIdMap()[pageNumber - 1] : 0);
        reportPart.GetMetadataPart().AddName(currentPage.FormatIndex());
        WriteSecurity();
        AddSignatureField();
    }
    public void BeginPage(System.Drawing.SizeF size, int pageNumber)
    {
        BeginPage(size.Width, size.Height, pageNumber);
    }
    /// <summary>
    /// Calling this with no open page throws; clearing currentPage lets the next BeginPage proceed.
    /// </summary>
    public void EndPage()
    {
        if (currentPage == null)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580248554));
        }

        currentPage.Refresh();
        currentPage.Write(writer);
        currentPage = null;
    }

    private void WriteSecurity()
    {
        if (!context.GetSettings().HasGeometry())
        {
            return;
        }

        if (reportPart.GetMetadataPart().GetNameCount() != 1)
        {
            return;
        }

        // Calling ComputeDocumentId here fixes the document id, so document info set later does
        // not change it.
        security = new PdfStandardSecurity(context, ComputeDocumentId());
        security.Write(writer);
    }
    private void AddSignatureField()
    {
        SignatureSettings signature = context.GetSettings().Writer();
        // Without signature settings or a certificate, no field is created, signatureBox stays
        // null and Finish skips signing.
        if (signature == null || signature.GetCertificate() == null)
        {
            return;
        }

        if (reportPart.GetMetadataPart().GetNameCount() != 1)
        {
            return;
        }

        // The field has an empty rectangle, is registered on the current page, and is then added
        // to the catalog channels and set as the appearance label.
        signatureBox = new BoxElement(GetContext(), System.Drawing.RectangleF.Empty, currentPage);
        currentPage.RegisterNode(signatureBox);
        signatureBox.GetPainter().cghp(new string('0', 32000));
        signatureBox.GetPainter().cggz(StringDecoder2.GetString(1580248560));
        signatureBox.GetPainter().cghb(StringDecoder2.GetString(1580248450));
        signatureBox.GetPainter().cghd(StringDecoder2.GetString(1580248488));
        signatureBox.GetPainter().cghl(signature.GetCertificate().GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false));
        signatureBox.GetPainter().cghf(signature.GetCertificate().GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.EmailName, false));
        signatureBox.GetPainter().cghj(signature.GetName());
        signatureBox.GetPainter().cghh(signature.GetReason());
        signatureBox.GetPainter().cghn(signature.GetSigningTime());
        GetCatalog().Add(signatureBox);
        GetAppearance().SetLabel(signatureBox);
    }
    private void Initialize(System.IO.Stream stream, TiffEncoderOptions options, bool ownsOutput, int startPage)
    {
        if (stream == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580866164));
        }

        if (options == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580866057));
        }

        // Arguments and options are checked before any writer exists, so a failure here leaves the
        // stream without output from this class.
        options.Validate();
        ownsStream = ownsOutput;
        context = new GenerationContext(this, options, startPage);
        writer = new ContentWriter3(stream);
        channels = new ChannelRegistry();
        summaryWriter = new SummaryWriter(context);
        reportPart = new ReportPart(context);
        // The header depends on context.IsEnabled(): the enabled form follows its header line with
        // a line of five raw bytes.
        if (context.IsEnabled())
        {
            writer.WriteWithEndToken(StringDecoder2.GetString(1580248134));
            writer.WriteRawByte(37);
            writer.WriteRawByte(200);
            writer.WriteRawByte(201);
            writer.WriteRawByte(202);
            writer.WriteRawByte(203);
            writer.WriteWithEndToken(string.Empty);
        }
        else
        {
            writer.WriteWithEndToken(StringDecoder2.GetString(1580248151));
        }
    }
    /// <summary>
    /// Writes the trailer dictionary with the entry count, the summary and report part references,
    /// and a security reference when one exists, followed by the xref offset.
    /// </summary>
    private void WriteTrailer(int xrefOffset)
    {
        writer.WriteWithEndToken(StringDecoder2.GetString(1580248164));
        writer.WriteDictionaryStart();
        writer.WriteNamedInt(StringDecoder2.GetString(1580246814), writer.GetEntryCount());
        writer.WriteNamedString(StringDecoder2.GetString(1580245921), summaryWriter.FormatIndex());
        writer.WriteNamedString(StringDecoder2.GetString(1580248186), reportPart.FormatIndex());
        if (context.GetSettings().HasGeometry() && security != null)
        {
            // WriteSecurity creates security on the first page; with no page, the entry is
            // skipped.
            writer.WriteNamedString(StringDecoder2.GetString(1580248078), security.FormatIndex());
        }

        // The ID entry holds the hex form of the document id and is written when the context is
        // enabled or geometry is set.
        if (context.IsEnabled() || context.GetSettings().HasGeometry())
        {
            writer.WriteNamedString(StringDecoder2.GetString(1580248095), string.Format(StringDecoder2.GetString(1580248081), UtilityHelpers.BytesToHex(ComputeDocumentId())));
        }

        writer.WriteDictionaryEnd();
        writer.WriteEndToken();
        writer.WriteWithEndToken(StringDecoder2.GetString(1580248098));
        writer.WriteWithEndToken(ValueConverter5.FormatInteger(xrefOffset));
    }

    /// <summary>
    /// Hashes a formatted string of the document info fields, including the modified and accessed
    /// dates, with MD5 over UTF-8 bytes. After the first call the cached bytes are returned even if
    /// SetDocumentInfo replaces the info.
    /// </summary>
    private byte[] ComputeDocumentId()
    {
        if (documentId != null)
        {
            return documentId;
        }

        string text = string.Format(StringDecoder2.GetString(1580248114), new object[] { documentInfo.GetVersion(), documentInfo.GetCopyright(), documentInfo.GetLicense(), documentInfo.GetName(), documentInfo.GetDescription(), documentInfo.GetAuthor(), ValueConverter5.FormatLongDate(documentInfo.GetModified()), ValueConverter5.FormatLongDate(documentInfo.GetAccessed()) });
        using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            documentId = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text));
        return documentId;
    }
    public System.IO.Stream GetOutputStream()
    {
        return writer.GetStream();
    }

    public RecordMetadata GetDocumentInfo()
    {
        return documentInfo;
    }

    public void SetDocumentInfo(RecordMetadata value)
    {
        documentInfo = value;
    }

    /// <summary>
    /// Returns the object created by WriteSecurity, which stays null until a first page is begun
    /// with geometry set.
    /// </summary>
    public PdfStandardSecurity GetSignatureField()
    {
        return security;
    }

    internal GenerationContext GetContext()
    {
        return context;
    }

    public ThirdKind GetPageSettings()
    {
        return reportPart.GetPageSetup();
    }

    public void SetPageSettings(ThirdKind value)
    {
        reportPart.SetPageSetup(value);
    }

    public RotationMode GetEncryption()
    {
        return reportPart.GetLayoutMode();
    }

    public void SetEncryption(RotationMode value)
    {
        reportPart.SetLayoutMode(value);
    }
    internal ItemCollection9 GetAppearance()
    {
        return reportPart.GetFooterPart();
    }

    public CanvasElement GetCurrentPage()
    {
        return currentPage;
    }

    internal FontCache7 GetSignatureHash()
    {
        return GetDocumentSettings().GetGenerator();
    }
    internal ChannelRegistry GetCatalog()
    {
        return channels;
    }

    internal NodeTree3 GetResources()
    {
        return reportPart.GetSettingsPart();
    }

    internal NameTable6 GetDocumentSettings()
    {
        return reportPart.GetMetadataPart();
    }

    public FormattingState GetMetadata()
    {
        return reportPart.GetHeaderSection();
    }
}
/// <summary>
/// Holds a keyed, labelled format pattern and splits the pattern into single-character symbols and
/// quoted literal runs.
/// </summary>
internal sealed class PatternTemplate
{
    private readonly string key;
    private string label;
    private string pattern;
    internal PatternTemplate(string keyText, string labelText, string patternText)
    {
        // Null arguments become empty strings, so HasKey and the getters never see null.
        key = keyText ?? string.Empty;
        SetLabel(labelText ?? string.Empty);
        SetPattern(patternText ?? string.Empty);
    }
    internal string GetLabel()
    {
        return label;
    }

    private void SetLabel(string value)
    {
        label = value;
    }

    internal string GetPattern()
    {
        return pattern;
    }

    private void SetPattern(string value)
    {
        pattern = value;
    }

    internal bool HasKey()
    {
        return key.Length > 0;
    }

    /// <summary>
    /// Uses ordinal case-insensitive comparison; a null value matches nothing because key is never
    /// null.
    /// </summary>
    internal bool MatchesKey(string value)
    {
        return string.Equals(key, value, System.StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>
    /// Every character outside quotes becomes a symbol token, and a quote opens a literal read by
    /// ReadLiteral. For d'o''clock'h the tokens are symbol d, literal o'clock and symbol h, and a
    /// bare '' gives an empty literal.
    /// </summary>
    public System.Collections.Generic.List<FormatToken> Tokenize()
    {
        // The pattern length is an upper bound on capacity because each token consumes at least
        // one character.
        System.Collections.Generic.List<FormatToken> tokens = new System.Collections.Generic.List<FormatToken>(GetPattern().Length);
        int index = 0;
        while (index < GetPattern().Length)
        {
            char symbol = GetPattern()[index];
            if (symbol == '\'')
            {
                index++;
                string literal = ReadLiteral(ref index);
                tokens.Add(FormatToken.CreateLiteral(literal));
            }
            else
            {
                tokens.Add(FormatToken.CreateSymbol(symbol));
                index++;
            }
        }

        return tokens;
    }

    /// <summary>
    /// Starts just after an opening quote and leaves position after the closing one. A doubled
    /// quote adds one quote and continues, and an unterminated literal runs to the end of the
    /// pattern.
    /// </summary>
    private string ReadLiteral(ref int position)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        while (position < GetPattern().Length)
        {
            if (GetPattern()[position] == '\'')
            {
                if (position + 1 < GetPattern().Length && GetPattern()[position + 1] == '\'')
                {
                    builder.Append('\'');
                    position = position + 2;
                    continue;
                }

                position = position + 1;
                break;
            }

            builder.Append(GetPattern()[position]);
            position = position + 1;
        }

        return builder.ToString();
    }
    /// <summary>
    /// Either a literal with Text set and Symbol zero, or a symbol with Text null, so check
    /// IsLiteral before reading either field.
    /// </summary>
    public struct FormatToken
    {
        internal readonly bool IsLiteral;
        internal readonly char Symbol;
        internal readonly string Text;
        private FormatToken(bool isLiteral, char symbol, string text)
        {
            IsLiteral = isLiteral;
            Symbol = symbol;
            Text = text;
        }
        internal static FormatToken CreateLiteral(string text)
        {
            return new FormatToken(true, (char)0, text);
        }

        internal static FormatToken CreateSymbol(char symbol)
        {
            return new FormatToken(false, symbol, null);
        }
    }
}
/// <summary>
/// Configuration node whose factory returns a fresh instance of its own type and whose three child
/// names come from other types.
/// </summary>
internal sealed class ProviderDescriptor : TextElement3
{
    internal override ConfigNode ParentNode()
    {
        return new ProviderDescriptor();
    }

    internal static string GetName12()
    {
        return StringDecoder2.GetString(1580921978);
    }

    internal override string __nb54bbfe4de0a2a37b40b0702()
    {
        return GetName12();
    }

    internal override string[] GetChildNames()
    {
        return new string[] { DrawingElement2.GetTypeName(), CharacterTable.byvy(), MeasurementProvider.GetTitle() };
    }
}
