/*
 * Reads a PostScript-style document from a wrapped input stream and replays it through a
 * DocumentProcessor into a target GraphicsElement, such as a recording canvas or a page renderer.
 * The same object can instead act as a drawing surface whose calls go to a PdfGraphics writer. A
 * save runs two passes. BeginRender scans the input while the target's real stream is swapped for
 * a PositionTrackingStream, and it records primaryMap and PageIndex. EndRender then restores the
 * stream and RenderDocument replays the input with those results. Query methods set the session's
 * update mode and rescan only when that mode changes. Size limits apply whenever IsLicensed is
 * false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

internal sealed partial class PostScriptDocument : ActionBase
{
    /// <summary>
    /// When true, CloseStreams disposes the innermost stream after a save. The path-based
    /// constructors set it, and so does Initialize through its flag.
    /// </summary>
    private bool ownsStream;
    /// <summary>
    /// Wrapped input document. The constructors that take an IStreamEncoder leave it null, so
    /// GetStream returns null and CloseStreams falls back to the graphics stream.
    /// </summary>
    internal SignableDocumentStream Session;
    /// <summary>
    /// Filled by ReadHeader when a binary header is found and reset to default in the fallback
    /// branch. Every processor and every write call receives it.
    /// </summary>
    internal FileHeader3 Header;
    /// <summary>
    /// Result of the scan pass, taken from the processor. RenderDocument replays it,
    /// ConvertFontToStream inspects it, and EndRender sets it back to null.
    /// </summary>
    private Dictionary<ProtocolMessage, ConfigTable> primaryMap;
    /// <summary>
    /// Assigned only when ProcessDocument runs in FontExtraction mode.
    /// </summary>
    private Dictionary<ProtocolMessage, ConfigTable> secondaryMap;
    /// <summary>
    /// Holds the target's real output stream while the scan pass writes to a
    /// PositionTrackingStream. EndRender and RenderFiles put it back.
    /// </summary>
    private Stream savedStream;
    /// <summary>
    /// Writer for drawing-surface mode. Every drawing method dereferences it, so those methods need
    /// one of the IStreamEncoder constructors.
    /// </summary>
    private PdfGraphics graphics;
    /// <summary>
    /// Font list from the last RenderPages or RenderToBytes call; it stays null until one of them
    /// runs.
    /// </summary>
    private List<SizedItem> fonts;
    /// <summary>
    /// Text collected by the first ExtractText call. The shown code never resets it, so later calls
    /// reuse the same chunks.
    /// </summary>
    private List<string> textChunks;
    private ElementNode6 rootNode;
    internal bool FlushOnSave = true;
    /// <summary>
    /// Starts at 1. After a scan of an IState target it becomes the device count minus one, and the
    /// render-pass DocumentProcessor receives it.
    /// </summary>
    internal int PageIndex = 1;

    /// <summary>
    /// Session and graphics both stay null here; SetStream can supply a Session afterwards.
    /// </summary>
    public PostScriptDocument()
    {
    }

    /// <summary>
    /// Creates or truncates the file at a with preview off. ownsStream is set after the chained
    /// constructor returns, so CloseStreams will dispose this FileStream.
    /// </summary>
    public PostScriptDocument(string a, IStreamEncoder b) : this(new FileStream(a, FileMode.Create, FileAccess.Write), b, false)
    {
        ownsStream = true;
    }

    /// <summary>
    /// Same as above, but c is passed through as the preview flag.
    /// </summary>
    public PostScriptDocument(string a, IStreamEncoder b, bool c) : this(new FileStream(a, FileMode.Create, FileAccess.Write), b, c)
    {
        ownsStream = true;
    }

    /// <summary>
    /// The caller keeps ownership of a. Passing this lets CreateGraphics notify the writer with
    /// this document's Resolve() result.
    /// </summary>
    public PostScriptDocument(Stream a, IStreamEncoder b, bool c)
    {
        graphics = CreateGraphics(a, b, c, this);
    }

    /// <summary>
    /// Integer-mode variant that owns the file it creates.
    /// </summary>
    public PostScriptDocument(string a, IStreamEncoder b, int c) : this(new FileStream(a, FileMode.Create, FileAccess.Write), b, c)
    {
        ownsStream = true;
    }

    /// <summary>
    /// Integer-mode variant over a stream the caller owns; c selects the writer mode.
    /// </summary>
    public PostScriptDocument(Stream a, IStreamEncoder b, int c)
    {
        graphics = CreateGraphics(a, b, c);
    }

    /// <summary>
    /// Private reading constructor: a is the input, b says whether this object owns it, and c is an
    /// optional path override.
    /// </summary>
    private PostScriptDocument(Stream a, bool b, string c)
    {
        Initialize(a, b, c);
    }

    /// <summary>
    /// Replaces any existing Session. ConvertFontToStream also calls this, so it swaps out a
    /// previously loaded document.
    /// </summary>
    private void Initialize(Stream a, bool b, string c)
    {
        Session = new SignableDocumentStream(new StreamBase(a), false);
        ownsStream = b;
        AssignFilePath(Session, a, c);
    }

    /// <summary>
    /// Path precedence is the explicit path c, then the name of a FileStream, then an empty string.
    /// SaveImages uses this path to name its output files.
    /// </summary>
    private void AssignFilePath(SignableDocumentStream a, Stream b, string c)
    {
        if (c != null)
        {
            a.SetFilePath(c);
        }
        else if (b is FileStream)
        {
            a.SetFilePath(((FileStream)b).Name);
        }
        else
        {
            a.SetFilePath(string.Empty);
        }
    }

    /// <summary>
    /// Unwraps three layers: Session's stream is a StreamBase, its base is another StreamBase, and
    /// that one's base is the caller's stream. The casts throw InvalidCastException if the layering
    /// differs.
    /// </summary>
    public Stream GetStream()
    {
        if (Session == null)
        {
            return null;
        }
        return ((StreamBase)((StreamBase)Session.GetStream()).GetBaseStream()).GetBaseStream();
    }

    /// <summary>
    /// Installs a new input without changing ownsStream. The file path comes only from a FileStream
    /// name, otherwise it is empty.
    /// </summary>
    public void SetStream(Stream a)
    {
        Session = new SignableDocumentStream(new StreamBase(a), false);
        AssignFilePath(Session, a, null);
    }

    /// <summary>
    /// Main save pipeline. In order it gives Session the settings, sets the target's context, adds
    /// font paths, runs the scan pass, runs the render pass and then closes owned streams.
    /// Console.Error is temporarily replaced, so error text is written only when continue-on-error
    /// is set.
    /// </summary>
    [Obsolete("Save is deprecated beginning from 24.3, please use SaveAsPdf or SaveAsImage instead. In 24.6 this method will be hidden", false)]
    internal override void Execute(GraphicsElement a, ConversionSettings b)
    {
        TextWriter previousError = Console.Error;
        Console.SetError(new FilteredTextWriter(this, Console.Error, b.GetContinueOnError()));
        try
        {
            Session.SetResolver(b);
            a.Context(b);
            ApplyFontPaths(b);
            BeginRender(b, a);
            EndRender(b, a);
            CloseStreams(b);
        }
        finally
        {
            // Restored in finally, so a failed save still leaves Console.Error as it was.
            Console.SetError(previousError);
        }
    }

    /// <summary>
    /// Does nothing unless this object owns the stream. It disposes the graphics writer's base
    /// stream in drawing mode and the innermost input stream when a Session exists. Any failure is
    /// swallowed; a message is printed only when settings are given and continue-on-error is on,
    /// and SaveToStream passes null settings, so its failures stay silent.
    /// </summary>
    private void CloseStreams(ConversionSettings a)
    {
        if (ownsStream)
        {
            try
            {
                if (Session == null)
                {
                    ((StreamBase)graphics.GetStream()).GetBaseStream().Dispose();
                }
                else
                {
                    ((StreamBase)((StreamBase)Session.GetStream()).GetBaseStream()).GetBaseStream().Dispose();
                }
            }
            catch (Exception)
            {
                if (a != null && a.GetContinueOnError())
                {
                    Console.WriteLine(StringDecoder2.GetString(1581232249));
                }
            }
        }
    }

    /// <summary>
    /// The file is created or truncated and then disposed once the save returns or throws.
    /// </summary>
    public void SaveFileWithSettings(string a, PsWriterOptions b)
    {
        using (FileStream c = new FileStream(a, FileMode.Create, FileAccess.Write))
        {
            SaveStreamWithSettings(c, b);
        }
    }

    /// <summary>
    /// The RecordingCanvas writes into a, and b travels through Execute as the conversion settings.
    /// </summary>
    public void SaveStreamWithSettings(Stream a, PsWriterOptions b)
    {
        RecordingCanvas c = new RecordingCanvas(a);
        Execute(c, b);
    }

    /// <summary>
    /// Renders every page, then names the files after the input path. When there is no path, the
    /// directory is empty and a fixed base name is used. The extension is the lower-cased name of
    /// the format enum value.
    /// </summary>
    public void SaveImages(ImageExportOptions2 a)
    {
        byte[][] images = RenderPages(a);
        string directory = null;
        string name = null;
        if (Session.GetFilePath() == null || Session.GetFilePath().Length == 0)
        {
            directory = string.Empty;
            name = StringDecoder2.GetString(1581232145);
        }
        else
        {
            directory = Path.GetDirectoryName(Session.GetFilePath());
            name = Path.GetFileNameWithoutExtension(Session.GetFilePath());
        }
        WriteImageFiles(images, directory, name, a.GetFormat().ToString().ToLower());
    }

    /// <summary>
    /// Same rendering, but the caller supplies directory b and base name c.
    /// </summary>
    public void SaveImagesTo(ImageExportOptions2 a, string b, string c)
    {
        byte[][] images = RenderPages(a);
        // If b ends with either of the two suffixes, its last character is removed once.
        // WriteImageFiles inserts Path.DirectorySeparatorChar between directory and name on its
        // own.
        if (b.EndsWith(StringDecoder2.GetString(1580711810)) || b.EndsWith(StringDecoder2.GetString(1580711127)))
        {
            b = b.Substring(0, b.Length - 1);
        }
        WriteImageFiles(images, b, c, a.GetFormat().ToString().ToLower());
    }

    /// <summary>
    /// Only the second renderer is used, because it is sized from the options' GetSize(). The
    /// method returns the renderer's byte arrays and keeps its device's font list in fonts.
    /// </summary>
    public byte[][] RenderPages(ImageExportOptions2 a)
    {
        PageRenderer7 renderer = new PageRenderer7(ImageFormatExtensions.ToImageFormat(a.GetFormat()));
        a.GetLogger();
        renderer = new PageRenderer7(a.GetLogger().GetSize(), ImageFormatExtensions.ToImageFormat(a.GetFormat()));
        Execute(renderer, a);
        byte[][] output = renderer.GetOutput();
        fonts = renderer.InternalDevice.GetFontList();
        return output;
    }

    /// <summary>
    /// Each existing file is overwritten (FileMode.Create). The extension d is first replaced when
    /// it equals one particular value. A single image gives one file built from directory,
    /// separator, name and extension. Otherwise each image gets its zero-based index in the name,
    /// so three images use indices 0, 1 and 2.
    /// </summary>
    private void WriteImageFiles(byte[][] a, string b, string c, string d)
    {
        if (d.Equals(StringDecoder2.GetString(1580697476)))
        {
            d = StringDecoder2.GetString(1580727223);
        }
        if (a.Length == 1)
        {
            string path = string.Format(StringDecoder2.GetString(1581232189), new object[] { b, Path.DirectorySeparatorChar, c, d });
            using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                file.Write(a[0], 0, a[0].Length);
            }
        }
        else
        {
            // The counter goes up only after a file is written, so the names follow array order.
            int index = 0;
            foreach (byte[] image in a)
            {
                string path = Path.GetFullPath(string.Format(StringDecoder2.GetString(1581232329), new object[] { b, Path.DirectorySeparatorChar, c, index.ToString(), d }));
                using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    file.Write(image, 0, image.Length);
                }
                index++;
            }
        }
    }

    /// <summary>
    /// Multi-page mode is set before Execute, and only the first output buffer is returned.
    /// GetOutput must yield at least one element or the indexing throws.
    /// </summary>
    internal byte[] RenderToBytes(ImageExportOptions2 a)
    {
        PageRenderer7 renderer = new PageRenderer7(ImageFormatExtensions.ToImageFormat(a.GetFormat()));
        a.GetLogger();
        renderer = new PageRenderer7(a.GetLogger().GetSize(), ImageFormatExtensions.ToImageFormat(a.GetFormat()));
        renderer.SetMultiPage(true);
        Execute(renderer, a);
        byte[] output = renderer.GetOutput()[0];
        fonts = renderer.InternalDevice.GetFontList();
        return output;
    }

    /// <summary>
    /// Creates or truncates the file and disposes it after SaveToStream.
    /// </summary>
    public void SaveToFile(string a)
    {
        using (FileStream b = new FileStream(a, FileMode.Create, FileAccess.Write))
        {
            SaveToStream(b);
        }
    }

    /// <summary>
    /// Writes the session document with the current Header to a. The length is read from the
    /// Session stream before CloseStreams may dispose it, so the reported size is the input's
    /// length, not the output's.
    /// </summary>
    public void SaveToStream(Stream a)
    {
        Session.WriteDocument(a, Header);
        long length = Session.GetStream().Length;
        if (ownsStream)
        {
            CloseStreams(null);
        }
        SizeReporter.ReportSize(length);
    }

    /// <summary>
    /// Hands the graphics writer to FlushGraphics.
    /// </summary>
    public void Flush()
    {
        FlushGraphics(graphics);
    }

    /// <summary>
    /// Scans only when the update mode is not already DocumentInfo; later calls reuse the signature
    /// block filled by that scan.
    /// </summary>
    public AttributeDictionary GetDocumentInfo()
    {
        if (!(Session.GetUpdateMode() == ProcessState.DocumentInfo))
        {
            Session.SetUpdateMode(ProcessState.DocumentInfo);
            ScanDocument();
        }
        return Session.GetSignatureBlock();
    }

    /// <summary>
    /// Null until RenderPages or RenderToBytes has run.
    /// </summary>
    internal List<SizedItem> GetFonts()
    {
        return fonts;
    }

    /// <summary>
    /// Returns null when no Session exists, as in drawing-surface mode.
    /// </summary>
    internal BrushSettings GetPageLayout()
    {
        if (Session != null)
        {
            return Session.GetSignatureInfo();
        }
        return null;
    }

    /// <summary>
    /// Collects text once using settings a; later settings are ignored. b is the first chunk index
    /// and c the last, inclusive. Negative values become 0. A c of 0 or past the end means the last
    /// chunk. Each chunk is followed by a space. With 5 chunks, b=1 and c=3 give chunks 1 to 3, and
    /// c=0 gives chunks 1 to 4. If c is below b the result is an empty string. The method returns
    /// null when there is no text or b is past the end.
    /// </summary>
    public string ExtractText(ConversionSettings a, int b, int c)
    {
        if (textChunks == null)
        {
            TextCollector collector = new TextCollector();
            ProcessDocument(a, collector);
            textChunks = collector.GetCollectedText();
        }
        if (b < 0)
        {
            b = 0;
        }
        if (c < 0)
        {
            c = 0;
        }
        if (textChunks != null && textChunks.Count > 0 && b < textChunks.Count)
        {
            int last = c;
            if (c == 0 || !(c < textChunks.Count))
            {
                last = textChunks.Count - 1;
            }
            StringBuilder text = new StringBuilder();
            for (int i = b; i <= last; i++)
            {
                text.Append(textChunks[i]);
                text.Append(' ');
            }
            return text.ToString();
        }
        return null;
    }

    /// <summary>
    /// Scans in PageSize mode if that mode is not already active. The size is the box span: indices
    /// [0,0,612,792] give 612 by 792. With no indices, the default page size is used.
    /// </summary>
    public Size GetPageSize()
    {
        if (!(Session.GetUpdateMode() == ProcessState.PageSize))
        {
            Session.SetUpdateMode(ProcessState.PageSize);
            ScanDocument();
        }
        int width = GraphicsElement.DefaultPageSize.Width;
        int height = GraphicsElement.DefaultPageSize.Height;
        if (Session.GetSignatureInfo().GetIndices() != null)
        {
            width = Session.GetSignatureInfo().GetIndices()[2] - Session.GetSignatureInfo().GetIndices()[0];
            height = Session.GetSignatureInfo().GetIndices()[3] - Session.GetSignatureInfo().GetIndices()[1];
        }
        return new Size(width, height);
    }

    /// <summary>
    /// The file is created or truncated and disposed after the export.
    /// </summary>
    public void ExportImageToFile(string a, SizeF b, ImageOptions2 c)
    {
        using (FileStream d = new FileStream(a, FileMode.Create, FileAccess.Write))
        {
            ExportImage(d, b, c);
        }
    }

    /// <summary>
    /// Makes sure a PageSize scan has run, writes the session through WriteVisibleSignature with
    /// size b and options c, and then reports the session stream's length.
    /// </summary>
    public void ExportImage(Stream a, SizeF b, ImageOptions2 c)
    {
        if (!(Session.GetUpdateMode() == ProcessState.PageSize))
        {
            Session.SetUpdateMode(ProcessState.PageSize);
            ScanDocument();
        }
        Session.WriteVisibleSignature(a, Header, b, c);
        SizeReporter.ReportSize(Session.GetStream().Length);
    }

    /// <summary>
    /// Returns {left, bottom, right, top}, taken from the scanned indices when present and
    /// otherwise from 0,0 and the default page size.
    /// </summary>
    public int[] GetBoundingBox()
    {
        if (!(Session.GetUpdateMode() == ProcessState.BoundingBox))
        {
            Session.SetUpdateMode(ProcessState.BoundingBox);
            ScanDocument();
        }
        int left = 0;
        int bottom = 0;
        int right = GraphicsElement.DefaultPageSize.Width;
        int top = GraphicsElement.DefaultPageSize.Height;
        if (Session.GetSignatureInfo().GetIndices() != null)
        {
            left = Session.GetSignatureInfo().GetIndices()[0];
            bottom = Session.GetSignatureInfo().GetIndices()[1];
            right = Session.GetSignatureInfo().GetIndices()[2];
            top = Session.GetSignatureInfo().GetIndices()[3];
        }
        return new int[] { left, bottom, right, top };
    }

    public void ExportBoundedToFile(string a, float[] b)
    {
        using (FileStream c = new FileStream(a, FileMode.Create, FileAccess.Write))
        {
            ExportBounded(c, b);
        }
    }

    /// <summary>
    /// Needs a BoundingBox scan and a cached flag that is true; a null flag counts as not set and
    /// throws InvalidOperationException. b is read as x1, y1, x2, y2, so it needs at least four
    /// elements, and each value must lie within the scanned box inclusive. With box [0,0,612,792],
    /// b=[10,10,700,100] throws because 700 exceeds 612. When no box was found, the range check is
    /// skipped.
    /// </summary>
    public void ExportBounded(Stream a, float[] b)
    {
        if (!(Session.GetUpdateMode() == ProcessState.BoundingBox))
        {
            Session.SetUpdateMode(ProcessState.BoundingBox);
            ScanDocument();
        }
        bool? cached = Session.GetCachedFlag();
        bool notCached;
        if (cached.HasValue)
        {
            cached = Session.GetCachedFlag();
            notCached = !cached.Value;
        }
        else
        {
            notCached = true;
        }
        if (notCached)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581232337));
        }
        int[] box = Session.GetSignatureInfo().GetIndices();
        if (box != null)
        {
            if (b[0] < box[0] || b[0] > box[2] || b[1] < box[1] || b[1] > box[3] || b[2] < box[0] || b[2] > box[2] || b[3] < box[1] || b[3] > box[3])
            {
                throw new ArgumentException(StringDecoder2.GetString(1581232281));
            }
        }
        Session.WriteVisibleSignatureRect(a, Header, b);
        SizeReporter.ReportSize(Session.GetStream().Length);
    }

    /// <summary>
    /// Runs the document into a RecordingCanvas whose output goes to a PositionTrackingStream, so
    /// this only fills the session's scan results. The font cache is cleared afterwards.
    /// </summary>
    private void ScanDocument()
    {
        RecordingCanvas canvas = new RecordingCanvas(new PositionTrackingStream(this));
        PsWriterOptions options = new PsWriterOptions(true);
        canvas.Context(options);
        canvas.Notify(Notifier);
        ProcessDocument(options, canvas);
        FontRegistry.GetInstance().ClearCache();
    }

    /// <summary>
    /// A null stream throws IOException. The deserialized root must be an ElementNode6 or
    /// InvalidOperationException is thrown.
    /// </summary>
    public void LoadFromStream(Stream a, ProgressHandler b)
    {
        if (a == null)
        {
            throw new IOException(StringDecoder2.GetString(1581233005));
        }
        ElementNode6 node = new StreamSerializer().Read(a) as ElementNode6;
        if (node == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581232909));
        }
        AddPages(node, b);
    }

    /// <summary>
    /// Needs drawing-surface mode. Each child must be a SizedItem. The error message uses the
    /// 1-based position, so a bad third child reports 3; children before it have already been
    /// applied. The visitor is flushed once after all children.
    /// </summary>
    public void AddPages(ElementNode6 a, ProgressHandler b)
    {
        if (graphics == null)
        {
            throw new Exception(StringDecoder2.GetString(1581232941));
        }
        graphics.Notify(Resolve());
        RenderVisitor visitor = new RenderVisitor(this, b);
        for (int i = 0; i < a.GetChildCount(); i++)
        {
            SizedItem item = a[i] as SizedItem;
            if (item == null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1581233032) + (i + 1).ToString() + StringDecoder2.GetString(1580704052));
            }
            visitor.ApplyTo(item);
        }
        visitor.Flush();
        FontRegistry.GetInstance().ClearCache();
    }

    /// <summary>
    /// A null input throws IOException. The Bitmap is disposed once the conversion returns.
    /// </summary>
    public static void ConvertImageStream(Stream a, Stream b, IStreamEncoder c)
    {
        if (a == null)
        {
            throw new IOException(StringDecoder2.GetString(1581233062));
        }
        using (Bitmap bitmap = new Bitmap(a))
        {
            ConvertBitmapToStream(bitmap, b, c);
        }
    }

    /// <summary>
    /// Opens the input for reading and creates or truncates the output; both are disposed
    /// afterwards.
    /// </summary>
    public static void ConvertImageFile(string a, string b, IStreamEncoder c)
    {
        using (Stream input = new FileStream(a, FileMode.Open, FileAccess.Read))
        using (Stream output = new FileStream(b, FileMode.Create, FileAccess.Write))
        {
            ConvertImageStream(input, output, c);
        }
    }

    public static void ConvertBitmapToFile(Bitmap a, string b, IStreamEncoder c)
    {
        using (Stream output = new FileStream(b, FileMode.Create, FileAccess.Write))
        {
            ConvertBitmapToStream(a, output, c);
        }
    }

    /// <summary>
    /// Pixel sizes are converted to points and truncated to int before a paper size and margins are
    /// picked. The graphics writer is built without an owner, so it is not notified. The output
    /// size is checked after the image is drawn but before SaveAndClose, so an output over the
    /// limit throws before the writer is closed.
    /// </summary>
    public static void ConvertBitmapToStream(Bitmap a, Stream b, IStreamEncoder c)
    {
        if (a == null)
        {
            throw new Exception(StringDecoder2.GetString(1581232704));
        }
        int width = (int)UnitConversion.PixelsToPoints((double)a.Width);
        int height = (int)UnitConversion.PixelsToPoints((double)a.Height);
        c.SetPageSize(PaperSizes2.GetPaperSize(new SizeWrapper(width, height), StringDecoder2.GetString(1580205440)));
        c.SetMargins(PaperSizes2.GetMargins(StringDecoder2.GetString(1580205455)));
        c.SetDrawQuality(DrawQuality.High);
        PdfGraphics g = CreateGraphics(b, c, false, null);
        g.SetMode(DrawQuality.High);
        g.DrawImage(a, new Matrix(), Color.Empty);
        // The limit is 1,000,000 bytes, and it applies only when not licensed and the service
        // toggle is not Enabled.
        if (g.GetStream().Length > 1000000L && (ResourceLoader3.LoadInfo() != LicenseLevel.Licensed && !(ServiceSettings.GetToggleState() == ToggleState3.Enabled)))
        {
            byte[] message = new byte[] { 85, 110, 108, 105, 99, 101, 110, 115, 101, 100, 32, 112, 114, 111, 100, 117, 99, 116, 32, 97, 108, 108, 111, 119, 115, 32, 99, 114, 101, 97, 116, 105, 110, 103, 32, 80, 111, 115, 116, 83, 99, 114, 105, 112, 116, 32, 102, 105, 108, 101, 115, 32, 117, 112, 32, 116, 111, 32 };
            throw new LicenseException(Encoding.ASCII.GetString(message) + ResolutionPresets.DecodeText(StringDecoder2.GetString(1581232736)));
        }
        SizeReporter.ReportSize(g.GetStream().Length);
        g.SaveAndClose();
    }

    /// <summary>
    /// The output path joins directory b, the separator and the input file's name without its
    /// extension.
    /// </summary>
    public void ConvertFontToFile(string a, string b)
    {
        string name = Path.GetFileNameWithoutExtension(a);
        using (FileStream output = new FileStream(string.Format(StringDecoder2.GetString(1581232757), b, Path.DirectorySeparatorChar, name), FileMode.Create, FileAccess.Write))
        {
            ConvertFontToStream(a, output);
        }
    }

    /// <summary>
    /// Only runs when licensed. It replaces Session with the font file it opens, owned by this
    /// object, and scans it in FontExtraction mode. It takes the first key of primaryMap and checks
    /// that key's integer entry, rebuilds the maps, and then writes the bytes of the font that the
    /// secondary map entry's StateOperator refers to. Without maps, only a console message is
    /// produced and nothing is written.
    /// </summary>
    public void ConvertFontToStream(string a, Stream b)
    {
        if (IsLicensed)
        {
            Stream input = new FileStream(a, FileMode.Open, FileAccess.Read);
            // Read before the finally block closes the stream, because the stream's length can't
            // be read once it has been disposed.
            long length = input.Length;
            Initialize(input, true, a);
            PsWriterOptions options = new PsWriterOptions();
            options.SetVerbose(true);
            Session.SetResolver(options);
            RecordingCanvas canvas = new RecordingCanvas(new PositionTrackingStream(this));
            canvas.Context(options);
            try
            {
                // FontExtraction mode makes ProcessDocument keep the secondary map and skip the
                // size limit.
                BeginRender(options, canvas, DocumentProcessor.SaveMode.FontExtraction);
            }
            finally
            {
                // Runs even if the scan throws, so the font file is always released.
                CloseStreams(options);
            }
            if (primaryMap != null && primaryMap.Count > 0 && secondaryMap != null)
            {
                IEnumerator<ProtocolMessage> keys = primaryMap.Keys.GetEnumerator();
                keys.MoveNext();
                ProtocolMessage key = keys.Current;
                ConfigTable table = primaryMap[key];
                int fontType = table.GetInt(StringDecoder2.GetString(1580472787));
                // Any value other than 3 throws, and the message includes that value.
                if (!(fontType == 3))
                {
                    throw new CanvasException(StringDecoder2.GetString(1581232641) + fontType.ToString() + StringDecoder2.GetString(1581232693));
                }
                // The maps are rebuilt before the secondary map is looked up with the same key.
                DocumentProcessor.RebuildMaps(primaryMap, secondaryMap);
                if (secondaryMap.Count > 0)
                {
                    table = secondaryMap[key];
                    StateOperator op = (StateOperator)table.GetValue(StringDecoder2.GetString(1580211350));
                    TextFont font = op.GetState().GetFontSpec();
                    byte[] bytes = FontSubsetter3.ReadFontBytes(font, null);
                    b.Write(bytes, 0, bytes.Length);
                    SizeReporter.ReportSize(length);
                }
                else
                {
                    throw new CanvasException(StringDecoder2.GetString(1581232834));
                }
            }
            else
            {
                Console.WriteLine(StringDecoder2.GetString(1581232890));
            }
        }
        else
        {
            byte[] message = new byte[] { 85, 110, 108, 105, 99, 101, 110, 115, 101, 100, 32, 112, 114, 111, 100, 117, 99, 116, 32, 100, 111, 101, 115, 110, 39, 116, 32, 97, 108, 108, 111, 119, 32, 99, 111, 110, 118, 101, 114, 116, 105, 110, 103, 32, 102, 111, 110, 116, 115, 46 };
            throw new CanvasException(Encoding.ASCII.GetString(message));
        }
    }

    /// <summary>
    /// Both values are truncated, so 595.9 becomes 595.
    /// </summary>
    public void SetPageSize(float a, float b)
    {
        graphics.SetPageSize(new Size((int)a, (int)b));
    }

    /// <summary>
    /// A null dictionary is ignored.
    /// </summary>
    public void SetProperties(Dictionary<string, object> a)
    {
        if (a != null)
        {
            graphics.LoadParameters(a);
        }
    }

    /// <summary>
    /// Compares the int page size with float arguments, so 595.5 never matches a width of 595 and
    /// the property update and SetPageSize run on every call. Validate always runs afterwards.
    /// </summary>
    public void ResizeCanvas(float a, float b)
    {
        if (graphics.GetPageSize().Width != a || !(graphics.GetPageSize().Height == b))
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties.Add(StringDecoder2.GetString(1580218920), new int[] { (int)a, (int)b });
            SetProperties(properties);
            SetPageSize(a, b);
        }
        graphics.Validate(a, b);
    }

    /// <summary>
    /// Forwards the name to the string overload of graphics.Validate.
    /// </summary>
    public void SetDocumentName(string a)
    {
        graphics.Validate(a);
    }

    public void BeginState()
    {
        graphics.Commit();
    }

    /// <summary>
    /// ResetState calls PushState and CommitState calls PopState, while BeginState calls Commit.
    /// </summary>
    public void ResetState()
    {
        graphics.PushState();
    }

    public void CommitState()
    {
        graphics.PopState();
    }

    /// <summary>
    /// A null matrix is ignored. This method calls graphics.SetTransform, and ApplyTransform below
    /// calls graphics.ApplyTransform.
    /// </summary>
    public void MultiplyTransform(Matrix a)
    {
        if (a != null)
        {
            graphics.SetTransform(a);
        }
    }

    public void ApplyTransform(Matrix a)
    {
        if (a != null)
        {
            graphics.ApplyTransform(a);
        }
    }

    public void Translate(float a, float b)
    {
        // Only the first argument is cast; the second float converts implicitly.
        graphics.Translate((double)a, b);
    }

    public void ScaleBy(float a, float b)
    {
        graphics.Scale((double)a, b);
    }

    public void RotateRadians(float a)
    {
        graphics.Rotate((double)a);
    }

    public void RotateDegrees(int a)
    {
        // Converts degrees with π/180, so 90 becomes about 1.5708 radians.
        graphics.Rotate(a * 0.017453292519943295);
    }

    public void Skew(float a, float b)
    {
        // Forwards to graphics.Shear.
        graphics.Shear((double)a, b);
    }

    public void ClipToPath(GraphicsPath a)
    {
        // A null path is ignored.
        if (a != null)
        {
            graphics.IntersectClip(a);
        }
    }

    /// <summary>
    /// Sets the font, turns on text-only and underline modes, writes, and then sets both modes to
    /// false rather than to their earlier values. Empty text or a null font draws nothing.
    /// </summary>
    public void DrawText(string a, Font b, float c, float d)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        FontWrapper font = CreateFontWrapper(b);
        graphics.SetTransformState(font);
        graphics.SetTextOnly(true);
        graphics.SetUnderlined(true);
        graphics.WriteTextAt(a, c, d);
        graphics.SetTextOnly(false);
        graphics.SetUnderlined(false);
    }

    /// <summary>
    /// Looks up the font by family name, size in points and style, then attaches the original
    /// System.Drawing font to that reference.
    /// </summary>
    private FontWrapper CreateFontWrapper(Font a)
    {
        FontReference reference = FontFactory5.GetInstance2().CreateFont(a.FontFamily.Name, a.SizeInPoints, a.Style);
        reference.SetFont(a);
        return new FontWrapper(reference);
    }

    public void ClipRectangle(RectangleF a)
    {
        // Passes the rectangle as X, Y, Width, Height.
        graphics.SetClipRectangle(a.X, a.Y, a.Width, a.Height);
    }

    /// <summary>
    /// A null path is ignored; otherwise it is passed to graphics.AddClipPath.
    /// </summary>
    public void PaintPath(GraphicsPath a)
    {
        if (a != null)
        {
            graphics.AddClipPath(a);
        }
    }

    public void SetFillBrush(Brush a)
    {
        graphics.SetFillBrush(a);
    }

    /// <summary>
    /// The current fill is read through GetDefaultBrush, which the brush overloads use to save and
    /// restore the fill.
    /// </summary>
    public Brush GetFillBrush()
    {
        return graphics.GetDefaultBrush();
    }

    /// <summary>
    /// A null pen is ignored. The pen's brush replaces the fill only when it does not equal the
    /// current default brush, and then the pen becomes the outline pen.
    /// </summary>
    public void SetPen(Pen a)
    {
        if (a == null)
        {
            return;
        }
        if (!((object)a.Brush).Equals(graphics.GetDefaultBrush()))
        {
            graphics.SetFillBrush(a.Brush);
        }
        graphics.SetOutlinePen(a);
    }

    public Pen GetPen()
    {
        return graphics.GetOutlinePen();
    }

    /// <summary>
    /// Font overloads build a wrapper through CreateFontWrapper; FontFacade overloads pass the
    /// facade's TextFont handle on to the internal overloads.
    /// </summary>
    public void DrawString(string a, Font b, float c, float d)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        FontWrapper font = CreateFontWrapper(b);
        WriteText(a, font, c, d);
    }

    /// <summary>
    /// The float array is passed unchanged to graphics.WriteTextAt.
    /// </summary>
    public void DrawString(string a, float[] b, Font c, float d, float e)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        FontWrapper font = CreateFontWrapper(c);
        WriteText(a, b, font, d, e);
    }

    public void DrawString(string a, FontFacade b, float c, float d)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        TextFont font = b.GetFontHandle();
        DrawString(a, font, c, d);
    }

    /// <summary>
    /// TextFont overloads build a System.Drawing font through FontCreator and wrap it together with
    /// the handle.
    /// </summary>
    internal void DrawString(string a, TextFont b, float c, float d)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        Font systemFont = FontCreator.CreateFont(b);
        FontWrapper font = new FontWrapper(new FontReference(systemFont, b));
        WriteText(a, font, c, d);
    }

    public void DrawString(string a, float[] b, FontFacade c, float d, float e)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        TextFont font = c.GetFontHandle();
        DrawString(a, b, font, d, e);
    }

    internal void DrawString(string a, float[] b, TextFont c, float d, float e)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        Font systemFont = FontCreator.CreateFont(c);
        FontWrapper font = new FontWrapper(new FontReference(systemFont, c));
        WriteText(a, b, font, d, e);
    }

    /// <summary>
    /// Swaps in brush e only for this call and puts the earlier fill brush back afterwards.
    /// </summary>
    public void DrawString(string a, Font b, float c, float d, Brush e)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        Brush previous = GetFillBrush();
        SetFillBrush(e);
        DrawString(a, b, c, d);
        SetFillBrush(previous);
    }

    public void DrawString(string a, float[] b, Font c, float d, float e, Brush f)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        Brush previous = GetFillBrush();
        SetFillBrush(f);
        DrawString(a, b, c, d, e);
        SetFillBrush(previous);
    }

    public void DrawString(string a, FontFacade b, float c, float d, Brush e)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        TextFont font = b.GetFontHandle();
        DrawString(a, font, c, d, e);
    }

    internal void DrawString(string a, TextFont b, float c, float d, Brush e)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        Brush previous = GetFillBrush();
        SetFillBrush(e);
        DrawString(a, b, c, d);
        SetFillBrush(previous);
    }

    public void DrawString(string a, float[] b, FontFacade c, float d, float e, Brush f)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        TextFont font = c.GetFontHandle();
        DrawString(a, b, font, d, e, f);
    }

    internal void DrawString(string a, float[] b, TextFont c, float d, float e, Brush f)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        Brush previous = GetFillBrush();
        SetFillBrush(f);
        DrawString(a, b, c, d, e);
        SetFillBrush(previous);
    }

    /// <summary>
    /// Outline text uses text-only mode without underlining, and that mode is switched off after
    /// writing.
    /// </summary>
    public void DrawStringOutline(string a, Font b, float c, float d)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        FontWrapper font = CreateFontWrapper(b);
        graphics.SetTransformState(font);
        graphics.SetTextOnly(true);
        graphics.WriteTextAt(a, c, d);
        graphics.SetTextOnly(false);
    }

    public void DrawStringOutline(string a, float[] b, Font c, float d, float e)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        FontWrapper font = CreateFontWrapper(c);
        graphics.SetTransformState(font);
        graphics.SetTextOnly(true);
        graphics.WriteTextAt(a, b, d, e);
        graphics.SetTextOnly(false);
    }

    public void DrawStringOutline(string a, FontFacade b, float c, float d)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        TextFont font = b.GetFontHandle();
        DrawStringOutline(a, font, c, d);
    }

    internal void DrawStringOutline(string a, TextFont b, float c, float d)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        Font systemFont = FontCreator.CreateFont(b);
        FontWrapper font = new FontWrapper(new FontReference(systemFont, b));
        graphics.SetTransformState(font);
        graphics.SetTextOnly(true);
        graphics.WriteTextAt(a, c, d);
        graphics.SetTextOnly(false);
    }

    public void DrawStringOutline(string a, float[] b, FontFacade c, float d, float e)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        TextFont font = c.GetFontHandle();
        DrawStringOutline(a, b, font, d, e);
    }

    internal void DrawStringOutline(string a, float[] b, TextFont c, float d, float e)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        Font systemFont = FontCreator.CreateFont(c);
        FontWrapper font = new FontWrapper(new FontReference(systemFont, c));
        graphics.SetTransformState(font);
        graphics.SetTextOnly(true);
        graphics.WriteTextAt(a, b, d, e);
        graphics.SetTextOnly(false);
    }

    /// <summary>
    /// The pen e is used for this call and the earlier pen is put back afterwards.
    /// </summary>
    public void DrawStringOutline(string a, Font b, float c, float d, Pen e)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        GetFillBrush();
        Pen previous = GetPen();
        SetPen(e);
        DrawStringOutline(a, b, c, d);
        SetPen(previous);
    }

    public void DrawStringOutline(string a, float[] b, Font c, float d, float e, Pen f)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        GetFillBrush();
        Pen previous = GetPen();
        SetPen(f);
        DrawStringOutline(a, b, c, d, e);
        SetPen(previous);
    }

    /// <summary>
    /// The pen's own brush becomes the fill, and the TextFont overload saves and restores both
    /// brush and pen.
    /// </summary>
    public void DrawStringOutline(string a, FontFacade b, float c, float d, Pen e)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        TextFont font = b.GetFontHandle();
        DrawStringOutline(a, font, c, d, e.Brush, e);
    }

    /// <summary>
    /// Saves brush and pen, applies e and then f (SetPen may replace the fill again), draws, and
    /// restores both in the same order.
    /// </summary>
    internal void DrawStringOutline(string a, TextFont b, float c, float d, Brush e, Pen f)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        Brush previousBrush = GetFillBrush();
        Pen previousPen = GetPen();
        SetFillBrush(e);
        SetPen(f);
        DrawStringOutline(a, b, c, d);
        SetFillBrush(previousBrush);
        SetPen(previousPen);
    }

    public void DrawStringOutline(string a, float[] b, FontFacade c, float d, float e, Pen f)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        TextFont font = c.GetFontHandle();
        DrawStringOutline(a, b, font, d, e, f.Brush, f);
    }

    internal void DrawStringOutline(string a, float[] b, TextFont c, float d, float e, Brush f, Pen g)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        Brush previousBrush = GetFillBrush();
        Pen previousPen = GetPen();
        SetFillBrush(f);
        SetPen(g);
        DrawStringOutline(a, b, c, d, e);
        SetFillBrush(previousBrush);
        SetPen(previousPen);
    }

    /// <summary>
    /// Two passes. The first is text-only with pen f; then the pen is put back and text-only is
    /// turned off. The second writes the same text with brush e, so the fill is drawn after the
    /// outline.
    /// </summary>
    public void DrawStringFilledOutline(string a, Font b, float c, float d, Brush e, Pen f)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        FontWrapper font = CreateFontWrapper(b);
        Brush previousBrush = GetFillBrush();
        Pen previousPen = GetPen();
        graphics.SetTransformState(font);
        graphics.SetTextOnly(true);
        SetPen(f);
        graphics.WriteTextAt(a, c, d);
        SetPen(previousPen);
        graphics.SetTextOnly(false);
        SetFillBrush(e);
        graphics.WriteTextAt(a, c, d);
        SetFillBrush(previousBrush);
    }

    public void DrawStringFilledOutline(string a, float[] b, Font c, float d, float e, Brush f, Pen g)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        FontWrapper font = CreateFontWrapper(c);
        Brush previousBrush = GetFillBrush();
        Pen previousPen = GetPen();
        graphics.SetTransformState(font);
        graphics.SetTextOnly(true);
        SetPen(g);
        graphics.WriteTextAt(a, b, d, e);
        SetPen(previousPen);
        graphics.SetTextOnly(false);
        SetFillBrush(f);
        graphics.WriteTextAt(a, b, d, e);
        SetFillBrush(previousBrush);
    }

    public void DrawStringFilledOutline(string a, FontFacade b, float c, float d, Brush e, Pen f)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        TextFont font = b.GetFontHandle();
        DrawStringFilledOutline(a, font, c, d, e, f.Brush, f);
    }

    /// <summary>
    /// Before the outline pass, f (the pen's brush for FontFacade callers) is applied as the fill,
    /// and e is used only in the fill pass.
    /// </summary>
    internal void DrawStringFilledOutline(string a, TextFont b, float c, float d, Brush e, Brush f, Pen g)
    {
        if (string.IsNullOrEmpty(a) || b == null)
        {
            return;
        }
        Font systemFont = FontCreator.CreateFont(b);
        FontWrapper font = new FontWrapper(new FontReference(systemFont, b));
        graphics.SetTransformState(font);
        Brush previousBrush = GetFillBrush();
        Pen previousPen = GetPen();
        graphics.SetTextOnly(true);
        SetFillBrush(f);
        SetPen(g);
        graphics.WriteTextAt(a, c, d);
        SetPen(previousPen);
        graphics.SetTextOnly(false);
        SetFillBrush(e);
        graphics.WriteTextAt(a, c, d);
        SetFillBrush(previousBrush);
    }

    public void DrawStringFilledOutline(string a, float[] b, FontFacade c, float d, float e, Brush f, Pen g)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        TextFont font = c.GetFontHandle();
        DrawStringFilledOutline(a, b, font, d, e, f, g.Brush, g);
    }

    /// <summary>
    /// Same two-pass order as the scalar version, with the position array passed to both writes.
    /// </summary>
    internal void DrawStringFilledOutline(string a, float[] b, TextFont c, float d, float e, Brush f, Brush g, Pen h)
    {
        if (string.IsNullOrEmpty(a) || c == null)
        {
            return;
        }
        Font systemFont = FontCreator.CreateFont(c);
        FontWrapper font = new FontWrapper(new FontReference(systemFont, c));
        graphics.SetTransformState(font);
        Brush previousBrush = GetFillBrush();
        Pen previousPen = GetPen();
        graphics.SetTextOnly(true);
        SetFillBrush(g);
        SetPen(h);
        graphics.WriteTextAt(a, b, d, e);
        SetPen(previousPen);
        graphics.SetTextOnly(false);
        SetFillBrush(f);
        graphics.WriteTextAt(a, b, d, e);
        SetFillBrush(previousBrush);
    }

    /// <summary>
    /// A null path is ignored; otherwise it goes to graphics.FillOutline.
    /// </summary>
    public void FillPath(GraphicsPath a)
    {
        if (a != null)
        {
            graphics.FillOutline(a);
        }
    }

    /// <summary>
    /// A null path is ignored; otherwise it goes to graphics.DrawOutline.
    /// </summary>
    public void StrokePath(GraphicsPath a)
    {
        if (a != null)
        {
            graphics.DrawOutline(a);
        }
    }

    /// <summary>
    /// Each shape method passes its arguments unchanged to the graphics call shown, and that call
    /// decides what is drawn; this one forwards to AddArcToPath.
    /// </summary>
    public void ConcatTransform(double a, double b, double c, double d, double e, double f)
    {
        graphics.AddArcToPath(a, b, c, d, e, f);
    }

    public void DrawRectangle(double a, double b, double c, double d)
    {
        graphics.DrawRectangle(a, b, c, d);
    }

    /// <summary>
    /// Forwards to graphics.AddEllipsePath.
    /// </summary>
    public void FillRectangle(double a, double b, double c, double d)
    {
        graphics.AddEllipsePath(a, b, c, d);
    }

    /// <summary>
    /// The int version forwards to graphics.DrawPolygon, and the double version to
    /// graphics.DrawPolyline.
    /// </summary>
    public void DrawPolyline(int[] a, int[] b, int c)
    {
        graphics.DrawPolygon(a, b, c);
    }

    public void DrawPolyline(double[] a, double[] b, int c)
    {
        graphics.DrawPolyline(a, b, c);
    }

    /// <summary>
    /// The int version forwards to graphics.FillPolygon, and the double version to
    /// graphics.FillPolyline.
    /// </summary>
    public void DrawPolygon(int[] a, int[] b, int c)
    {
        graphics.FillPolygon(a, b, c);
    }

    public void DrawPolygon(double[] a, double[] b, int c)
    {
        graphics.FillPolyline(a, b, c);
    }

    public void DrawArc(double a, double b, double c, double d)
    {
        graphics.DrawArc(a, b, c, d);
    }

    public void DrawCurve(double a, double b, double c, double d, double e, double f)
    {
        // Forwards to graphics.AddRoundedRectPath.
        graphics.AddRoundedRectPath(a, b, c, d, e, f);
    }

    public void DrawBezier(double a, double b, double c, double d, double e, double f)
    {
        graphics.DrawBezier(a, b, c, d, e, f);
    }

    public void DrawEllipse(double a, double b, double c, double d)
    {
        graphics.DrawEllipse(a, b, c, d);
    }

    public void FillPolygon(int[] a, int[] b, int c)
    {
        graphics.FillPolygonArea(a, b, c);
    }

    public void FillPolygon(double[] a, double[] b, int c)
    {
        graphics.FillPolygonArea(a, b, c);
    }

    /// <summary>
    /// Forwards to graphics.FillRectangle.
    /// </summary>
    public void FillEllipse(double a, double b, double c, double d)
    {
        graphics.FillRectangle(a, b, c, d);
    }

    public void FillBezier(double a, double b, double c, double d, double e, double f)
    {
        graphics.FillBezier(a, b, c, d, e, f);
    }

    /// <summary>
    /// Draws with an identity matrix and Color.Empty.
    /// </summary>
    public void DrawImage(Bitmap a)
    {
        DrawImageWithMatrix(a, new Matrix(), Color.Empty);
    }

    public void DrawImageWithMatrix(Bitmap a, Matrix b, Color c)
    {
        // A null bitmap is ignored.
        if (a != null)
        {
            graphics.DrawImage(a, b, c);
        }
    }

    public void DrawImageTransformed(Bitmap a, Matrix b, int c)
    {
        if (a != null)
        {
            graphics.DrawImageAlpha(a, b, c);
        }
    }

    public void DrawImagePair(Bitmap a, Bitmap b, Matrix c)
    {
        // Skipped only when both bitmaps are null; a single null is passed on to DrawMaskedImage.
        if (!(a == null && b == null))
        {
            graphics.DrawMaskedImage(a, b, c);
        }
    }

    /// <summary>
    /// Sets the font state before writing, since WriteTextAt uses whatever font state is current.
    /// </summary>
    private void WriteText(string a, FontWrapper b, float c, float d)
    {
        graphics.SetTransformState(b);
        graphics.WriteTextAt(a, c, d);
    }

    private void WriteText(string a, float[] b, FontWrapper c, float d, float e)
    {
        graphics.SetTransformState(c);
        graphics.WriteTextAt(a, b, d, e);
    }

    /// <summary>
    /// The page size comes from the encoder. The writer is notified only when an owner d is given,
    /// which ConvertBitmapToStream does not supply. Draw quality is applied only outside preview
    /// mode. The background is filled and Validate is called with a null name before the writer is
    /// returned.
    /// </summary>
    private static PdfGraphics CreateGraphics(Stream a, IStreamEncoder b, bool c, PostScriptDocument d)
    {
        SizeWrapper pageSize = b.GetPageSize();
        PdfGraphics result = new PdfGraphics(a, pageSize.GetSize());
        if (d != null)
        {
            result.Notify(d.Resolve());
        }
        ApplyOptions(result, b);
        result.SetPreviewMode(c);
        if (!c)
        {
            result.SetMode(b.GetDrawQuality());
        }
        result.FillBackground();
        result.Validate((string)null);
        return result;
    }

    /// <summary>
    /// Integer-mode version: c goes to the PdfGraphics constructor, draw quality is applied only
    /// when c is 1, and Validate is not called.
    /// </summary>
    private PdfGraphics CreateGraphics(Stream a, IStreamEncoder b, int c)
    {
        SizeWrapper pageSize = b.GetPageSize();
        PdfGraphics result = new PdfGraphics(a, pageSize.GetSize(), c);
        result.Notify(Resolve());
        ApplyOptions(result, b);
        if (c == 1)
        {
            result.SetMode(b.GetDrawQuality());
        }
        result.FillBackground();
        return result;
    }

    /// <summary>
    /// Font paths are appended to the shared FontFactory2, which affects later writers too. Title,
    /// background and fonts folder are written to metadata only when set, while the other entries
    /// are always written.
    /// </summary>
    private static void ApplyOptions(PdfGraphics a, IStreamEncoder b)
    {
        if (b.GetPaths() != null)
        {
            FontFactory2.AppendEntries(b.GetPaths());
        }
        LayeredDictionary metadata = (LayeredDictionary)a.Metadata();
        if (b.GetTitle() != null)
        {
            metadata.SetText(StringDecoder2.GetString(1580218937), b.GetTitle());
        }
        metadata.SetText(StringDecoder2.GetString(1580219083), StringDecoder2.GetString(1580205440));
        ColorValue? background = b.GetBackgroundColor();
        if (background.HasValue)
        {
            // The background flag and colour are set together, and only when the encoder supplies
            // a colour.
            metadata.SetBool(StringDecoder2.GetString(1580723001), true);
            string key = StringDecoder2.GetString(1580218882);
            background = b.GetBackgroundColor();
            metadata.SetColor(key, background.Value.ToColor());
        }
        metadata.SetBool(StringDecoder2.GetString(1580218992), b.GetEmbedFonts());
        metadata.SetInt(StringDecoder2.GetString(1580219109), b.GetJpegQuality());
        if (b.GetFontsFolder() != null)
        {
            metadata.SetText(StringDecoder2.GetString(1580205162), b.GetFontsFolder());
        }
        metadata.SetText(StringDecoder2.GetString(1580205116), StringDecoder2.GetString(1580205238));
    }

    public int GetCurrentPage()
    {
        return PageIndex;
    }

    /// <summary>
    /// Default mode, which applies the size limit.
    /// </summary>
    private void ProcessDocument(ConversionSettings a, GraphicsElement b)
    {
        ProcessDocument(a, b, DocumentProcessor.SaveMode.Default);
    }

    /// <summary>
    /// Reads the header first, so the processor starts right after any header bytes. The processor
    /// is configured and Restart(false) runs the pass. SetGlobalFlag is static and affects every
    /// processor.
    /// </summary>
    private void ProcessDocument(ConversionSettings a, GraphicsElement b, DocumentProcessor.SaveMode c)
    {
        ReadHeader(Session);
        DocumentProcessor processor = new DocumentProcessor(b, c);
        processor.AttachStream(Session);
        processor.SetSettings(Header);
        processor.SetEnabled3(a.GetStrictMode());
        DocumentProcessor.SetGlobalFlag(a.GetContinueOnError());
        processor.SetErrors(a.GetErrors());
        processor.SetPending(a.GetVerbose());
        processor.SetAutoFlush(b.IsRenderable());
        b.FillBackground();
        processor.Restart(false);
        if (b is IState)
        {
            // An IState device holding 3 entries sets PageIndex to 2.
            PageIndex = ((IState)processor.GetPipeline().GetRenderer().GetDevice()).Count() - 1;
        }
        primaryMap = processor.GetOwnedMap();
        if (c == DocumentProcessor.SaveMode.FontExtraction)
        {
            secondaryMap = processor.GetSecondaryMap();
        }
        // In Default mode an unlicensed input over 500,000 bytes throws, but only after it has
        // been fully processed.
        if (c == DocumentProcessor.SaveMode.Default && (Session.GetStream().Length > 500000L && !IsLicensed))
        {
            byte[] message = new byte[] { 85, 110, 108, 105, 99, 101, 110, 115, 101, 100, 32, 112, 114, 111, 100, 117, 99, 116, 32, 97, 108, 108, 111, 119, 115, 32, 99, 111, 110, 118, 101, 114, 116, 105, 110, 103, 32, 111, 110, 108, 121, 32, 80, 111, 115, 116, 83, 99, 114, 105, 112, 116, 32, 102, 105, 108, 101, 115, 32, 108, 101, 115, 115, 32, 116, 104, 97, 110, 32 };
            throw new CanvasException(Encoding.ASCII.GetString(message) + ResolutionPresets.DecodeText(StringDecoder2.GetString(1581232806)));
        }
    }

    /// <summary>
    /// Compares successive values from GetLength. A four-value signature is followed by six Int32
    /// fields and one Int16, read by a BinaryReader that leaves the stream open, and the method
    /// returns true. If only the first two values match, an exception is thrown. A UTF-8 byte order
    /// mark is passed over. For any other start, Close2 is called and Header is reset.
    /// </summary>
    private bool ReadHeader(SignableDocumentStream a)
    {
        int first = a.GetLength();
        int second = a.GetLength();
        bool result;
        if (first == 197 && second == 208)
        {
            first = a.GetLength();
            second = a.GetLength();
            if (first == 211 && second == 198)
            {
                Header = default(FileHeader3);
                using (BinaryReader reader = new BinaryReader(a.GetStream(), Encoding.ASCII, true))
                {
                    Header.rootLevel = reader.ReadInt32();
                    Header.openGroups = reader.ReadInt32();
                    Header.pendingGroups = reader.ReadInt32();
                    Header.objectCount = reader.ReadInt32();
                    Header.activeGroups = reader.ReadInt32();
                    Header.totalCount = reader.ReadInt32();
                    Header.flags = reader.ReadInt16();
                }
                result = true;
            }
            else
            {
                throw new Exception(StringDecoder2.GetString(1581232823));
            }
        }
        else if (first == 239 && second == 187)
        {
            int third = a.GetLength();
            if (third == 191)
            {
                result = false;
            }
            else
            {
                throw new Exception(StringDecoder2.GetString(1581232823));
            }
        }
        else if (first == 27 && second == 37)
        {
            // Reads until the value 37 or the end of the stream. Stepping back one position then
            // leaves that 37 as the next value to read.
            while (!(a.GetLength() == 37) && a.GetStream().Position < a.GetStream().Length)
            {
            }
            a.GetStream().Position = a.GetStream().Position - 1L;
            result = false;
        }
        else
        {
            a.Close2();
            Header = default(FileHeader3);
            result = false;
        }
        return result;
    }

    private void BeginRender(ConversionSettings a, GraphicsElement b)
    {
        BeginRender(a, b, DocumentProcessor.SaveMode.Default);
    }

    /// <summary>
    /// If the target holds a stream, the real stream is saved and replaced with a
    /// PositionTrackingStream, so the scan pass writes no real output. Notifiers are attached
    /// before processing.
    /// </summary>
    private void BeginRender(ConversionSettings a, GraphicsElement b, DocumentProcessor.SaveMode c)
    {
        IStreamHolder holder = b as IStreamHolder;
        if (holder != null)
        {
            savedStream = holder.GetStream();
            PositionTrackingStream tracking = new PositionTrackingStream(this);
            holder.SetStream(tracking);
        }
        b.Notify(Notifier);
        b.NotifyOwner(OwnerNotifier);
        ProcessDocument(a, b, c);
    }

    /// <summary>
    /// The stream has to be restored before RenderDocument so that the second pass writes to the
    /// real output. primaryMap is then dropped so the next save starts fresh.
    /// </summary>
    private void EndRender(ConversionSettings a, GraphicsElement b)
    {
        IStreamHolder holder = b as IStreamHolder;
        if (holder != null)
        {
            holder.SetStream(savedStream);
        }
        b.Flush3();
        RenderDocument(a, b);
        FontRegistry.GetInstance().ClearCache();
        primaryMap = null;
    }

    /// <summary>
    /// Calls Close2 on the session and replays it with the scanned PageIndex and primaryMap.
    /// Restart(true) marks the render pass, and the device is saved and closed afterwards.
    /// </summary>
    private void RenderDocument(ConversionSettings a, GraphicsElement b)
    {
        Session.Close2();
        DocumentProcessor processor = new DocumentProcessor(b, PageIndex);
        processor.AttachStream(Session);
        processor.SetSettings(Header);
        processor.SetEnabled3(a.GetStrictMode());
        DocumentProcessor.SetGlobalFlag(a.GetContinueOnError());
        processor.SetPending(a.GetVerbose());
        processor.SetAutoFlush(b.IsRenderable());
        processor.SetOwnedMap(primaryMap);
        processor.RebuildMaps();
        b.FillBackground();
        processor.Restart(true);
        processor.GetPipeline().GetRenderer().GetDevice().SaveAndClose();
        processor.GetSecondaryMap().Clear();
        SizeReporter.ReportSize(Session.GetStream().Length);
    }

    /// <summary>
    /// Only RecordingCanvas targets are accepted, because RenderFile casts to that type. Every
    /// input is scanned before any is rendered, so the size total and PageIndex cover all inputs.
    /// </summary>
    internal void SaveFromFiles(string[] a, GraphicsElement b, ConversionSettings c)
    {
        if (!(b is RecordingCanvas))
        {
            throw new CanvasException(StringDecoder2.GetString(1581235557));
        }
        TextWriter previousError = Console.Error;
        Console.SetError(new FilteredTextWriter(this, Console.Error, c.GetContinueOnError()));
        try
        {
            Session.SetResolver(c);
            Session.SetIsPrepared(true);
            b.Context(c);
            ApplyFontPaths(c);
            ScanFiles(a, c, b);
            RenderFiles(a, c, b);
        }
        finally
        {
            Console.SetError(previousError);
        }
    }

    public void SaveFilesToFile(string a, string[] b, ConversionSettings c)
    {
        using (FileStream d = new FileStream(a, FileMode.Create, FileAccess.Write))
        {
            SaveFilesToStream(d, b, c);
        }
    }

    public void SaveFilesToStream(Stream a, string[] b, ConversionSettings c)
    {
        RecordingCanvas canvas = new RecordingCanvas(a);
        SaveFromFiles(b, canvas, c);
    }

    /// <summary>
    /// Scans Session first and then each path, reusing one processor and keeping a running size
    /// total. When a file can't be opened, strict mode records the error and skips the file;
    /// otherwise the exception is rethrown. FileProcessingException from the size limit always
    /// propagates.
    /// </summary>
    private void ScanFiles(string[] a, ConversionSettings b, GraphicsElement c)
    {
        IStreamHolder holder = c as IStreamHolder;
        if (holder != null)
        {
            savedStream = holder.GetStream();
            PositionTrackingStream tracking = new PositionTrackingStream(this);
            holder.SetStream(tracking);
        }
        c.Notify(Notifier);
        long total = 0L;
        DocumentProcessor processor = new DocumentProcessor(c);
        processor.AttachStream(Session);
        processor.SetEnabled3(b.GetStrictMode());
        DocumentProcessor.SetGlobalFlag(b.GetContinueOnError());
        processor.SetErrors(b.GetErrors());
        processor.SetPending(b.GetVerbose());
        processor.SetAutoFlush(c.IsRenderable());
        c.FillBackground();
        total = ScanFile(processor, b, c, total);
        foreach (string path in a)
        {
            FileStream file = null;
            try
            {
                file = File.Open(path, FileMode.Open, FileAccess.Read);
                processor.AttachStream(new SignableDocumentStream(new StreamBase(file), false));
                processor.GetStream().SetIsPrepared(true);
            }
            catch (IOException ex)
            {
                if (b.GetStrictMode())
                {
                    b.GetErrors().Add(new IOException(string.Format(StringDecoder2.GetString(1581235474), path, ex.Message), ex));
                    continue;
                }
                throw;
            }
            // Append mode is turned off before each additional file is scanned.
            c.SetAppendMode(false);
            try
            {
                try
                {
                    total = ScanFile(processor, b, c, total);
                }
                catch (FileProcessingException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    if (b.GetStrictMode())
                    {
                        b.GetErrors().Add(new Exception(string.Format(StringDecoder2.GetString(1581235506), path, ex.Message), ex));
                        continue;
                    }
                    throw;
                }
            }
            finally
            {
                // Runs on continue as well, so a skipped file is still closed and the font cache
                // cleared.
                if (file != null)
                {
                    file.Close();
                }
                FontRegistry.GetInstance().ClearCache();
            }
        }
    }

    /// <summary>
    /// Reads each input's header and adds that stream's length to total. An unlicensed total over
    /// 1,000,000 bytes throws; for example, 400,000 bytes plus 700,000 bytes fails on the second
    /// input.
    /// </summary>
    private long ScanFile(DocumentProcessor a, ConversionSettings b, GraphicsElement c, long d)
    {
        ReadHeader(a.GetStream());
        a.SetSettings(Header);
        a.Restart(false);
        if (c is IState)
        {
            PageIndex = ((IState)a.GetPipeline().GetRenderer().GetDevice()).Count() - 1;
        }
        d += a.GetStream().GetStream().Length;
        if (d > 1000000L && !IsLicensed)
        {
            byte[] message = new byte[] { 85, 110, 108, 105, 99, 101, 110, 115, 101, 100, 32, 112, 114, 111, 100, 117, 99, 116, 32, 97, 108, 108, 111, 119, 115, 32, 99, 111, 110, 118, 101, 114, 116, 105, 110, 103, 32, 111, 110, 108, 121, 32, 80, 111, 115, 116, 83, 99, 114, 105, 112, 116, 32, 102, 105, 108, 101, 115, 32, 108, 101, 115, 115, 32, 116, 104, 97, 110, 32 };
            throw new FileProcessingException(Encoding.ASCII.GetString(message) + ResolutionPresets.DecodeText(StringDecoder2.GetString(1581232806)));
        }
        return d;
    }

    /// <summary>
    /// Restores the real stream, renders Session in append mode and then each path with append off,
    /// using the same error rules as ScanFiles. The size is reported after each input, and the
    /// device is closed once at the end.
    /// </summary>
    private void RenderFiles(string[] a, ConversionSettings b, GraphicsElement c)
    {
        IStreamHolder holder = c as IStreamHolder;
        if (holder != null)
        {
            holder.SetStream(savedStream);
        }
        c.SetAppendMode(true);
        // Close2 is called twice on the session before the render pass.
        Session.Close2();
        Session.Close2();
        DocumentProcessor processor = new DocumentProcessor(c, PageIndex);
        processor.AttachStream(Session);
        processor.SetEnabled3(b.GetStrictMode());
        DocumentProcessor.SetGlobalFlag(b.GetContinueOnError());
        processor.SetPending(b.GetVerbose());
        processor.SetAutoFlush(c.IsRenderable());
        c.FillBackground();
        RenderFile(processor, b, c);
        SizeReporter.ReportSize(processor.GetStream().GetStream().Length);
        foreach (string path in a)
        {
            FileStream file = null;
            try
            {
                file = File.Open(path, FileMode.Open, FileAccess.Read);
                processor.AttachStream(new SignableDocumentStream(new StreamBase(file), false));
                processor.GetStream().SetIsPrepared(true);
            }
            catch (IOException ex)
            {
                if (b.GetStrictMode())
                {
                    b.GetErrors().Add(new IOException(string.Format(StringDecoder2.GetString(1581235474), path, ex.Message), ex));
                    continue;
                }
                throw;
            }
            c.SetAppendMode(false);
            try
            {
                try
                {
                    RenderFile(processor, b, c);
                    SizeReporter.ReportSize(processor.GetStream().GetStream().Length);
                }
                catch (FileProcessingException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    if (b.GetStrictMode())
                    {
                        b.GetErrors().Add(new Exception(string.Format(StringDecoder2.GetString(1581235506), path, ex.Message), ex));
                        continue;
                    }
                    throw;
                }
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }
                FontRegistry.GetInstance().ClearCache();
            }
        }
        processor.GetPipeline().GetRenderer().GetDevice().SaveAndClose();
    }

    /// <summary>
    /// Re-reads the input's header and runs the render pass, then sets the canvas stream's mark to
    /// int.MaxValue. The casts need a RecordingCanvas whose stream is a StreamBase.
    /// </summary>
    private void RenderFile(DocumentProcessor a, ConversionSettings b, GraphicsElement c)
    {
        ReadHeader(a.GetStream());
        a.SetSettings(Header);
        a.Restart(true);
        ((StreamBase)((RecordingCanvas)c).GetStream()).SetMark(int.MaxValue);
    }

    /// <summary>
    /// A null or empty path list leaves the font configuration as it is.
    /// </summary>
    private void ApplyFontPaths(ConversionSettings a)
    {
        if (a.GetPaths() != null && a.GetPaths().Length != 0)
        {
            SetFontPaths(a.GetPaths(), a);
        }
    }

    /// <summary>
    /// New paths go in front of the existing ones, so existing [X,Y] plus new [A] becomes [A,X,Y].
    /// Calling this again prepends again, so repeated paths build up.
    /// </summary>
    internal static void SetFontPaths(string[] a, ConversionSettings b)
    {
        string[] existing = FontFactory5.GetInstance2().GetFontPaths();
        string[] combined = new string[existing.Length + a.Length];
        int index = 0;
        for (int i = 0; i < a.Length; i++)
        {
            combined[index++] = a[i];
        }
        for (int i = 0; i < existing.Length; i++)
        {
            combined[index++] = existing[i];
        }
        FontFactory5.GetInstance2().Configure(combined, true, b.GetStrictMode(), b.GetErrors());
    }

    /// <summary>
    /// Evaluated on every access by a dynamic call that receives this object; the result is cast to
    /// bool and not cached.
    /// </summary>
    internal bool IsLicensed
    {
        get
        {
            object[] args = new object[1];
            args[0] = this;
            return (bool)ResourceLoader7.GetInstance().Invoke(ResourceLoader7.GetHandle(), "2f<AGCi+''", args);
        }
    }

    /// <summary>
    /// Forwards Write(string) and WriteLine(string) to Inner only while Enabled is true, and drops
    /// them otherwise. It reports ASCII as its encoding.
    /// </summary>
    internal sealed class FilteredTextWriter : TextWriter
    {
        private readonly PostScriptDocument owner;
        internal TextWriter Inner;
        internal bool Enabled;

        public FilteredTextWriter(PostScriptDocument a, TextWriter b, bool c)
        {
            owner = a;
            Inner = b;
            Enabled = c;
        }

        public override Encoding Encoding
        {
            get
            {
                return Encoding.ASCII;
            }
        }

        public override void WriteLine(string a)
        {
            if (Enabled)
            {
                Inner.WriteLine(a);
            }
        }

        public override void Write(string a)
        {
            if (Enabled)
            {
                Inner.Write(a);
            }
        }
    }
}
