/*
 * Turns the drawing calls of a DrawingElement into text commands written through a ContentWriter3,
 * with settings, fonts and images handled along the way. The expected order is construction, then
 * StartDocument, then StartRun for each page, then drawing calls, then EndDocument. StartDocument
 * writes the header and an embedded prolog straight to the attached stream, then moves all later
 * output into an in-memory buffer. EndDocument switches back, writes the font data through the
 * ExportWriter, and appends the buffer after it. Fill and pen are kept on a stack that every
 * Duplicate copy shares, and the clip is tracked as a path in transformed coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Besides drawing, it acts as an IBorderSettings whose depth is the page index, and as an
/// IStreamHolder whose Stream setter rebuilds the whole writer setup.
/// </summary>
internal sealed class PdfGraphics : DrawingElement, IBorderSettings, IStreamHolder
{
    /// <summary>
    /// Full type name, used as the prefix of EmbedFontsKey, EnableLinksKey and BitsPerComponentKey
    /// so those three keys are specific to this class.
    /// </summary>
    public static readonly string ClassName;
    public static readonly string ShowBackground;
    public static readonly string DefaultColor;
    public static readonly string DefaultFont;
    public static readonly string PageMarginsKey;
    public static readonly string OrientationKey;
    public static readonly string ShrinkToFit;
    public static readonly string EmbedFontsKey;
    public static readonly string FontEncodingKey;
    public static readonly string FontNameKey;
    public static readonly string TitleKey;
    public static readonly string AuthorKey;
    public static readonly string EnableLinksKey;
    public static readonly string BitsPerComponentKey;
    public static readonly string SubjectKey;
    public static readonly string LineWidthKey;
    public static readonly string ImageModeKey;
    /// <summary>
    /// Built once in the static constructor and installed by Initialize through ReplaceProperties,
    /// so every instance and every Stream reassignment starts from these values.
    /// </summary>
    private static readonly SettingsStore DefaultSettings;
    public static readonly string DefaultLayer;
    public static readonly string NamePrefix;
    /// <summary>
    /// The value 3 here is also the initial headerVersion of each instance, which
    /// WriteDocumentHeader writes into the header.
    /// </summary>
    public static readonly int DefaultSpacing;
    public static readonly int DefaultIndent;
    /// <summary>
    /// Factor applied to the font size in WriteFontSelection; at 1 the size is written unchanged.
    /// </summary>
    private static readonly double FontScale;
    /// <summary>
    /// Number of entries in every gradient colour ramp. The gradient writers also print this count,
    /// and the count minus one as the top index, so the ramp length and those values always agree.
    /// </summary>
    private static readonly int GradientSteps;
    /// <summary>
    /// Invariant culture, so FormatNumber and the float arrays in WritePendingState always use '.'
    /// as the decimal mark whatever the thread culture is.
    /// </summary>
    private static readonly NumberFormatInfo NumberFormat;
    private static readonly string NumberPattern;
    /// <summary>
    /// Static and shared by every instance; when false, WriteClip(RectangleF) writes nothing.
    /// </summary>
    private static bool writeClipRectangles;
    /// <summary>
    /// Only the keys matter: IsStandardFont tests membership, and every value stored is an empty
    /// string.
    /// </summary>
    private static Dictionary<string, string> standardFonts;

    private RenderOptions5 options;
    /// <summary>
    /// The stream attached at construction. EndDocument switches back to it after WriteProlog has
    /// moved stream to a memory buffer.
    /// </summary>
    private BufferedStreamBase targetStream;
    /// <summary>
    /// Current output. It is the target stream until WriteProlog runs, and the page-content memory
    /// buffer from then on.
    /// </summary>
    private BufferedStreamBase stream;
    private ContentWriter3 writer;
    /// <summary>
    /// Built over the stream attached when Initialize runs, so the font data it writes in
    /// EndDocument goes to the target rather than to the page buffer.
    /// </summary>
    private ExportWriter exportWriter;
    private bool multiPage;
    private int pageIndex;
    private int pageCount;
    /// <summary>
    /// Set by LoadPendingState only when the stored size differs from Dimensions. It is written
    /// once by the next StartRun and then cleared through hasPendingState.
    /// </summary>
    private Dictionary<string, object> pendingState;
    private bool hasPendingState;
    /// <summary>
    /// Holds the fill and pen saved by SaveGraphicsState. The copy constructor passes along the
    /// same instance, so saves in one copy are popped in another.
    /// </summary>
    private Stack<GraphicsState2> stateStack = new Stack<GraphicsState2>();
    /// <summary>
    /// When true, the next BeginClip pops one saved state. Duplicate and CreateSubCanvas build
    /// copies with this set, so the copy closes the save they wrote.
    /// </summary>
    private bool restorePending = true;
    protected Matrix Transform2;
    /// <summary>
    /// Flips the y axis: the matrix (1,0,0,-1,0,h) maps y to h − y, so with height 800 a point at
    /// y=100 lands at 700.
    /// </summary>
    private TransformMatrix2 pageTransform;
    /// <summary>
    /// Set by SetClipBounds, which also discards clipPath; ClipTo then narrows clipPath from there.
    /// </summary>
    private Rectangle clipBounds;
    private GraphicsPath clipPath;
    private string pageName;
    /// <summary>
    /// Chosen in SetEffect, either a shared default from HandlerRegistry or a per-font
    /// CharacterMap. It is passed to ExportWriter.ResolveName every time a font name is needed.
    /// </summary>
    private IValueFormatter fontEncoder;
    /// <summary>
    /// textMode and stroking together decide how ApplyEffect ends each run and whether WriteText
    /// wraps the text in a save and restore pair.
    /// </summary>
    private bool textMode;
    private bool stroking;
    /// <summary>
    /// Both counters only increase. shadingCounter numbers gradient names, and imageCounter is
    /// shared by images and masks so the two kinds never get the same name.
    /// </summary>
    private int shadingCounter;
    private int imageCounter;
    private int headerVersion = DefaultIndent;

    /// <summary>
    /// Keys are assigned before CreateDefaultSettings runs at the DefaultSettings line, because it
    /// reads ShowBackground through ImageModeKey and LineWidthKey; moving that line earlier would
    /// store settings under null keys.
    /// </summary>
    static PdfGraphics()
    {
        ClassName = typeof(PdfGraphics).FullName;
        ShowBackground = StringTable5.Lookup(-844740068);
        DefaultColor = StringTable5.Lookup(-845046378);
        DefaultFont = StringTable5.Lookup(-845046368);
        PageMarginsKey = StringTable5.Lookup(-845046351);
        OrientationKey = StringTable5.Lookup(-845046193);
        ShrinkToFit = StringTable5.Lookup(-845046179);
        EmbedFontsKey = ClassName + StringTable5.Lookup(-845047054);
        FontEncodingKey = StringTable5.Lookup(-845045777);
        FontNameKey = StringTable5.Lookup(-845047168);
        TitleKey = StringTable5.Lookup(-845047151);
        AuthorKey = StringTable5.Lookup(-844739652);
        EnableLinksKey = ClassName + StringTable5.Lookup(-845047129);
        BitsPerComponentKey = ClassName + StringTable5.Lookup(-845047128);
        SubjectKey = StringTable5.Lookup(-845045851);
        LineWidthKey = StringTable5.Lookup(-845046971);
        ImageModeKey = StringTable5.Lookup(-845045835);
        DefaultSettings = CreateDefaultSettings();
        DefaultLayer = StringTable5.Lookup(-845046946);
        NamePrefix = StringTable5.Lookup(-845046925);
        DefaultSpacing = 2;
        DefaultIndent = 3;
        FontScale = 1d;
        GradientSteps = 64;
        NumberFormat = CultureInfo.InvariantCulture.NumberFormat;
        NumberPattern = StringTable5.Lookup(-845047028);
        writeClipRectangles = true;
        // Fills the set that IsStandardFont consults with up to 24 looked-up names; a repeated
        // name would only overwrite the same key.
        standardFonts = new Dictionary<string, string>();
        standardFonts[StringTable5.Lookup(-845047011)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845046995)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845046984)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845046831)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845046794)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845046790)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845046903)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845046874)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845046849)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044658)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044648)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044624)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845046216)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044716)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044702)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044674)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044522)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044508)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044483)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044588)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044553)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044410)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044400)] = string.Empty;
        standardFonts[StringTable5.Lookup(-845044376)] = string.Empty;
    }

    /// <summary>
    /// AttachStream must run before Initialize, because Initialize builds the ExportWriter over the
    /// stream that AttachStream sets.
    /// </summary>
    public PdfGraphics(Stream output)
    {
        AttachStream(output);
        Initialize();
    }

    /// <summary>
    /// The size goes to the base first, so the page transform built in Initialize uses this height.
    /// </summary>
    public PdfGraphics(Stream output, Size size) : base(size)
    {
        AttachStream(output);
        Initialize();
    }

    /// <summary>
    /// The chained constructor's Initialize sets multiPage to false, so it is turned on here
    /// afterwards; a count of 0 or 1 keeps single-page mode.
    /// </summary>
    public PdfGraphics(Stream output, Size size, int pages) : this(output, size)
    {
        pageCount = pages;
        if (pages > 1)
        {
            multiPage = true;
        }
    }

    /// <summary>
    /// Shares the writer, streams, export writer, pending state and state stack with the source, so
    /// output from both goes into one document. Only the two matrices are cloned, so transforms
    /// applied to the copy stay in the copy.
    /// </summary>
    protected PdfGraphics(PdfGraphics other, bool restore) : base(other)
    {
        multiPage = other.multiPage;
        restorePending = restore;
        Transform2 = other.Transform2.Clone();
        pageTransform = other.pageTransform.Clone();
        writer = other.writer;
        stream = other.stream;
        targetStream = other.targetStream;
        exportWriter = other.exportWriter;
        pageIndex = other.pageIndex;
        pendingState = other.pendingState;
        pageCount = other.pageCount;
        stateStack = other.stateStack;
    }

    /// <summary>
    /// The line width default of 0.75 is stored under a key made from a looked-up prefix plus
    /// LineWidthKey, not under LineWidthKey alone. The default orientation value stored here is the
    /// one ComputePageBounds and StartRun compare against.
    /// </summary>
    private static SettingsStore CreateDefaultSettings()
    {
        SettingsStore settings = new SettingsStore();
        settings.SetBool(ShowBackground, false);
        settings.SetColor(DefaultColor, Color.Gray);
        settings.SetString(DefaultFont, StringTable5.Lookup(-845044468));
        settings.SetEdges(PageMarginsKey, ColorConverter2.ParseEdges(StringTable5.Lookup(-845046013)));
        settings.SetString(OrientationKey, StringTable5.Lookup(-845046008));
        settings.SetBool(ShrinkToFit, true);
        settings.SetBool(EmbedFontsKey, true);
        settings.SetString(FontEncodingKey, StringTable5.Lookup(-844715431));
        settings.SetString(FontNameKey, StringTable5.Lookup(-845045961));
        settings.SetString(TitleKey, string.Empty);
        settings.SetString(AuthorKey, string.Empty);
        settings.SetBool(EnableLinksKey, false);
        settings.SetInt(BitsPerComponentKey, 8);
        settings.SetString(ImageModeKey, StringTable5.Lookup(-845047749));
        settings.SetFloat(StringTable5.Lookup(-845044456) + LineWidthKey, 0.75f);
        return settings;
    }

    /// <summary>
    /// Restores the per-page state: page index 0, a 12-point regular font, an identity transform
    /// and no pending state. It also ends any clip. pageTransform is left as it was.
    /// </summary>
    internal override void Reset()
    {
        base.Reset();
        restorePending = true;
        pageIndex = 0;
        base.SetEffect(new FontInstance(FontManager.GetInstance().CreateFont(StringTable5.Lookup(-845046216), 12f, FontStyle.Regular)));
        Transform2 = new Matrix();
        pendingState = null;
        hasPendingState = false;
        EndClip();
    }

    /// <summary>
    /// Showing runs the full Reset. Hiding repeats most of Reset but keeps pageIndex, skips
    /// EndClip, and rebuilds pageTransform from the current GetDimensions height.
    /// </summary>
    internal override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible)
        {
            Reset();
            return;
        }
        base.Reset();
        restorePending = true;
        base.SetEffect(new FontInstance(FontManager.GetInstance().CreateFont(StringTable5.Lookup(-845046216), 12f, FontStyle.Regular)));
        Transform2 = new Matrix();
        pageTransform = new TransformMatrix2(1f, 0f, 0f, -1f, 0f, (float)GetDimensions().Height);
        pendingState = null;
        hasPendingState = false;
    }

    /// <summary>
    /// Also used by the Stream setter, so reattaching a stream resets the page index, the matrices
    /// and every setting to the defaults.
    /// </summary>
    private void Initialize()
    {
        Layer = DefaultLayer;
        pageIndex = 0;
        Transform2 = new Matrix();
        pageTransform = new TransformMatrix2(1f, 0f, 0f, -1f, 0f, (float)Dimensions.Height);
        exportWriter = new ExportWriter(stream);
        multiPage = false;
        ReplaceProperties(DefaultSettings);
    }

    /// <summary>
    /// A BufferedStreamBase is used as given; any other stream is wrapped. Both fields point to the
    /// same object until WriteProlog replaces stream.
    /// </summary>
    private void AttachStream(Stream output)
    {
        if (output is BufferedStreamBase)
        {
            stream = (BufferedStreamBase)output;
        }
        else
        {
            stream = new BufferedStreamBase(output);
        }
        targetStream = stream;
    }

    internal bool IsMultiPage()
    {
        return multiPage;
    }

    internal void SetMultiPage(bool value)
    {
        multiPage = value;
    }

    /// <summary>
    /// Fits the page into the area left by the margins and centres it there. The margin's Y and
    /// Height come off the width, and X and Width come off the height. Example with size 600×800
    /// and margins X=20, Y=10, Width=30, Height=40: the available area is 550×750 and the scale is
    /// min(550/600, 750/800) ≈ 0.9167. Then left = 275+10−275 = 10, top = 375+30−366.67 ≈ 38.33,
    /// right = 560 and bottom ≈ 771.67, giving Rectangle(10, 38, 550, 734).
    /// </summary>
    private Rectangle ComputePageBounds()
    {
        Size size = GetDimensions();
        IntRect margins = (IntRect)GetResource(PageMarginsKey);
        // True when the orientation setting equals the default value that CreateDefaultSettings
        // stores. The page then keeps its own width and height; otherwise they are swapped.
        bool landscape = GetString(OrientationKey).Equals(StringTable5.Lookup(-845046008));
        double availableWidth = size.Width - margins.Y - margins.Height;
        double availableHeight = size.Height - margins.X - margins.Width;
        Size pageSize = GetDimensions();
        double contentWidth = landscape ? pageSize.Width : pageSize.Height;
        double contentHeight = landscape ? pageSize.Height : pageSize.Width;
        double scale = Math.Min(availableWidth / contentWidth, availableHeight / contentHeight);
        // With ShrinkToFit off, the scale is capped at 1 so content is never enlarged; with it on,
        // the scale may go above 1 to fill the area.
        if (!GetBool(ShrinkToFit))
        {
            scale = Math.Min(scale, 1d);
        }
        double left = availableWidth / 2d + margins.Y - scale * contentWidth / 2d;
        double top = availableHeight / 2d + margins.Width - scale * contentHeight / 2d;
        double right = left + scale * contentWidth;
        double bottom = top + scale * contentHeight;
        // Left and top are truncated while right and bottom are rounded up, so the integer box
        // always covers the fractional one.
        int x = (int)left;
        int y = (int)top;
        int rightEdge = (int)Math.Ceiling(right);
        int bottomEdge = (int)Math.Ceiling(bottom);
        return new Rectangle(x, y, rightEdge - x, bottomEdge - y);
    }

    /// <summary>
    /// The default 12-point font is set before the header is written. An IOException goes to
    /// HandleException instead of reaching the caller.
    /// </summary>
    internal override void StartDocument()
    {
        base.SetEffect(new FontInstance(FontManager.GetInstance().CreateFont(StringTable5.Lookup(-845046216), 12f, FontStyle.Regular)));
        try
        {
            WriteDocumentHeader();
        }
        catch (IOException ex)
        {
            HandleException(ex);
        }
    }

    /// <summary>
    /// The order matters. The last page is flushed into the buffer, the output switches back to the
    /// target, and the buffer is rewound. Font data is written to the target first and the page
    /// content is copied after it, so fonts come before the pages in the final stream.
    /// </summary>
    internal override void EndDocument()
    {
        try
        {
            WriteEndPage();
            BufferedStreamBase content = stream;
            stream = targetStream;
            content.Seek(0L, SeekOrigin.Begin);
            WriteFonts();
            StreamCopier.Copy(content, stream);
            content.Dispose();
            CloseStreams();
        }
        catch (IOException ex)
        {
            HandleException(ex);
        }
    }

    /// <summary>
    /// Pops at most once per pending flag. The pop needs a saved state on the shared stack;
    /// Stack.Pop throws InvalidOperationException when it is empty, and the IOException handler
    /// here does not catch that.
    /// </summary>
    internal override void BeginClip()
    {
        try
        {
            if (restorePending)
            {
                RestoreGraphicsState();
                restorePending = false;
            }
        }
        catch (IOException ex)
        {
            HandleException(ex);
        }
    }

    /// <summary>
    /// Copies the six elements in order, so (a,b,c,d,e,f) becomes m11, m12, m21, m22, dx and dy of
    /// the GDI+ matrix.
    /// </summary>
    internal static Matrix ToMatrix(TransformMatrix2 transform)
    {
        return new Matrix(transform.GetElements()[0], transform.GetElements()[1], transform.GetElements()[2], transform.GetElements()[3], transform.GetElements()[4], transform.GetElements()[5]);
    }

    /// <summary>
    /// Writes to the target stream, because WriteProlog has not yet moved output to the buffer.
    /// Single-page documents get a clip covering the whole size and a bounds line from
    /// ComputePageBounds written as x, y, x+width, y+height. Multi-page documents get a page-count
    /// line only when pageCount is positive. The header's first line has an extra suffix only for
    /// single-page documents that have RenderOptions5 set.
    /// </summary>
    internal void WriteDocumentHeader()
    {
        writer = new ContentWriter3(stream);
        if (!IsMultiPage())
        {
            Size size = GetDimensions();
            SetClipBounds(new Rectangle(0, 0, size.Width, size.Height));
        }
        writer.WriteLine(StringTable5.Lookup(-845044286) + (IsMultiPage() ? string.Empty : options == default(RenderOptions5) ? string.Empty : StringTable5.Lookup(-845044259)));
        if (IsMultiPage() && pageCount > 0)
        {
            writer.WriteLine(StringTable5.Lookup(-845044243) + pageCount.ToString());
        }
        if (!IsMultiPage())
        {
            Rectangle bounds = ComputePageBounds();
            writer.WriteLine(StringTable5.Lookup(-845044227) + bounds.X.ToString() + StringTable5.Lookup(-844756260) + bounds.Y.ToString() + StringTable5.Lookup(-844756260) + (bounds.X + bounds.Width).ToString() + StringTable5.Lookup(-844756260) + (bounds.Y + bounds.Height).ToString());
        }
        writer.WriteLine(StringTable5.Lookup(-845044329) + GetCaption());
        writer.WriteLine(StringTable5.Lookup(-845044315) + GetString(FontNameKey));
        writer.WriteLine(StringTable5.Lookup(-845044302) + GetString(TitleKey));
        writer.WriteLine(StringTable5.Lookup(-845044156) + GetString(AuthorKey));
        // The creation time is formatted with the invariant culture, so the header text does not
        // depend on the machine's locale.
        writer.WriteLine(StringTable5.Lookup(-845044140) + DateTime.Now.ToString(CultureInfo.InvariantCulture.DateTimeFormat));
        writer.WriteLine(StringTable5.Lookup(-845044115) + headerVersion.ToString());
        writer.WriteLine(StringTable5.Lookup(-845044219));
        WriteProlog();
    }

    /// <summary>
    /// The embedded prolog is copied and flushed to the target before the output is replaced by a
    /// memory-backed stream with a new writer. Everything written after this point goes to the
    /// buffer until EndDocument copies it out.
    /// </summary>
    private void WriteProlog()
    {
        writer.WriteLine(StringTable5.Lookup(-845044207));
        CopyResource(StringTable5.Lookup(-845044179), writer);
        writer.Flush();
        stream = new BufferedStreamBase(new MemoryStream());
        writer = new ContentWriter3(stream);
        writer.WriteLine(StringTable5.Lookup(-845044032));
        writer.Flush();
    }

    /// <summary>
    /// Paints the whole page in one rectangle: the DefaultColor setting (gray by default) when
    /// ShowBackground is on, otherwise white.
    /// </summary>
    internal override void Flush()
    {
        if (GetBool(ShowBackground))
        {
            SetTint(GetColor(DefaultColor));
            FillRectangleSolid(0f, 0f, GetDimensions().Width, GetDimensions().Height);
            return;
        }
        SetTint(Color.White);
        FillRectangleSolid(0f, 0f, GetDimensions().Width, GetDimensions().Height);
    }

    /// <summary>
    /// The first flush puts pending text in place before the closing lines, and the second pushes
    /// those lines into the stream before EndDocument rewinds it.
    /// </summary>
    internal void WriteEndPage()
    {
        writer.Flush();
        writer.WriteLine(StringTable5.Lookup(-845044002));
        writer.WriteLine(StringTable5.Lookup(-845084802));
        writer.Flush();
    }

    internal void CloseStreams()
    {
        stream.Close();
        writer.Close();
    }

    /// <summary>
    /// Whether fonts are embedded and which encoding is used both come from the current settings at
    /// the time EndDocument runs.
    /// </summary>
    private void WriteFonts()
    {
        exportWriter.ExportAll(GetBool(EmbedFontsKey), GetString(FontEncodingKey));
    }

    public void Finish()
    {
    }

    /// <summary>
    /// The size entry uses the same looked-up key as DefaultFont and must be an int[] with at least
    /// two values. If that size equals Dimensions, nothing is stored and any earlier pending state
    /// stays in place.
    /// </summary>
    internal void LoadPendingState(Dictionary<string, object> state)
    {
        if (state != null && state.ContainsKey(StringTable5.Lookup(-845046368)))
        {
            int[] size = (int[])state[StringTable5.Lookup(-845046368)];
            if (Dimensions != new Size(size[0], size[1]))
            {
                pendingState = state;
                hasPendingState = true;
            }
        }
    }

    /// <summary>
    /// Writes each entry as a prefixed key followed by its value. int[] and float[] values go
    /// between the same opening and closing lookups; floats use the invariant format, and any other
    /// value uses its own ToString. Entries come out in dictionary order, and clearing the flag
    /// makes each loaded state appear only once.
    /// </summary>
    internal void WritePendingState()
    {
        if (hasPendingState)
        {
            writer.Write(StringTable5.Lookup(-845084146));
            foreach (KeyValuePair<string, object> entry in pendingState)
            {
                writer.Write(StringTable5.Lookup(-844751364) + entry.Key + StringTable5.Lookup(-844756260));
                if (entry.Value is int[])
                {
                    int[] values = (int[])entry.Value;
                    writer.Write(StringTable5.Lookup(-844752421));
                    for (int i = 0; i < values.Length; i++)
                    {
                        int value = values[i];
                        writer.Write(value.ToString() + StringTable5.Lookup(-844756260));
                    }
                    writer.Write(StringTable5.Lookup(-844753667));
                }
                else if (entry.Value is float[])
                {
                    float[] values = (float[])entry.Value;
                    writer.Write(StringTable5.Lookup(-844752421));
                    for (int i = 0; i < values.Length; i++)
                    {
                        float value = values[i];
                        writer.Write(value.ToString(NumberFormat) + StringTable5.Lookup(-844756260));
                    }
                    writer.Write(StringTable5.Lookup(-844753667));
                }
                else
                {
                    writer.Write(entry.Value.ToString() + StringTable5.Lookup(-844756260));
                }
            }
            writer.WriteLine(StringTable5.Lookup(-845043986));
            hasPendingState = false;
        }
    }

    /// <summary>
    /// A generated name uses pageIndex before StartRun(float, float) increments it, so the first
    /// page built this way is named with 0. Because pageName is then non-null, the page label
    /// always takes the name branch.
    /// </summary>
    public bool StartRun(string name)
    {
        ResetDefaults();
        if (name == null)
        {
            name = StringTable5.Lookup(-845047410) + pageIndex.ToString() + StringTable5.Lookup(-845047406);
        }
        pageName = name;
        StartRun((float)Dimensions.Width, (float)Dimensions.Height);
        return true;
    }

    /// <summary>
    /// Each call advances pageIndex and resets the clip to the given size, truncated to integers.
    /// It then writes the page setup: a page marker in multi-page mode, any pending state, the
    /// size, and the margins in the order Y, Width, X, Height. The ShrinkToFit and orientation
    /// choices follow. The background is painted last, any exception from that goes to
    /// HandleException, and the result is always true.
    /// </summary>
    public bool StartRun(float width, float height)
    {
        pageIndex++;
        SetClipBounds(new Rectangle(0, 0, (int)width, (int)height));
        Size size = GetDimensions();
        IntRect margins = (IntRect)GetResource(PageMarginsKey);
        string label = pageName == null
            ? StringTable5.Lookup(-845044089) + pageIndex.ToString() + StringTable5.Lookup(-844758521)
            : StringTable5.Lookup(-844758401) + pageName + StringTable5.Lookup(-844758521);
        if (IsMultiPage())
        {
            writer.WriteLine(StringTable5.Lookup(-845044086) + label + StringTable5.Lookup(-844756260) + pageIndex.ToString());
        }
        writer.WriteLine(IsMultiPage() ? StringTable5.Lookup(-845044056) : StringTable5.Lookup(-845044069));
        WritePendingState();
        if (IsMultiPage())
        {
            writer.WriteLine(StringTable5.Lookup(-844994327));
        }
        writer.WriteLine(StringTable5.Lookup(-845043903));
        writer.WriteLine(StringTable5.Lookup(-845043876));
        writer.WriteLine(size.Width.ToString() + StringTable5.Lookup(-844756260) + size.Height.ToString() + StringTable5.Lookup(-845043854));
        writer.WriteLine(margins.Y.ToString() + StringTable5.Lookup(-844756260) + margins.Width.ToString() + StringTable5.Lookup(-844756260) + margins.X.ToString() + StringTable5.Lookup(-844756260) + margins.Height.ToString() + StringTable5.Lookup(-845043953));
        writer.WriteLine(StringTable5.Lookup(-845043939));
        writer.WriteLine(Dimensions.Width.ToString() + StringTable5.Lookup(-844756260) + Dimensions.Height.ToString() + StringTable5.Lookup(-845043927));
        writer.WriteLine(GetBool(ShrinkToFit) ? StringTable5.Lookup(-845043768) : StringTable5.Lookup(-845043910));
        writer.WriteLine(GetString(OrientationKey).Equals(StringTable5.Lookup(-845046008)) ? StringTable5.Lookup(-844998259) : StringTable5.Lookup(-844998242));
        writer.WriteLine(StringTable5.Lookup(-845043752));
        writer.WriteLine(StringTable5.Lookup(-845043721));
        writer.WriteLine(StringTable5.Lookup(-845043836));
        writer.WriteLine(StringTable5.Lookup(-845043824));
        writer.WriteLine(IsMultiPage() ? StringTable5.Lookup(-845045692) : StringTable5.Lookup(-845043787));
        writer.Flush();
        try
        {
            Flush();
        }
        catch (Exception ex)
        {
            HandleException(ex);
        }
        return true;
    }

    /// <summary>
    /// Multi-page mode writes two lines and single-page mode writes one different line.
    /// </summary>
    public void FinishLine()
    {
        if (IsMultiPage())
        {
            writer.WriteLine(StringTable5.Lookup(-845045665));
        }
        else
        {
            writer.WriteLine(StringTable5.Lookup(-845045648));
        }
        if (IsMultiPage())
        {
            writer.WriteLine(StringTable5.Lookup(-845045751));
        }
    }

    /// <summary>
    /// The depth reported to IBorderSettings is the page counter, so CopyStateFrom makes this
    /// object continue another one's page numbering.
    /// </summary>
    public int GetDepth()
    {
        return pageIndex;
    }

    public void CopyStateFrom(IBorderSettings other)
    {
        pageIndex = other.GetDepth();
    }

    internal void WriteRecordA(TransformedFont font, RecordData first, RecordData second, RecordData third, int count)
    {
    }

    internal void WriteRecordB(TransformedFont font, RecordData first, RecordData second, RecordData third, int count)
    {
    }

    /// <summary>
    /// The save is written and pushed onto the shared stack before the copy is made. The copy is
    /// built with restorePending set, so its first BeginClip pops exactly that entry.
    /// </summary>
    internal override DrawingElement Duplicate()
    {
        try
        {
            SaveGraphicsState();
        }
        catch (IOException ex)
        {
            HandleException(ex);
        }
        return new PdfGraphics(this, true);
    }

    /// <summary>
    /// Like Duplicate, but the copy is moved to (x, y) and clipped to a width × height rectangle
    /// starting at its own origin.
    /// </summary>
    internal DrawingElement CreateSubCanvas(float x, float y, float width, float height)
    {
        try
        {
            SaveGraphicsState();
        }
        catch (IOException ex)
        {
            HandleException(ex);
        }
        PdfGraphics copy = new PdfGraphics(this, true);
        copy.MoveTo(x, y);
        copy.ClipRectangle(0f, 0f, width, height);
        return copy;
    }

    /// <summary>
    /// Each call must be matched by RestoreGraphicsState, because the written marker and the stack
    /// entry are paired. DrawImage2 and WriteImageWithMask write the same marker without pushing,
    /// so they leave the stack alone.
    /// </summary>
    internal void SaveGraphicsState()
    {
        GraphicsState2 state = new GraphicsState2(Fill, OutlinePen);
        stateStack.Push(state);
        writer.WriteLine(StringTable5.Lookup(-844883810));
    }

    /// <summary>
    /// Writes the restore marker first, then brings back the fill and pen saved by the matching
    /// SaveGraphicsState.
    /// </summary>
    internal void RestoreGraphicsState()
    {
        writer.WriteLine(StringTable5.Lookup(-844883883));
        GraphicsState2 state = stateStack.Pop();
        Fill = state.GetFill();
        OutlinePen = state.GetPen();
    }

    /// <summary>
    /// For a standard font without embedding, the whole string is converted by ToOctal. Otherwise
    /// '(', ')', '\\' and '%' get a backslash in front, and i++ steps over the inserted backslash
    /// so the original character is not looked at twice. "a(b" becomes "a\(b", and a NUL character
    /// becomes '?'.
    /// </summary>
    private string EscapeText(string text)
    {
        if (!GetBool(EmbedFontsKey) && IsStandardFont(exportWriter.ResolveName((FontInstance)GetFont(), fontEncoder, GetBool(EmbedFontsKey), GetString(FontEncodingKey))))
        {
            return ToOctal(text);
        }
        StringBuilder builder = new StringBuilder(text);
        for (int i = 0; i < builder.Length; i++)
        {
            char ch = builder[i];
            if (ch == '(' || ch == ')' || ch == '\\' || ch == '%')
            {
                builder.Insert(i++, '\\');
            }
            if (ch == 0)
            {
                builder[i] = '?';
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// The outline is written and then stroked.
    /// </summary>
    internal override void DrawPath(GraphicsPath path)
    {
        WritePath(path);
        writer.WriteLine(StringTable5.Lookup(-844883875));
    }

    /// <summary>
    /// The closed flag returned by PathCoordinateWriter selects one of two fill commands.
    /// </summary>
    internal override void FillPath(GraphicsPath path)
    {
        bool closed = WritePath(path);
        writer.WriteLine(closed ? StringTable5.Lookup(-844883826) : StringTable5.Lookup(-845045723));
    }

    /// <summary>
    /// An alpha outside 0–255 becomes 255 rather than the nearest limit, so −5 and 300 both mean
    /// opaque. The bitmap goes through PNG into a RasterCanvas. A fully invisible image writes
    /// nothing, and an image without alpha is drawn directly. Otherwise a 24-bit colour bitmap and
    /// a 1-bit mask are built and written together. Any failure is rethrown with the original as
    /// the inner exception.
    /// </summary>
    internal void WriteBitmapImage(Bitmap bitmap, Matrix matrix, int alpha)
    {
        if (alpha < 0 || alpha > 255)
        {
            alpha = 255;
        }
        try
        {
            MemoryStream buffer = new MemoryStream();
            bitmap.Save(buffer, ImageFormat.Png);
            byte[] data = buffer.ToArray();
            buffer.Dispose();
            using (RasterCanvas canvas = new RasterCanvas(data))
            {
                bool hasAlpha;
                bool visible;
                canvas.AnalyzeAlpha(alpha, out hasAlpha, out visible);
                if (!visible)
                {
                    return;
                }
                if (hasAlpha)
                {
                    EncodedResult encoded = canvas.Encode(false, false);
                    if (encoded.GetAlpha() == null)
                    {
                        DrawImage2(canvas.GetBitmap(), matrix, Color.Empty);
                    }
                    else
                    {
                        // All colour bytes are copied with one Marshal.Copy, so AlignScanlines
                        // must produce rows already padded to the 24-bit bitmap's stride.
                        byte[] colorData = BitmapHelper2.AlignScanlines(encoded.GetColorData(), canvas.GetWidth(), canvas.GetHeight(), 24);
                        Bitmap image = new Bitmap(canvas.GetWidth(), canvas.GetHeight(), PixelFormat.Format24bppRgb);
                        BitmapData imageData = image.LockBits(new Rectangle(0, 0, canvas.GetWidth(), canvas.GetHeight()), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                        Marshal.Copy(colorData, 0, imageData.Scan0, colorData.Length);
                        image.UnlockBits(imageData);
                        byte[] maskData = BitmapEncoder3.CreateMask(encoded.GetAlpha(), canvas.GetWidth(), canvas.GetHeight(), false, alpha);
                        // The mask bytes are packed at one bit per pixel with each row rounded up
                        // to whole bytes, so width 13 gives 2 bytes. GDI+ pads each locked row to
                        // a multiple of 4 bytes, which is why rows are copied one by one to row ×
                        // maskBits.Stride.
                        int stride = canvas.GetWidth() / 8;
                        if (canvas.GetWidth() % 8 != 0)
                        {
                            stride++;
                        }
                        Bitmap mask = new Bitmap(canvas.GetWidth(), canvas.GetHeight(), PixelFormat.Format1bppIndexed);
                        BitmapData maskBits = mask.LockBits(new Rectangle(0, 0, canvas.GetWidth(), canvas.GetHeight()), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
                        for (int row = 0; row < canvas.GetHeight(); row++)
                        {
                            Marshal.Copy(maskData, row * stride, new IntPtr(maskBits.Scan0.ToInt64() + row * maskBits.Stride), stride);
                        }
                        mask.UnlockBits(maskBits);
                        WriteImageWithMask(image, mask, matrix);
                    }
                }
                else
                {
                    DrawImage2(bitmap, matrix, Color.Empty);
                }
            }
        }
        catch (Exception ex)
        {
            throw new Exception(StringTable5.Lookup(-845045716), ex);
        }
    }

    /// <summary>
    /// Matrix.Multiply prepends by default, so the unit image square is scaled to the point size
    /// before the caller's matrix applies. The caller's matrix object is changed in place. The save
    /// and restore markers are written without touching the state stack.
    /// </summary>
    internal override void DrawImage2(Bitmap bitmap, Matrix matrix, Color background)
    {
        bitmap = BitmapHelper2.ApplyBackground(bitmap, background);
        int width = bitmap.Width;
        int height = bitmap.Height;
        int scaledWidth = (int)UnitConverter2.ToPoints((double)width);
        int scaledHeight = (int)UnitConverter2.ToPoints((double)height);
        Matrix scale = new Matrix((float)scaledWidth, 0f, 0f, (float)scaledHeight, 0f, 0f);
        matrix.Multiply(scale);
        writer.WriteLine(StringTable5.Lookup(-844883810));
        writer.WriteLine(StringTable5.Lookup(-845045553));
        ConcatMatrix(matrix);
        WriteImageXObject(bitmap, width, height, background);
        writer.WriteLine(StringTable5.Lookup(-844883883));
    }

    /// <summary>
    /// Writes the image dictionary with the pixel width and height, then the filter name that
    /// EncodeImage picked, then the raw encoded bytes and a line break. An IOException while
    /// writing the bytes becomes a plain Exception without the original attached.
    /// </summary>
    private void WriteImageXObject(Bitmap bitmap, int width, int height, Color background)
    {
        writer.WriteLine(StringTable5.Lookup(-845084146));
        writer.WriteLine(StringTable5.Lookup(-845045536));
        writer.WriteLine(StringTable5.Lookup(-845045507) + width.ToString() + StringTable5.Lookup(-845045617) + height.ToString());
        writer.WriteLine(StringTable5.Lookup(-845045602));
        writer.WriteLine(StringTable5.Lookup(-845045580));
        writer.WriteLine(StringTable5.Lookup(-845045432) + width.ToString() + StringTable5.Lookup(-844713627) + height.ToString() + StringTable5.Lookup(-845045405));
        object[] encoded = EncodeImage(bitmap, background);
        byte[] data = (byte[])encoded[0];
        string filter = (string)encoded[1];
        writer.WriteLine(StringTable5.Lookup(-845045385) + filter + StringTable5.Lookup(-845045471));
        writer.WriteLine(StringTable5.Lookup(-845045444));
        try
        {
            writer.WriteBytes(data);
        }
        catch (IOException)
        {
            throw new Exception(StringTable5.Lookup(-845045299));
        }
        writer.WriteLine(string.Empty);
    }

    /// <summary>
    /// Depending on the ImageModeKey setting, the image is encoded as Flate only, as JPEG only, or,
    /// for the default value, both ways. In the default mode, JPEG wins only when it is under half
    /// the Flate size: with Flate at 10,000 bytes, 4,000 bytes of JPEG is chosen but 6,000 is not.
    /// The last branch needs both arrays, which only the default mode produces.
    /// </summary>
    private object[] EncodeImage(Bitmap bitmap, Color background)
    {
        string mode = GetString(ImageModeKey);
        byte[] flateData = null;
        if (mode.Equals(StringTable5.Lookup(-845045375)) || mode.Equals(StringTable5.Lookup(-845047749)))
        {
            flateData = EncodeFlate(bitmap, background);
        }
        byte[] jpegData = null;
        if (mode.Equals(StringTable5.Lookup(-845045354)) || mode.Equals(StringTable5.Lookup(-845047749)))
        {
            jpegData = EncodeJpeg(bitmap);
        }
        string filter;
        byte[] data;
        if (mode.Equals(StringTable5.Lookup(-845045375)))
        {
            filter = StringTable5.Lookup(-845047689);
            data = flateData;
        }
        else if (mode.Equals(StringTable5.Lookup(-845045354)))
        {
            filter = StringTable5.Lookup(-845045348);
            data = jpegData;
        }
        else
        {
            filter = jpegData.Length < 0.5 * flateData.Length ? StringTable5.Lookup(-845045348) : StringTable5.Lookup(-845047689);
            data = filter.Equals(StringTable5.Lookup(-845045348)) ? jpegData : flateData;
        }
        // The result is a two-element array holding the bytes and the filter name; callers cast
        // each element back.
        return new object[] { data, filter };
    }

    /// <summary>
    /// The bitmap is saved in MemoryBmp form with the background colour, a looked-up caption and
    /// level 1. The result is compressed with GzipCodecStream and written through an Ascii85Stream.
    /// The encoder is closed inside the try so its last group reaches output, and
    /// MemoryStream.ToArray still works after the stream is closed.
    /// </summary>
    private byte[] EncodeFlate(Bitmap bitmap, Color background)
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (Ascii85Stream encoder = new Ascii85Stream(output))
            {
                using (MemoryStream raw = new MemoryStream())
                {
                    SettingsStore settings = new SettingsStore();
                    settings.SetColor(ColorOptions.ColorKey, background);
                    settings.SetString(ColorOptions.CaptionKey, StringTable5.Lookup(-844690054));
                    settings.SetInt(ColorOptions.LevelKey, 1);
                    try
                    {
                        ImageCanvas.SaveImage(bitmap, ImageFormat.MemoryBmp, settings, raw);
                        raw.Flush();
                        byte[] compressed = GzipCodecStream.Compress(raw.ToArray());
                        encoder.Write(compressed, 0, compressed.Length);
                        encoder.Close();
                    }
                    catch (IOException)
                    {
                        throw new Exception(StringTable5.Lookup(-845045342));
                    }
                }
            }
            return output.ToArray();
        }
    }

    /// <summary>
    /// The JPEG goes straight into the Ascii85Stream. Leaving the using block disposes the encoder
    /// before output is read, and any failure is replaced by a generic Exception.
    /// </summary>
    private byte[] EncodeJpeg(Bitmap bitmap)
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (Ascii85Stream encoder = new Ascii85Stream(output))
            {
                try
                {
                    ImageCanvas.SaveImage(bitmap, ImageFormat.Jpeg, new SettingsStore(), encoder);
                }
                catch (Exception)
                {
                    throw new Exception(StringTable5.Lookup(-845045167));
                }
            }
            return output.ToArray();
        }
    }

    /// <summary>
    /// Used for the packed mask bits: GzipCodecStream compression, then the Ascii85Stream. output
    /// is read only after the encoder's using block has disposed it.
    /// </summary>
    private byte[] CompressAscii85(byte[] data)
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (Ascii85Stream encoder = new Ascii85Stream(output))
            {
                try
                {
                    byte[] compressed = GzipCodecStream.Compress(data);
                    encoder.Write(compressed, 0, compressed.Length);
                }
                catch (Exception)
                {
                    throw new Exception(StringTable5.Lookup(-845045227));
                }
            }
            output.Flush();
            return output.ToArray();
        }
    }

    /// <summary>
    /// Writes the image dictionary that a texture pattern paints, with the pixel size, a size line
    /// ending in two zeros, and a reference to the image resource by name.
    /// </summary>
    private void WriteImageDictionary(int width, int height, float x, float y, float tileWidth, float tileHeight, Color background, string imageName)
    {
        writer.WriteLine(StringTable5.Lookup(-845084146));
        writer.WriteLine(StringTable5.Lookup(-845045536));
        writer.WriteLine(StringTable5.Lookup(-845045507) + width.ToString() + StringTable5.Lookup(-845045617) + height.ToString());
        writer.WriteLine(StringTable5.Lookup(-845045602));
        writer.WriteLine(StringTable5.Lookup(-845045580));
        writer.WriteLine(StringTable5.Lookup(-845045432) + width.ToString() + StringTable5.Lookup(-844713627) + height.ToString() + StringTable5.Lookup(-844756260) + "0" + StringTable5.Lookup(-844756260) + "0" + StringTable5.Lookup(-844753667));
        writer.WriteLine(StringTable5.Lookup(-845045044) + imageName);
        writer.Flush();
        writer.WriteLine(StringTable5.Lookup(-845045444));
    }

    /// <summary>
    /// The same scaling and save/restore framing as DrawImage2, but the body is a colour image
    /// paired with a 1-bit mask.
    /// </summary>
    internal void WriteImageWithMask(Bitmap image, Bitmap mask, Matrix matrix)
    {
        int width = image.Width;
        int height = image.Height;
        int scaledWidth = (int)UnitConverter2.ToPoints((double)width);
        int scaledHeight = (int)UnitConverter2.ToPoints((double)height);
        Matrix scale = new Matrix((float)scaledWidth, 0f, 0f, (float)scaledHeight, 0f, 0f);
        matrix.Multiply(scale);
        writer.WriteLine(StringTable5.Lookup(-844883810));
        writer.WriteLine(StringTable5.Lookup(-845045553));
        ConcatMatrix(matrix);
        WriteMaskedImage(image, mask, width, height, false);
        writer.WriteLine(StringTable5.Lookup(-844883883));
    }

    /// <summary>
    /// Both resources are written before the dictionary, so the two names it refers to already
    /// exist. The two blocks that follow differ only in a few lookups and in which name they point
    /// to.
    /// </summary>
    private void WriteMaskedImage(Bitmap image, Bitmap mask, int width, int height, bool inline)
    {
        string imageName = WriteImageResource(image);
        string maskName = WriteMaskResource(mask, width);
        writer.WriteLine(StringTable5.Lookup(-845084146));
        writer.WriteLine(StringTable5.Lookup(-845045090));
        writer.WriteLine(StringTable5.Lookup(-845045077));
        writer.WriteLine(StringTable5.Lookup(-845045061));
        writer.WriteLine(StringTable5.Lookup(-845044927));
        writer.WriteLine(StringTable5.Lookup(-845044899) + width.ToString() + StringTable5.Lookup(-845044882) + height.ToString());
        writer.WriteLine(StringTable5.Lookup(-845044866));
        writer.WriteLine(StringTable5.Lookup(-845044973));
        writer.WriteLine(StringTable5.Lookup(-845044938) + width.ToString() + StringTable5.Lookup(-844713627) + height.ToString() + StringTable5.Lookup(-845045405));
        writer.WriteLine(StringTable5.Lookup(-845044800) + imageName);
        writer.WriteLine(StringTable5.Lookup(-845044772));
        writer.WriteLine(StringTable5.Lookup(-845044766));
        writer.WriteLine(StringTable5.Lookup(-845045061));
        writer.WriteLine(StringTable5.Lookup(-845044927));
        writer.WriteLine(StringTable5.Lookup(-845044899) + width.ToString() + StringTable5.Lookup(-845044882) + height.ToString());
        writer.WriteLine(StringTable5.Lookup(-845044750));
        writer.WriteLine(StringTable5.Lookup(-845044841));
        writer.WriteLine(StringTable5.Lookup(-845044938) + width.ToString() + StringTable5.Lookup(-844713627) + height.ToString() + StringTable5.Lookup(-845045405));
        writer.WriteLine(StringTable5.Lookup(-845044800) + maskName);
        writer.WriteLine(StringTable5.Lookup(-845044772));
        writer.WriteLine(StringTable5.Lookup(-845044830));
        writer.WriteLine(StringTable5.Lookup(-845045444));
    }

    /// <summary>
    /// Takes the next number from imageCounter, encodes the image and then disposes it, so the
    /// caller must not use the bitmap after this call. The name line comes after the data.
    /// </summary>
    private string WriteImageResource(Bitmap image)
    {
        int index = imageCounter++;
        string name = StringTable5.Lookup(-845044806) + index.ToString();
        object[] encoded = EncodeImage(image, Color.Empty);
        byte[] data = (byte[])encoded[0];
        string filter = (string)encoded[1];
        image.Dispose();
        writer.WriteLine(StringTable5.Lookup(-845042612) + filter + StringTable5.Lookup(-845042574));
        try
        {
            writer.WriteBytes(data);
        }
        catch (IOException)
        {
            throw new Exception(StringTable5.Lookup(-845045299));
        }
        writer.WriteLine(string.Empty);
        writer.WriteLine(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-845042655));
        return name;
    }

    /// <summary>
    /// Repacks the locked 1-bit rows to ceil(width/8) bytes each, so width 20 gives 3 bytes per
    /// row, and then compresses them through CompressAscii85. The mask is disposed once its bits
    /// have been copied.
    /// </summary>
    private string WriteMaskResource(Bitmap mask, int width)
    {
        int index = imageCounter++;
        string name = StringTable5.Lookup(-845044806) + index.ToString();
        int stride = width / 8;
        if (width % 8 > 0)
        {
            stride++;
        }
        byte[] bits = new byte[Math.Abs(stride * mask.Height)];
        BitmapData data = mask.LockBits(new Rectangle(0, 0, mask.Width, mask.Height), ImageLockMode.ReadOnly, mask.PixelFormat);
        for (int row = 0; row < mask.Height; row++)
        {
            Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + row * data.Stride), bits, row * stride, stride);
        }
        mask.Dispose();
        byte[] encoded = CompressAscii85(bits);
        writer.WriteLine(StringTable5.Lookup(-845042639));
        try
        {
            writer.WriteBytes(encoded);
        }
        catch (IOException)
        {
            throw new Exception(StringTable5.Lookup(-845045299));
        }
        writer.WriteLine(string.Empty);
        writer.WriteLine(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-845042655));
        return name;
    }

    /// <summary>
    /// All four text overloads widen the position to double and end in one of the two WriteText
    /// methods.
    /// </summary>
    internal void DrawText(string text, float x, float y)
    {
        DrawTextAt(text, (double)x, (double)y);
    }

    internal void DrawText(string text, float[] widths, float x, float y)
    {
        DrawTextAt(text, widths, (double)x, (double)y);
    }

    internal void DrawTextAt(string text, double x, double y)
    {
        WriteText(text, x, y);
    }

    internal void DrawTextAt(string text, float[] widths, double x, double y)
    {
        WriteText(text, widths, x, y);
    }

    /// <summary>
    /// For a gradient brush nothing happens when both brush and width already match. Otherwise the
    /// fill is replaced if the brush differs and the width is written if it differs, and the pen
    /// object is kept. Any other brush gets a new Pen.
    /// </summary>
    internal void SetStrokeBrush(Brush brush, float width)
    {
        if (brush is GradientBrushWrapper)
        {
            if (GetOutlinePen().Brush.Equals(brush) && GetOutlinePen().Width == width)
            {
                return;
            }
            if (!GetOutlinePen().Brush.Equals(brush))
            {
                SetFill(brush);
            }
            if (GetOutlinePen().Width != width)
            {
                SetPenWidth(width);
            }
            return;
        }
        SetOutlinePen(new Pen(brush, width));
    }

    /// <summary>
    /// The textMode and stroking flags stay as set until changed again; DrawTextWithStyle turns
    /// both on.
    /// </summary>
    internal void SetTextMode(bool value)
    {
        textMode = value;
    }

    internal bool IsTextMode()
    {
        return textMode;
    }

    internal void SetStroking(bool value)
    {
        stroking = value;
    }

    internal bool IsStrokingMode()
    {
        return stroking;
    }

    /// <summary>
    /// The pattern comes from a lookup and the format is invariant, so 0.5 is always written with a
    /// dot.
    /// </summary>
    protected string FormatNumber(double value)
    {
        return value.ToString(NumberPattern, NumberFormat);
    }

    /// <summary>
    /// Returns a clone, so a caller who changes the result does not change Transform2.
    /// </summary>
    internal override Matrix CreateMatrix()
    {
        return Transform2.Clone();
    }

    /// <summary>
    /// A null matrix is written as the identity. The six elements are written in GDI+ order m11,
    /// m12, m21, m22, dx, dy. ConcatMatrix writes the same values with a different closing lookup
    /// and does not accept null.
    /// </summary>
    internal override void ApplyMatrix(Matrix matrix)
    {
        base.ApplyMatrix(matrix);
        if (matrix == null)
        {
            matrix = new Matrix();
        }
        writer.WriteLine(StringTable5.Lookup(-845090167) + FormatNumber(matrix.Elements[0]) + StringTable5.Lookup(-844756260) + FormatNumber(matrix.Elements[1]) + StringTable5.Lookup(-844756260) + FormatNumber(matrix.Elements[2]) + StringTable5.Lookup(-844756260) + FormatNumber(matrix.Elements[3]) + StringTable5.Lookup(-844756260) + FormatNumber(matrix.Elements[4]) + StringTable5.Lookup(-844756260) + FormatNumber(matrix.Elements[5]) + StringTable5.Lookup(-845042552));
    }

    internal override void ConcatMatrix(Matrix matrix)
    {
        base.ApplyMatrix(matrix);
        writer.WriteLine(StringTable5.Lookup(-845090167) + FormatNumber(matrix.Elements[0]) + StringTable5.Lookup(-844756260) + FormatNumber(matrix.Elements[1]) + StringTable5.Lookup(-844756260) + FormatNumber(matrix.Elements[2]) + StringTable5.Lookup(-844756260) + FormatNumber(matrix.Elements[3]) + StringTable5.Lookup(-844756260) + FormatNumber(matrix.Elements[4]) + StringTable5.Lookup(-844756260) + FormatNumber(matrix.Elements[5]) + StringTable5.Lookup(-845042365));
    }

    internal override void MoveTo(double x, double y)
    {
        base.MoveTo(x, y);
        writer.WriteLine(FormatNumber(x) + StringTable5.Lookup(-844756260) + FormatNumber(y) + StringTable5.Lookup(-844713688));
    }

    /// <summary>
    /// The angle is converted from radians to degrees with 180/π, so π/2 is written as 90.
    /// </summary>
    internal override void Rotate(double angle)
    {
        writer.WriteLine(FormatNumber((float)(angle * 57.29577951308232)) + StringTable5.Lookup(-845042349));
    }

    /// <summary>
    /// Unlike MoveTo, this writes only the coordinates and does not call the base.
    /// </summary>
    internal override void LineTo(double x, double y)
    {
        writer.WriteLine(FormatNumber(x) + StringTable5.Lookup(-844756260) + FormatNumber(y) + StringTable5.Lookup(-845042331));
    }

    /// <summary>
    /// The y value comes before x in the written line.
    /// </summary>
    internal override void WriteOffset(double x, double y)
    {
        writer.WriteLine(StringTable5.Lookup(-845042328) + FormatNumber(y) + StringTable5.Lookup(-844756260) + FormatNumber(x) + StringTable5.Lookup(-845042309));
    }

    internal void ApplyMatrixNoOp(Matrix matrix)
    {
    }

    /// <summary>
    /// Works on a clone, so the caller's path is unchanged; a null path stays null.
    /// </summary>
    private GraphicsPath TransformPath(Matrix matrix, GraphicsPath path)
    {
        if (path == null)
        {
            return null;
        }
        GraphicsPath result = (GraphicsPath)path.Clone();
        result.Transform(matrix);
        return result;
    }

    private GraphicsPath TransformPath(GraphicsPath path)
    {
        return TransformPath(CreateMatrix(), path);
    }

    /// <summary>
    /// Drops any tracked clip path, so ClipTo starts again from no path.
    /// </summary>
    internal void SetClipBounds(Rectangle bounds)
    {
        clipBounds = bounds;
        clipPath = null;
    }

    /// <summary>
    /// The tracked clip is only approximated. Intersecting two clips keeps the intersection of
    /// their bounding rectangles, so bounds 0,0,100,100 with 50,50,100,100 gives the rectangle
    /// 50,50,50,50. A null path clears the tracked clip and writes nothing. The untransformed path
    /// is what gets written.
    /// </summary>
    internal void ClipTo(GraphicsPath path)
    {
        GraphicsPath transformed = TransformPath(path);
        if (clipPath != null)
        {
            if (transformed != null)
            {
                RectangleF bounds = clipPath.GetBounds();
                bounds.Intersect(transformed.GetBounds());
                clipPath = new GraphicsPath();
                clipPath.AddRectangle(bounds);
            }
            else
            {
                clipPath = null;
            }
        }
        else
        {
            clipPath = transformed != null ? (GraphicsPath)transformed.Clone() : null;
        }
        WriteClip(path);
    }

    /// <summary>
    /// Both flags stay on after the call, so later text is also drawn in text mode with stroking.
    /// </summary>
    internal void DrawTextWithStyle(string text, float x, float y)
    {
        textMode = true;
        stroking = true;
        DrawText(text, x, y);
    }

    /// <summary>
    /// AddPath goes through ClipTo, and then a new path is started.
    /// </summary>
    internal void FillPath2(GraphicsPath path)
    {
        AddPath(path);
        BeginPath();
    }

    internal override void AddPath(GraphicsPath path)
    {
        ClipTo(path);
    }

    /// <summary>
    /// An empty rectangle writes nothing, and so does any call while the static writeClipRectangles
    /// flag is off.
    /// </summary>
    internal void WriteClip(RectangleF rect)
    {
        if (rect.IsEmpty)
        {
            return;
        }
        if (writeClipRectangles)
        {
            writer.WriteLine(FormatNumber(rect.X) + StringTable5.Lookup(-844756260) + FormatNumber(rect.Y) + StringTable5.Lookup(-844756260) + FormatNumber(rect.Width) + StringTable5.Lookup(-844756260) + FormatNumber(rect.Height) + StringTable5.Lookup(-845042401));
        }
    }

    internal void WriteClip(GraphicsPath path)
    {
        if (path == null)
        {
            return;
        }
        bool closed = WritePath(path);
        writer.WriteLine(closed ? StringTable5.Lookup(-845042395) : StringTable5.Lookup(-844883843));
    }

    /// <summary>
    /// Uses a winding-fill rectangle path, so the clip goes through the same tracking as any other
    /// path.
    /// </summary>
    internal void ClipRectangle(float x, float y, float width, float height)
    {
        GraphicsPath path = new GraphicsPath(FillMode.Winding);
        path.AddRectangle(new RectangleF(x, y, width, height));
        ClipTo(path);
    }

    /// <summary>
    /// Every path starts with the begin line. The return value tells whether PathCoordinateWriter
    /// closed the path, and callers use it to choose their closing command.
    /// </summary>
    private bool WritePath(GraphicsPath path)
    {
        BeginPath();
        return new PathCoordinateWriter(writer, true, false).Write(path);
    }

    internal void BeginPath()
    {
        writer.WriteLine(StringTable5.Lookup(-845042388));
    }

    /// <summary>
    /// Writes out the current fill, clip, transform and pen again. Fill and pen are cleared and
    /// then passed back through their setters. The clip is replayed before Transform2 is reset, and
    /// ApplyMatrix then writes the saved matrix.
    /// </summary>
    protected void ResetDrawingState()
    {
        Brush fill = base.GetFill();
        Fill = null;
        SetFill(fill);
        GraphicsPath clip = clipPath;
        AddPath(clip);
        Matrix transform = Transform2;
        Transform2 = new Matrix();
        ApplyMatrix(transform);
        Pen pen = GetOutlinePen();
        OutlinePen = null;
        SetOutlinePen(pen);
    }

    internal override void SetPenWidth(float width)
    {
        writer.WriteLine(FormatNumber(width) + StringTable5.Lookup(-845042370));
    }

    /// <summary>
    /// Flat and any unlisted cap share the last command.
    /// </summary>
    internal override void SetLineCap(LineCap cap)
    {
        switch (cap)
        {
            case LineCap.Round:
                writer.WriteLine(StringTable5.Lookup(-845042235));
                return;
            case LineCap.Square:
                writer.WriteLine(StringTable5.Lookup(-845042229));
                return;
            case LineCap.Flat:
            default:
                writer.WriteLine(StringTable5.Lookup(-845042223));
                return;
        }
    }

    /// <summary>
    /// Bevel, MiterClipped and any unlisted join share the last command.
    /// </summary>
    internal override void SetLineJoin(LineJoin join)
    {
        switch (join)
        {
            case LineJoin.Miter:
                writer.WriteLine(StringTable5.Lookup(-845042201));
                return;
            case LineJoin.Round:
                writer.WriteLine(StringTable5.Lookup(-845042195));
                return;
            case LineJoin.Bevel:
            case LineJoin.MiterClipped:
            default:
                writer.WriteLine(StringTable5.Lookup(-845042189));
                return;
        }
    }

    internal override void SetMiterLimit(float limit)
    {
        writer.WriteLine(FormatNumber(limit) + StringTable5.Lookup(-845042183));
    }

    /// <summary>
    /// The pattern is in pen-width units: even entries are dashes and odd entries are gaps. A round
    /// cap shortens each dash by the width and lengthens each gap by it, so [3,1] at width 2
    /// becomes 4 and 4. A zero dash becomes width/100, so [0,2] at width 2 flat gives 0.02 and 4.
    /// The offset is written unscaled.
    /// </summary>
    internal override void SetDashPattern(double[] pattern, double offset, DashCap cap, float width)
    {
        float[] dashes = new float[pattern.Length];
        float capAdjust = 0f;
        if (cap == DashCap.Round)
        {
            capAdjust = width;
        }
        for (int i = 0; i < pattern.Length; i++)
        {
            if (i % 2 == 0)
            {
                dashes[i] = (float)pattern[i] * width - capAdjust;
                if (pattern[i] == 0d)
                {
                    dashes[i] = width / 100f;
                }
            }
            else
            {
                dashes[i] = (float)pattern[i] * width + capAdjust;
            }
        }
        writer.Write(StringTable5.Lookup(-845090167));
        for (int i = 0; i < dashes.Length; i++)
        {
            writer.Write(FormatNumber(dashes[i]) + StringTable5.Lookup(-844756260));
        }
        writer.WriteLine(StringTable5.Lookup(-845068394) + FormatNumber(offset) + StringTable5.Lookup(-845042304));
    }

    /// <summary>
    /// Solid brushes are always written as a non-stroking colour.
    /// </summary>
    internal override void ApplyBrush(SolidBrush brush)
    {
        WriteColor(brush.Color, false);
    }

    /// <summary>
    /// A wrapped brush that is neither linear nor path gradient is passed over without output.
    /// </summary>
    internal override void ApplyBrush(GradientBrushWrapper brush)
    {
        if (brush.GetBrush() is LinearGradientBrush)
        {
            ApplyBrush((LinearGradientBrush)brush.GetBrush(), brush.GetWrapMode(), brush.GetBounds());
            return;
        }
        if (brush.GetBrush() is PathGradientBrush)
        {
            ApplyBrush((PathGradientBrush)brush.GetBrush(), brush.GetWrapMode(), brush.GetBounds());
        }
    }

    internal override void ApplyBrush(LinearGradientBrush brush)
    {
        ApplyBrush(brush, WrapMode.Clamp, brush.Rectangle);
    }

    /// <summary>
    /// GDI+ throws ArgumentException when a linear brush has no preset colours, so the catch builds
    /// stops from LinearColors instead. With no Blend, or a single factor, the two end colours sit
    /// at 0 and 1. Otherwise each blend factor gives start + factor × (end − start) per channel;
    /// for example red 0→200 with factor 0.5 gives 100. Colours built this way are opaque.
    /// </summary>
    internal void ApplyBrush(LinearGradientBrush brush, WrapMode wrapMode, RectangleF bounds)
    {
        float[] positions = null;
        Color[] colors = null;
        try
        {
            positions = brush.InterpolationColors.Positions;
            colors = brush.InterpolationColors.Colors;
        }
        catch (ArgumentException)
        {
            if (brush.LinearColors != null && (brush.Blend == null || brush.Blend.Factors.Length == 1))
            {
                positions = new float[] { 0f, 1f };
                colors = brush.LinearColors;
            }
            else if (brush.LinearColors != null && brush.Blend != null && brush.Blend.Factors.Length > 1)
            {
                positions = brush.Blend.Positions;
                float[] factors = brush.Blend.Factors;
                colors = new Color[brush.Blend.Factors.Length];
                float redStep = (brush.LinearColors[1].R - brush.LinearColors[0].R) / 255f;
                float greenStep = (brush.LinearColors[1].G - brush.LinearColors[0].G) / 255f;
                float blueStep = (brush.LinearColors[1].B - brush.LinearColors[0].B) / 255f;
                for (int i = 0; i < colors.Length; i++)
                {
                    Color color = Color.FromArgb(brush.LinearColors[0].R + (int)(factors[i] * redStep * 255f), brush.LinearColors[0].G + (int)(factors[i] * greenStep * 255f), brush.LinearColors[0].B + (int)(factors[i] * blueStep * 255f));
                    colors[i] = color;
                }
            }
        }
        Color[] ramp = BuildColorRamp(positions, colors, GradientSteps);
        byte[] rampData = EncodeColors(ramp);
        float[] elements = brush.Transform.Elements;
        int index = shadingCounter++;
        string name = StringTable5.Lookup(-845042281) + index.ToString();
        // A clamped gradient saves the state and is written inline. Other wrap modes define it
        // under the generated name so it can be painted as a tile.
        if (wrapMode.Equals(WrapMode.Clamp))
        {
            SaveGraphicsState();
            writer.WriteLine(StringTable5.Lookup(-845084146));
        }
        else
        {
            writer.WriteLine(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-845042276));
        }
        writer.WriteLine(StringTable5.Lookup(-845042270));
        writer.WriteLine(StringTable5.Lookup(-845086787));
        writer.WriteLine(StringTable5.Lookup(-845042243));
        writer.WriteLine(StringTable5.Lookup(-845042091));
        // The shading runs along the unit x axis, from (0,0) to (1,0). The brush transform written
        // later maps that axis onto the brush.
        writer.WriteLine(StringTable5.Lookup(-845042072) + "0" + StringTable5.Lookup(-844756260) + "0" + StringTable5.Lookup(-844756260) + "1" + StringTable5.Lookup(-844756260) + "0" + StringTable5.Lookup(-844753667));
        writer.WriteLine(StringTable5.Lookup(-845088663));
        writer.WriteLine(StringTable5.Lookup(-845042056));
        writer.WriteLine(StringTable5.Lookup(-845042145));
        writer.WriteLine(StringTable5.Lookup(-845042133));
        writer.WriteLine(StringTable5.Lookup(-845041984));
        writer.Write(StringTable5.Lookup(-845041967));
        writer.WriteBytes(rampData);
        writer.Flush();
        writer.WriteLine(StringTable5.Lookup(-845041940));
        // The ramp size is written as GradientSteps and its top index as GradientSteps − 1, so the
        // 64-entry table is addressed as 0 to 63.
        writer.WriteLine(StringTable5.Lookup(-845042043) + GradientSteps.ToString() + StringTable5.Lookup(-844753667));
        writer.WriteLine(StringTable5.Lookup(-845042025) + (GradientSteps - 1).ToString() + StringTable5.Lookup(-844753667));
        writer.WriteLine(StringTable5.Lookup(-845045580));
        writer.WriteLine(StringTable5.Lookup(-845089176));
        if (wrapMode.Equals(WrapMode.Clamp))
        {
            writer.WriteLine(StringTable5.Lookup(-845042011));
            writer.WriteLine(StringTable5.Lookup(-845089176));
            writer.WriteLine(StringTable5.Lookup(-845089176));
            writer.WriteLine(StringTable5.Lookup(-844752421) + FormatNumber(elements[0]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[1]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[2]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[3]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[4]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[5]) + StringTable5.Lookup(-845041989));
            return;
        }
        writer.WriteLine(StringTable5.Lookup(-845041830));
        writer.WriteLine(StringTable5.Lookup(-845089176));
        writer.WriteLine(StringTable5.Lookup(-844712323));
        // The tile uses the absolute brush rectangle size, so a brush with a negative width still
        // gets a positive tile.
        string width = FormatNumber(Math.Abs(brush.Rectangle.Width));
        string height = FormatNumber(Math.Abs(brush.Rectangle.Height));
        writer.WriteLine(StringTable5.Lookup(-845084146));
        writer.WriteLine(StringTable5.Lookup(-845041794));
        writer.WriteLine(StringTable5.Lookup(-845041911));
        writer.WriteLine(StringTable5.Lookup(-845041882));
        writer.WriteLine(StringTable5.Lookup(-845041870) + "0" + StringTable5.Lookup(-844756260) + "0" + StringTable5.Lookup(-844756260) + width + StringTable5.Lookup(-844756260) + height + StringTable5.Lookup(-844753667));
        writer.WriteLine(StringTable5.Lookup(-845041724) + width);
        writer.WriteLine(StringTable5.Lookup(-845041706) + height);
        writer.WriteLine(StringTable5.Lookup(-845041704));
        writer.WriteLine(StringTable5.Lookup(-844883810));
        writer.WriteLine(name + StringTable5.Lookup(-845041675) + FormatNumber(elements[0]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[1]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[2]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[3]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[4]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[5]) + StringTable5.Lookup(-845041989));
        writer.WriteLine("0" + StringTable5.Lookup(-844756260) + "0" + StringTable5.Lookup(-844756260) + width + StringTable5.Lookup(-844756260) + height + StringTable5.Lookup(-845041668));
        writer.WriteLine(StringTable5.Lookup(-845041780));
        writer.WriteLine(StringTable5.Lookup(-845089176));
        writer.WriteLine(StringTable5.Lookup(-845041761));
    }

    internal override void ApplyBrush(PathGradientBrush brush)
    {
        ApplyBrush(brush, WrapMode.Clamp, brush.Rectangle);
    }

    /// <summary>
    /// Needs the brush to carry preset interpolation colours. The tile is a square of side
    /// bounds.Width.
    /// </summary>
    internal void ApplyBrush(PathGradientBrush brush, WrapMode wrapMode, RectangleF bounds)
    {
        float radius = (float)bounds.Width / 2f;
        Color[] colors = brush.InterpolationColors.Colors;
        float[] positions = brush.InterpolationColors.Positions;
        Color[] ramp = BuildColorRamp(positions, colors, GradientSteps);
        byte[] rampData = EncodeColors(ramp);
        float[] elements = brush.Transform.Elements;
        int index = shadingCounter++;
        string name = StringTable5.Lookup(-845042281) + index.ToString();
        if (wrapMode.Equals(WrapMode.Clamp))
        {
            SaveGraphicsState();
            writer.WriteLine(StringTable5.Lookup(-845084146));
        }
        else
        {
            writer.WriteLine(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-845042276));
        }
        writer.WriteLine(StringTable5.Lookup(-845042270));
        writer.WriteLine(StringTable5.Lookup(-845086787));
        writer.WriteLine(StringTable5.Lookup(-845041733));
        writer.WriteLine(StringTable5.Lookup(-845042091));
        // Two circles centred at (0.5, 0.5) in unit space, with radius 0 and 0.5, so the colour
        // runs outward from the centre to the edge of the unit square.
        writer.WriteLine(StringTable5.Lookup(-845042072) + FormatNumber(0.5) + StringTable5.Lookup(-844756260) + FormatNumber(0.5) + StringTable5.Lookup(-844756260) + FormatNumber(0d) + StringTable5.Lookup(-844756260) + FormatNumber(0.5) + StringTable5.Lookup(-844756260) + FormatNumber(0.5) + StringTable5.Lookup(-844756260) + FormatNumber(0.5) + StringTable5.Lookup(-844753667));
        writer.WriteLine(StringTable5.Lookup(-845088663));
        writer.WriteLine(StringTable5.Lookup(-845042056));
        writer.WriteLine(StringTable5.Lookup(-845042145));
        writer.WriteLine(StringTable5.Lookup(-845042133));
        writer.WriteLine(StringTable5.Lookup(-845041984));
        writer.Write(StringTable5.Lookup(-845041967));
        writer.WriteBytes(rampData);
        writer.Flush();
        writer.WriteLine(StringTable5.Lookup(-845041940));
        writer.WriteLine(StringTable5.Lookup(-845042043) + GradientSteps.ToString() + StringTable5.Lookup(-844753667));
        writer.WriteLine(StringTable5.Lookup(-845042025) + (GradientSteps - 1).ToString() + StringTable5.Lookup(-844753667));
        writer.WriteLine(StringTable5.Lookup(-845045580));
        writer.WriteLine(StringTable5.Lookup(-845089176));
        if (wrapMode.Equals(WrapMode.Clamp))
        {
            writer.WriteLine(StringTable5.Lookup(-845042011));
            writer.WriteLine(StringTable5.Lookup(-845089176));
            writer.WriteLine(StringTable5.Lookup(-845089176));
            writer.WriteLine(StringTable5.Lookup(-844752421) + FormatNumber(elements[0]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[1]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[2]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[3]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[4]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[5]) + StringTable5.Lookup(-845041989));
            return;
        }
        writer.WriteLine(StringTable5.Lookup(-845041830));
        writer.WriteLine(StringTable5.Lookup(-845089176));
        writer.WriteLine(StringTable5.Lookup(-844712323));
        float width = radius * 2f;
        float height = radius * 2f;
        writer.WriteLine(StringTable5.Lookup(-845084146));
        writer.WriteLine(StringTable5.Lookup(-845041794));
        writer.WriteLine(StringTable5.Lookup(-845041911));
        writer.WriteLine(StringTable5.Lookup(-845041882));
        writer.WriteLine(StringTable5.Lookup(-845041870) + "0" + StringTable5.Lookup(-844756260) + "0" + StringTable5.Lookup(-844756260) + FormatNumber(width) + StringTable5.Lookup(-844756260) + FormatNumber(height) + StringTable5.Lookup(-844753667));
        writer.WriteLine(StringTable5.Lookup(-845041724) + FormatNumber(width));
        writer.WriteLine(StringTable5.Lookup(-845041706) + FormatNumber(height));
        writer.WriteLine(StringTable5.Lookup(-845041704));
        writer.WriteLine(StringTable5.Lookup(-844883810));
        writer.WriteLine(name + StringTable5.Lookup(-845041675) + FormatNumber(elements[0]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[1]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[2]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[3]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[4]) + StringTable5.Lookup(-844756260) + FormatNumber(elements[5]) + StringTable5.Lookup(-845041989));
        writer.WriteLine("0" + StringTable5.Lookup(-844756260) + "0" + StringTable5.Lookup(-844756260) + FormatNumber(width) + StringTable5.Lookup(-844756260) + FormatNumber(height) + StringTable5.Lookup(-845041668));
        writer.WriteLine(StringTable5.Lookup(-845041780));
        writer.WriteLine(StringTable5.Lookup(-845089176));
        writer.WriteLine(StringTable5.Lookup(-845041761));
    }

    /// <summary>
    /// The tile size is the image size times the transform's scale terms, and its origin is the
    /// transform's offset. A 16×16 image with scale 2 and offset (5,7) gives a box from 5,7 to
    /// 37,39 with 32-unit steps. The width and height are read before WriteImageResource disposes
    /// the image.
    /// </summary>
    internal override void ApplyBrush(TextureBrush brush)
    {
        Bitmap image = (Bitmap)brush.Image;
        int width = image.Width;
        int height = image.Height;
        float offsetX = brush.Transform.Elements[4];
        float offsetY = brush.Transform.Elements[5];
        float tileWidth = image.Width * brush.Transform.Elements[0];
        float tileHeight = image.Height * brush.Transform.Elements[3];
        string imageName = WriteImageResource(image);
        writer.WriteLine(StringTable5.Lookup(-845084146));
        writer.WriteLine(StringTable5.Lookup(-845041794));
        writer.WriteLine(StringTable5.Lookup(-845041911));
        writer.WriteLine(StringTable5.Lookup(-845041882));
        writer.WriteLine(StringTable5.Lookup(-845041870) + FormatNumber(offsetX) + StringTable5.Lookup(-844756260) + FormatNumber(offsetY) + StringTable5.Lookup(-844756260) + FormatNumber(offsetX + Math.Abs(tileWidth)) + StringTable5.Lookup(-844756260) + FormatNumber(offsetY + Math.Abs(tileHeight)) + StringTable5.Lookup(-844753667));
        writer.WriteLine(StringTable5.Lookup(-845041724) + FormatNumber(Math.Abs(tileWidth)));
        writer.WriteLine(StringTable5.Lookup(-845041706) + FormatNumber(Math.Abs(tileHeight)));
        writer.WriteLine(StringTable5.Lookup(-845043629));
        writer.WriteLine(StringTable5.Lookup(-844751017));
        writer.WriteLine(StringTable5.Lookup(-845102153));
        writer.WriteLine(StringTable5.Lookup(-845045553));
        // A negative scale flips the tile, so the start moves to the absolute tile size: a
        // tileWidth of −32 starts x at 32.
        float x = offsetX;
        if (tileWidth < 0f)
        {
            x = -tileWidth;
        }
        float y = offsetY;
        if (tileHeight < 0f)
        {
            y = -tileHeight;
        }
        writer.WriteLine(FormatNumber(x) + StringTable5.Lookup(-844756260) + FormatNumber(y) + StringTable5.Lookup(-844713688));
        writer.WriteLine(FormatNumber(tileWidth) + StringTable5.Lookup(-844756260) + FormatNumber(tileHeight) + StringTable5.Lookup(-845042331));
        WriteImageDictionary(width, height, offsetX, offsetY, tileWidth, tileHeight, Color.Empty, imageName);
        image.Dispose();
        writer.WriteLine(StringTable5.Lookup(-844711993));
        writer.WriteLine(StringTable5.Lookup(-845041780));
        writer.WriteLine(StringTable5.Lookup(-845089176));
        writer.WriteLine(StringTable5.Lookup(-845043614));
        writer.Flush();
        writer.WriteLine(StringTable5.Lookup(-845043591));
    }

    /// <summary>
    /// The hatch is drawn as a bitmap and painted as a tiled TextureBrush with an identity
    /// transform. Any failure is rethrown with the original as the inner exception.
    /// </summary>
    internal override void ApplyBrush(HatchBrush brush)
    {
        byte[] pattern = HatchPatternSource.CreatePattern(brush);
        try
        {
            using (MemoryStream buffer = new MemoryStream(pattern))
            {
                using (Bitmap bitmap = new Bitmap(buffer))
                {
                    using (TextureBrush texture = new TextureBrush(bitmap, WrapMode.Tile))
                    {
                        texture.Transform = new Matrix(1f, 0f, 0f, 1f, 0f, 0f);
                        ApplyBrush(texture);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            throw new Exception(StringTable5.Lookup(-844714327), ex);
        }
    }

    /// <summary>
    /// Brush types without their own overload are reported by name through ReportError and produce
    /// no output.
    /// </summary>
    internal override void ApplyBrush(Brush brush)
    {
        ReportError(GetType().Name + StringTable5.Lookup(-845043704) + brush.GetType().Name);
    }

    /// <summary>
    /// Acts only when the family changes or no font is registered yet, so changing only the size
    /// within the same family does nothing once an entry exists. A registered font is reused at the
    /// requested size. A new font is set up at 1 point with its y axis mirrored, the same flip that
    /// pageTransform uses. An encoder is attached to it, cached in HandlerRegistry when the font
    /// reports languages.
    /// </summary>
    internal override void SetEffect(ClipRegion2 font)
    {
        if (!font.GetFont().GetFamily().Equals(CurrentFont.GetFont().GetFamily()) || exportWriter.GetEntries().Count == 0)
        {
            FontInstance existing = exportWriter.FindExisting((FontInstance)font);
            if (existing != null)
            {
                if (existing.GetFont().GetSize() != font.GetFont().GetSize())
                {
                    existing = (FontInstance)existing.DeriveWithSize(font.GetFont().GetSize());
                }
                // When the embedded flag differs from the current font's, the reused font is
                // rebuilt at its original size and the new font's embedded flag is passed to
                // SetBold.
                if (((FontInstance)GetFont()).IsEmbedded() != ((FontInstance)font).IsEmbedded())
                {
                    existing = (FontInstance)existing.DeriveWithOriginalSize();
                    existing.SetBold(((FontInstance)font).IsEmbedded());
                }
                base.SetEffect(existing);
                return;
            }
            base.SetEffect(font);
            if (font.BaseFont() != null && font.BaseFont().Size != 1f)
            {
                TransformedFont handle = ((FontInstance)font).GetFontHandle().CloneAtCurrentSize();
                handle.SetFont(new Font(font.BaseFont().FontFamily, 1f, font.BaseFont().Style));
                base.SetEffect(new FontInstance(handle));
            }
            ((FontInstance)base.GetFont()).GetFontHandle().GetTransform().Multiply(new Matrix(1f, 0f, 0f, -1f, 0f, 0f));
            // The default encoder is used unless the font lists languages. In that case a
            // CharacterMap keyed by ExportWriter.BuildKey2 is built once, registered, and then
            // shared.
            fontEncoder = HandlerRegistry.GetInstance().Get(StringTable5.Lookup(-844715643));
            string[] languages = GetFont().GetLanguages();
            if (languages != null)
            {
                string key = ExportWriter.BuildKey2((FontInstance)font);
                if (HandlerRegistry.GetInstance().Contains(key))
                {
                    fontEncoder = HandlerRegistry.GetInstance().Get(key);
                    return;
                }
                Dictionary<string, CodeMapping> mappings = GetFont().GetCodeMappings();
                fontEncoder = new CharacterMap(languages, mappings, key, false);
                HandlerRegistry.GetInstance().Register(key, fontEncoder);
            }
        }
    }

    internal override void WriteComment(string text)
    {
        writer.WriteLine(StringTable5.Lookup(-845096836) + text);
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-845043655);
    }

    /// <summary>
    /// Each character becomes two bytes. The high byte is always a three-digit octal escape. The
    /// low byte stays literal when it is 32–126 and not '\\', '%', '(' or ')'. 'A' becomes \000A,
    /// '(' becomes \000\050, and U+263A becomes \046:.
    /// </summary>
    private string ToOctal(string text)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            int low = ch & 255;
            int high = (ch & 65280) >> 8;
            string lowOctal = Convert.ToString(low, 8);
            string highOctal = Convert.ToString(high, 8);
            builder.Append('\\');
            for (int j = 0; j < 3 - highOctal.Length; j++)
            {
                builder.Append('0');
            }
            builder.Append(highOctal);
            if (low < 32 || low > 126 || low == 92 || low == 37 || low == 40 || low == 41)
            {
                builder.Append('\\');
                for (int j = 0; j < 3 - lowOctal.Length; j++)
                {
                    builder.Append('0');
                }
                builder.Append(lowOctal);
            }
            else
            {
                builder.Append((char)low);
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// The name comes from the current font and its encoder, while the size comes from the font
    /// passed in, times FontScale.
    /// </summary>
    private void WriteFontSelection(ClipRegion2 font)
    {
        string name = exportWriter.ResolveName((FontInstance)GetFont(), fontEncoder, GetBool(EmbedFontsKey), GetString(FontEncodingKey));
        writer.WriteLine(StringTable5.Lookup(-844751364) + name + StringTable5.Lookup(-845043510) + FormatNumber(font.GetFont().GetSize() * FontScale) + StringTable5.Lookup(-845043495));
    }

    /// <summary>
    /// The characters are recorded on the font for export before anything is written. Each run then
    /// gets its own show command. In text mode the run line includes "true" or "false" for
    /// stroking, and a run that is not stroked also gets the same line DrawPath writes. A closing
    /// line follows all runs when stroking is on.
    /// </summary>
    internal override void ApplyEffect(ClipRegion2 font, string text)
    {
        ((FontInstance)font).AddCharacters(text);
        WriteFontSelection(font);
        foreach (string run in SplitTextRuns(text))
        {
            if (textMode)
            {
                writer.Write(StringTable5.Lookup(-844758401));
                WriteTextChunk(run);
                writer.WriteLine(string.Concat(StringTable5.Lookup(-845043472), stroking.ToString().ToLower(), StringTable5.Lookup(-845043577)));
                if (!stroking)
                {
                    writer.WriteLine(StringTable5.Lookup(-844883875));
                }
            }
            else
            {
                writer.Write(StringTable5.Lookup(-844758401));
                WriteTextChunk(run);
                writer.WriteLine(StringTable5.Lookup(-845043561));
            }
        }
        if (stroking)
        {
            writer.WriteLine(StringTable5.Lookup(-844737006));
        }
    }

    /// <summary>
    /// Runs from SplitTextRuns are uniform, so the first character decides whether the text is
    /// written as Unicode. After ToOctal the first character is always a backslash, so only the
    /// escaping path can reach the Unicode write.
    /// </summary>
    internal void WriteTextChunk(string text)
    {
        text = EscapeText(text);
        if (text.Length > 0)
        {
            if (text[0] > 255)
            {
                writer.WriteUnicode(text);
                return;
            }
        }
        writer.Write(text);
    }

    internal static string[] SplitTextRuns(string text)
    {
        List<string> runs = new List<string>();
        StringBuilder builder = new StringBuilder();
        bool wide = false;
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (ch > 255)
            {
                if (!wide)
                {
                    if (builder.Length > 0)
                    {
                        runs.Add(builder.ToString());
                        builder = new StringBuilder();
                    }
                    wide = true;
                }
                builder.Append(ch);
            }
            else
            {
                if (wide)
                {
                    runs.Add(builder.ToString());
                    builder = new StringBuilder();
                    wide = false;
                }
                builder.Append(ch);
            }
        }
        runs.Add(builder.ToString());
        return runs.ToArray();
    }

    internal void ApplyEffect(ClipRegion2 font, string text, float[] widths)
    {
        if (widths.Length != text.Length || textMode)
        {
            ApplyEffect(font, text);
            return;
        }
        ((FontInstance)font).AddCharacters(text);
        WriteFontSelection(font);
        int offset = 0;
        foreach (string run in SplitTextRuns(text))
        {
            writer.Write(StringTable5.Lookup(-844758401));
            WriteTextChunk(run);
            writer.Write(StringTable5.Lookup(-845043558));
            for (int k = 0; k < run.Length; k++)
            {
                writer.Write(string.Concat(FormatNumber(widths[offset + k]), StringTable5.Lookup(-844756260)));
            }
            offset += run.Length;
            writer.WriteLine(StringTable5.Lookup(-845043552));
        }
        if (stroking)
        {
            writer.WriteLine(StringTable5.Lookup(-844737006));
        }
    }

    /// <summary>
    /// ReadLine drops the original line endings and WriteLine adds the writer's own, so the copied
    /// resource keeps its lines but not necessarily its line-ending bytes.
    /// </summary>
    private static void CopyResource(string name, ContentWriter3 target)
    {
        using (Stream resource = EmbeddedResourceLoader2.OpenEmbeddedResource(name, StringTable5.Lookup(-845043534), Assembly.GetExecutingAssembly()))
        {
            using (StreamReader reader = new StreamReader(resource))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    target.WriteLine(line);
                }
            }
        }
    }

    /// <summary>
    /// Setting the stream runs the same attach and initialize steps as the constructors, which also
    /// puts back the default settings and starts a new ExportWriter.
    /// </summary>
    public Stream Stream
    {
        get
        {
            return stream;
        }
        set
        {
            AttachStream(value);
            Initialize();
        }
    }

    internal string GetContentText()
    {
        return ContentTextReader.Read(this);
    }

    internal RenderOptions5 GetOptions()
    {
        return options;
    }

    internal void SetOptions(RenderOptions5 value)
    {
        options = value;
    }

    /// <summary>
    /// Returns 0 when no stream is attached. After WriteProlog, this is the length of the
    /// page-content buffer, not of the target.
    /// </summary>
    internal override long GetVersion()
    {
        if (stream == null)
        {
            return 0L;
        }
        return stream.Length;
    }

    /// <summary>
    /// Writes the position and then the text. A save and restore pair wraps the text unless
    /// textMode and stroking are both on, in which case the restore is skipped along with the save.
    /// An extra line is written when fonts are not embedded or the encoding equals its default
    /// value; in the text-mode stroking case it is written again after the text.
    /// </summary>
    private void WriteText(string text, double x, double y)
    {
        writer.WriteLine(string.Concat(FormatNumber(x), StringTable5.Lookup(-844756260), FormatNumber(y), StringTable5.Lookup(-845043334)));
        if (!textMode || !stroking)
        {
            writer.WriteLine(StringTable5.Lookup(-844883810));
        }
        if (!GetBool(EmbedFontsKey) || GetString(FontEncodingKey).Equals(StringTable5.Lookup(-844715431)))
        {
            writer.WriteLine(StringTable5.Lookup(-845043444));
        }
        if (!GetBool(EmbedFontsKey) && IsStandardFont(exportWriter.ResolveName((FontInstance)GetFont(), fontEncoder, GetBool(EmbedFontsKey), GetString(FontEncodingKey))))
        {
            ApplyEffect(GetFont(), text);
        }
        else
        {
            ApplyEffect(GetFont(), text);
        }
        if (!textMode || !stroking)
        {
            writer.WriteLine(StringTable5.Lookup(-844883883));
            return;
        }
        if (!GetBool(EmbedFontsKey) || GetString(FontEncodingKey).Equals(StringTable5.Lookup(-844715431)))
        {
            writer.WriteLine(StringTable5.Lookup(-845043444));
        }
    }

    /// <summary>
    /// Unlike the plain overload, this one always wraps the text in the save and restore markers.
    /// </summary>
    private void WriteText(string text, float[] widths, double x, double y)
    {
        writer.WriteLine(FormatNumber(x) + StringTable5.Lookup(-844756260) + FormatNumber(y) + StringTable5.Lookup(-845043334));
        writer.WriteLine(StringTable5.Lookup(-844883810));
        if (!GetBool(EmbedFontsKey) || GetString(FontEncodingKey).Equals(StringTable5.Lookup(-844715431)))
        {
            writer.WriteLine(StringTable5.Lookup(-845043444));
        }
        if (!GetBool(EmbedFontsKey) && IsStandardFont(exportWriter.ResolveName((FontInstance)GetFont(), fontEncoder, GetBool(EmbedFontsKey), GetString(FontEncodingKey))))
        {
            ApplyEffect(GetFont(), text, widths);
        }
        else
        {
            ApplyEffect(GetFont(), text, widths);
        }
        writer.WriteLine(StringTable5.Lookup(-844883883));
    }

    /// <summary>
    /// An empty colour writes nothing. Otherwise the three RGB values come from ColorConvert, and
    /// the stroke flag picks the closing command.
    /// </summary>
    private void WriteColor(Color color, bool stroke)
    {
        if (!color.IsEmpty)
        {
            double[] rgb = ColorConvert.ToRgbDoubles(color);
            writer.Write(FormatNumber(rgb[0]) + StringTable5.Lookup(-844756260) + FormatNumber(rgb[1]) + StringTable5.Lookup(-844756260) + FormatNumber(rgb[2]) + StringTable5.Lookup(-844756260));
            writer.WriteLine(stroke ? StringTable5.Lookup(-845084936) : StringTable5.Lookup(-845085041));
        }
    }

    /// <summary>
    /// Each pair of stops gets round(|Δposition| × steps) slots: that many minus one interpolated
    /// colours, then the end colour. Stops at 0 and 1 with 64 steps give 63 blended entries plus
    /// the end colour. Stops at 0, 0.5 and 1 give 32 + 32. A zero-width segment adds only its end
    /// colour. If rounding fills every slot early, the last slot is overwritten with the current
    /// segment's end colour.
    /// </summary>
    private Color[] BuildColorRamp(float[] positions, Color[] colors, int steps)
    {
        Color[] ramp = new Color[steps];
        int count = 0;
        for (int i = 0; i < positions.Length - 1; i++)
        {
            int segment = (int)Math.Round((double)(Math.Abs(positions[i + 1] - positions[i]) * steps));
            float alphaStep = (colors[i + 1].A - colors[i].A) / 255f / segment;
            float redStep = (colors[i + 1].R - colors[i].R) / 255f / segment;
            float greenStep = (colors[i + 1].G - colors[i].G) / 255f / segment;
            float blueStep = (colors[i + 1].B - colors[i].B) / 255f / segment;
            for (int j = 0; j < segment - 1; j++)
            {
                float alpha = colors[i].A / 255f + j * alphaStep;
                float red = colors[i].R / 255f + j * redStep;
                float green = colors[i].G / 255f + j * greenStep;
                float blue = colors[i].B / 255f + j * blueStep;
                ramp[count++] = Color.FromArgb((int)(alpha * 255f), (int)(red * 255f), (int)(green * 255f), (int)(blue * 255f));
                if (count == steps)
                {
                    break;
                }
            }
            if (count == steps)
            {
                ramp[ramp.Length - 1] = colors[i + 1];
                break;
            }
            ramp[count++] = colors[i + 1];
        }
        return ramp;
    }

    /// <summary>
    /// Converts the ramp to RGB bytes with ColorConvert and writes them through an Ascii85Stream;
    /// the encoder's using block ends before output is read.
    /// </summary>
    private byte[] EncodeColors(Color[] colors)
    {
        byte[] rgb = ColorConvert.ToRgbBytes(colors);
        using (MemoryStream output = new MemoryStream())
        {
            using (Ascii85Stream encoder = new Ascii85Stream(output))
            {
                encoder.Write(rgb, 0, rgb.Length);
            }
            return output.ToArray();
        }
    }

    /// <summary>
    /// Compares the exact resolved name against the keys of standardFonts.
    /// </summary>
    private static bool IsStandardFont(string name)
    {
        return standardFonts.ContainsKey(name);
    }
}
