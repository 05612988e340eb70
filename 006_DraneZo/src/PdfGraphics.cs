/*
 * Turns the drawing calls of a GraphicsElement into text lines written through a StreamTextWriter:
 * state, transform, clip, brush, image and text operations each produce one or more lines. Output
 * is built in two stages. WriteHeader and WritePrologue write the header and an embedded prologue
 * to the caller's stream, then redirect all further page output into an in-memory buffer.
 * SaveAndClose writes the font entries gathered by the CodeStreamWriter to the caller's stream,
 * copies the buffer after them and closes both. Each page is bracketed by Validate and Commit, and
 * settings come from a LayeredDictionary seeded with shared defaults.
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
/// Besides the GraphicsElement overrides, it serves IState through Validate, Commit, Count, Merge
/// and Reset, and IStreamHolder through GetStream and SetStream.
/// </summary>
internal sealed class PdfGraphics : GraphicsElement, IState, IStreamHolder
{
    /// <summary>
    /// Full name of this type. UseCompressionKey, CompressKey and BitsKey are built by prefixing
    /// it, so those three property keys are scoped to this class, while the other keys are plain
    /// decoded strings.
    /// </summary>
    public static readonly string TypeFullName;
    /// <summary>
    /// These property keys are read from and written to the LayeredDictionary. They are static
    /// readonly values assigned in the static constructor rather than constants, so they cannot
    /// serve as switch labels or attribute arguments.
    /// </summary>
    public static readonly string BackgroundEnabledKey;
    public static readonly string BackgroundColorKey;
    public static readonly string PageSizeKey;
    public static readonly string MarginsKey;
    public static readonly string OrientationKey;
    public static readonly string ScaleToFitKey;
    public static readonly string UseCompressionKey;
    public static readonly string EncodingKey;
    public static readonly string TitleKey;
    public static readonly string AuthorKey;
    public static readonly string SubjectKey;
    public static readonly string CompressKey;
    public static readonly string BitsKey;
    public static readonly string CreatorKey;
    public static readonly string ScaleKey;
    public static readonly string ImageFormatKey;
    /// <summary>
    /// Shared defaults that Initialize applies to every instance. They are built once in the static
    /// constructor, after every key field that CreateDefaultProperties reads has been assigned.
    /// </summary>
    private static readonly LayeredDictionary defaultProperties;
    public static readonly string DocumentTitle;
    public static readonly string ClassNameSuffix;
    public static readonly int MinDepth;
    /// <summary>
    /// Initial value of the per-instance depth field, which WriteHeader prints into the header; it
    /// is set to 3 in the static constructor.
    /// </summary>
    public static readonly int DefaultDepth;
    /// <summary>
    /// Multiplier on the font size written by WriteFontSelection. At 1 a 12 point font is written
    /// as 12.
    /// </summary>
    private static readonly double fontScale;
    /// <summary>
    /// Number of color samples in every gradient ramp. WriteLinearGradient and WritePathGradient
    /// print it, together with the value one less than it, as the sample count and index range: 64
    /// and 63.
    /// </summary>
    private static readonly int gradientSteps;
    /// <summary>
    /// The invariant culture makes every decimal value use a period, whatever the current thread
    /// culture is, so the output parses the same on any machine.
    /// </summary>
    private static readonly NumberFormatInfo numberFormat;
    /// <summary>
    /// Format pattern that FormatNumber applies to every coordinate, width, color component and
    /// matrix element it writes.
    /// </summary>
    private static readonly string numberFormatPattern;
    /// <summary>
    /// When false, LogRectangle writes nothing. It is set to true in the static constructor.
    /// </summary>
    private static bool rectangleClipEnabled;
    /// <summary>
    /// Used only as a membership set by IsStandardFont; every value is an empty string and only the
    /// keys matter.
    /// </summary>
    private static Dictionary<string, string> standardFonts;

    /// <summary>
    /// Checked only in WriteHeader: when preview mode is off and this is not the default
    /// DrawQuality, an extra suffix is appended to the first header line.
    /// </summary>
    private DrawQuality mode;
    /// <summary>
    /// The caller's stream, kept aside while the stream field points at the in-memory body buffer.
    /// SaveAndClose switches back to it before writing fonts and copying the body.
    /// </summary>
    private StreamBase originalStream;
    /// <summary>
    /// Current destination of the writer. It starts as the caller's stream and becomes a
    /// MemoryStream-backed buffer once WritePrologue runs.
    /// </summary>
    private StreamBase stream;
    private StreamTextWriter writer;
    /// <summary>
    /// Gathers the font entries that text drawing resolves through ResolveEntry. Initialize builds
    /// it over the caller's stream, so WriteFonts sends its entries there and not into the body
    /// buffer.
    /// </summary>
    private CodeStreamWriter fontWriter;
    /// <summary>
    /// Selects the multi-page variants of the header and page lines. It is turned on by the
    /// page-count constructor when the count exceeds 1, and is shared with copies.
    /// </summary>
    private bool previewMode;
    /// <summary>
    /// Incremented once per Validate(float, float). Count reports it and Merge overwrites it;
    /// Flush3 and Initialize reset it to 0.
    /// </summary>
    private int pageNumber;
    private int pageCount;
    /// <summary>
    /// Extra page parameters that are waiting to be written. LoadParameters fills this and raises
    /// the flag below; WriteParameters writes them once at the next page start and clears the flag.
    /// </summary>
    private Dictionary<string, object> pageParameters;
    private bool parametersPending = false;
    /// <summary>
    /// Brush and pen saved by PushState and restored by PopState. Each push also writes a save line
    /// and each pop a restore line, so calls must pair on the same instance, and a pop on an empty
    /// stack throws InvalidOperationException.
    /// </summary>
    private Stack<BrushPenPair> stateStack = new Stack<BrushPenPair>();
    /// <summary>
    /// Current transform. GetTransform hands out a clone of it, and IntersectClip maps clip paths
    /// through it before storing them. Flush3 and Restart reset it to identity.
    /// </summary>
    protected Matrix Transform;
    /// <summary>
    /// True while this instance owes one PopState, which Release performs and then clears. Copies
    /// made by Clone4 and CreateCopy are created with true.
    /// </summary>
    private bool needsRestore = true;
    /// <summary>
    /// Built from the arguments 1, 0, 0, -1, 0 and the page height. Read in System.Drawing Matrix
    /// order, as ToMatrix reads them, it maps y to height minus y; for a height of 792, y = 0 lands
    /// at 792.
    /// </summary>
    private TransformMatrix4 pageTransform;
    /// <summary>
    /// Page-sized clip rectangle. Setting it through SetClipBounds also discards any path clip.
    /// </summary>
    private Rectangle clipBounds;
    /// <summary>
    /// Narrowed clip already mapped through Transform. Null means no path clip beyond clipBounds.
    /// </summary>
    private GraphicsPath clipPath;
    /// <summary>
    /// Set only by Validate(string); it names later pages until it is set again.
    /// </summary>
    private string pageLabel;
    /// <summary>
    /// Formatter chosen in SetTransformState and passed to every ResolveEntry call, so the font
    /// name that is resolved depends on the font selected last.
    /// </summary>
    private IStringFormatter2 fontEncoding;
    /// <summary>
    /// Together with underlined, this switches WriteText and WriteStringAt to an alternate
    /// emission. WriteFlaggedText sets both and nothing in the class clears them.
    /// </summary>
    private bool textOnly = false;
    private bool underlined = false;
    /// <summary>
    /// Counter appended to gradient and texture pattern names so each pattern written by one
    /// instance gets a distinct name.
    /// </summary>
    private int patternCounter;
    /// <summary>
    /// A single counter shared by WriteImageResource and WriteMaskResource, so an image and its
    /// mask never receive the same name.
    /// </summary>
    private int imageCounter;
    private int depth = DefaultDepth;

    /// <summary>
    /// Order matters here: every key read by CreateDefaultProperties must be assigned before the
    /// call to it, while the fields used only later are assigned afterward.
    /// </summary>
    static PdfGraphics()
    {
        TypeFullName = typeof(PdfGraphics).FullName;
        BackgroundEnabledKey = StringDecoder2.GetString(1580723001);
        BackgroundColorKey = StringDecoder2.GetString(1580218882);
        PageSizeKey = StringDecoder2.GetString(1580218920);
        MarginsKey = StringDecoder2.GetString(1580218937);
        OrientationKey = StringDecoder2.GetString(1580219083);
        ScaleToFitKey = StringDecoder2.GetString(1580219093);
        // The type-name prefix keeps this key separate from any unprefixed key that decodes to the
        // same suffix.
        UseCompressionKey = TypeFullName + StringDecoder2.GetString(1580204409);
        EncodingKey = StringDecoder2.GetString(1580205162);
        TitleKey = StringDecoder2.GetString(1580204299);
        AuthorKey = StringDecoder2.GetString(1580204312);
        SubjectKey = StringDecoder2.GetString(1580725593);
        CompressKey = TypeFullName + StringDecoder2.GetString(1580204306);
        BitsKey = TypeFullName + StringDecoder2.GetString(1580204323);
        CreatorKey = StringDecoder2.GetString(1580205100);
        ScaleKey = StringDecoder2.GetString(1580204492);
        ImageFormatKey = StringDecoder2.GetString(1580205116);
        defaultProperties = CreateDefaultProperties();
        DocumentTitle = StringDecoder2.GetString(1580204501);
        ClassNameSuffix = StringDecoder2.GetString(1580204542);
        MinDepth = 2;
        DefaultDepth = 3;
        fontScale = 1d;
        gradientSteps = 64;
        // Set before any instance exists, so FormatNumber and WriteParameters always format with
        // invariant separators.
        numberFormat = CultureInfo.InvariantCulture.NumberFormat;
        numberFormatPattern = StringDecoder2.GetString(1580204423);
        rectangleClipEnabled = true;

        // The indexer assignment lets a repeated name overwrite its entry instead of throwing, so
        // the 24 lines give at most 24 distinct names.
        standardFonts = new Dictionary<string, string>();
        standardFonts[StringDecoder2.GetString(1580204436)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204452)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204467)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204120)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204157)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204145)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204032)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204077)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204090)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204229)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204243)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204283)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580219056)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204191)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204201)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204213)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204893)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204911)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204916)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204831)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580204834)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580205005)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580205019)] = string.Empty;
        standardFonts[StringDecoder2.GetString(1580205027)] = string.Empty;
    }

    /// <summary>
    /// SetOutput must run before Initialize, because Initialize builds the font writer over the
    /// stream field.
    /// </summary>
    public PdfGraphics(Stream output)
    {
        SetOutput(output);
        Initialize();
    }

    /// <summary>
    /// The size reaches the base constructor first, so the page transform built in Initialize uses
    /// this height.
    /// </summary>
    public PdfGraphics(Stream output, Size size) : base(size)
    {
        SetOutput(output);
        Initialize();
    }

    /// <summary>
    /// The chained constructor has already run Initialize, which turned preview mode off; only
    /// afterward does a count above 1 turn it back on. A count of 1 or 0 keeps single-page output.
    /// </summary>
    public PdfGraphics(Stream output, Size size, int pageCount) : this(output, size)
    {
        this.pageCount = pageCount;
        if (pageCount > 1)
        {
            previewMode = true;
        }
    }

    /// <summary>
    /// The writer, both streams, the font writer and the parameter dictionary are shared by
    /// reference, so lines written by the copy interleave with the source's in the same buffer.
    /// Both transforms are taken through Clone, and the copy starts with its own empty state stack
    /// from the field initializer.
    /// </summary>
    protected PdfGraphics(PdfGraphics source, bool needsRestore) : base(source)
    {
        previewMode = source.previewMode;
        this.needsRestore = needsRestore;
        Transform = source.Transform.Clone();
        pageTransform = source.pageTransform.Clone();
        writer = source.writer;
        stream = source.stream;
        originalStream = source.originalStream;
        fontWriter = source.fontWriter;
        pageNumber = source.pageNumber;
        pageParameters = source.pageParameters;
        pageCount = source.pageCount;
    }

    /// <summary>
    /// Defaults: background off and gray, scale-to-fit on, UseCompressionKey on, CompressKey off, 8
    /// bits, author and subject empty, plus a 0.75 float under a combined scale key. Page size,
    /// margins, orientation, encoding, title and image format come from decoded texts.
    /// </summary>
    private static LayeredDictionary CreateDefaultProperties()
    {
        LayeredDictionary properties = new LayeredDictionary();
        properties.SetBool(BackgroundEnabledKey, false);
        properties.SetColor(BackgroundColorKey, Color.Gray);
        properties.SetText(PageSizeKey, StringDecoder2.GetString(1580204935));
        // The margins come from PaperSizes2, looked up by a named paper size, rather than from
        // fixed numbers.
        properties.SetQuad(MarginsKey, PaperSizes2.GetMargins(StringDecoder2.GetString(1580205455)));
        properties.SetText(OrientationKey, StringDecoder2.GetString(1580205440));
        properties.SetBool(ScaleToFitKey, true);
        properties.SetBool(UseCompressionKey, true);
        // Both WriteStringAt overloads compare the encoding against this same decoded default to
        // decide whether to write an extra line.
        properties.SetText(EncodingKey, StringDecoder2.GetString(1580665631));
        properties.SetText(TitleKey, StringDecoder2.GetString(1580205475));
        properties.SetText(AuthorKey, string.Empty);
        properties.SetText(SubjectKey, string.Empty);
        properties.SetBool(CompressKey, false);
        properties.SetInt(BitsKey, 8);
        // This default is the same decoded text that EncodeImage treats as the option that encodes
        // both ways and keeps the smaller.
        properties.SetText(ImageFormatKey, StringDecoder2.GetString(1580205238));
        // The key is a decoded prefix joined to ScaleKey, so any lookup of this value must build
        // the same combined key; ScaleKey alone does not find it.
        properties.SetFloat(StringDecoder2.GetString(1580204947) + ScaleKey, 0.75f);
        return properties;
    }

    /// <summary>
    /// Resets per-document state: the page counter, the font (back to a 12 point regular default),
    /// the transform and the pending parameters. needsRestore becomes true again, and Reset4 runs
    /// last.
    /// </summary>
    internal override void Flush3()
    {
        base.Flush3();
        needsRestore = true;
        pageNumber = 0;
        base.SetTransformState(new FontWrapper(FontFactory5.GetInstance2().CreateFont(StringDecoder2.GetString(1580219056), 12f, FontStyle.Regular)));
        Transform = new Matrix();
        pageParameters = null;
        parametersPending = false;
        Reset4();
    }

    /// <summary>
    /// A full restart runs Flush3. A partial one repeats most of that reset but rebuilds the page
    /// transform for the current page size, keeps the page counter and skips Reset4.
    /// </summary>
    internal override void Restart(bool full)
    {
        base.Restart(full);
        if (full)
        {
            Flush3();
        }
        else
        {
            base.Flush3();
            needsRestore = true;
            base.SetTransformState(new FontWrapper(FontFactory5.GetInstance2().CreateFont(StringDecoder2.GetString(1580219056), 12f, FontStyle.Regular)));
            Transform = new Matrix();
            // This y-mirroring matrix is rebuilt from the current page height, so a page-size
            // change takes effect on a partial restart.
            pageTransform = new TransformMatrix4(1f, 0f, 0f, -1f, 0f, (float)GetPageSize().Height);
            pageParameters = null;
            parametersPending = false;
        }
    }

    /// <summary>
    /// Expects stream to be set already. The font writer is created over it here, the page
    /// transform is built from the pageSize field and the shared defaults are applied. Preview mode
    /// is switched off, and the page-count constructor turns it back on afterward.
    /// </summary>
    private void Initialize()
    {
        label = DocumentTitle;
        pageNumber = 0;
        Transform = new Matrix();
        pageTransform = new TransformMatrix4(1f, 0f, 0f, -1f, 0f, (float)pageSize.Height);
        fontWriter = new CodeStreamWriter(stream);
        previewMode = false;
        SetProperties(defaultProperties);
    }

    /// <summary>
    /// A StreamBase is used as is and any other stream is wrapped. originalStream is recorded so
    /// SaveAndClose can come back to it after WritePrologue swaps in the buffer.
    /// </summary>
    private void SetOutput(Stream output)
    {
        if (output is StreamBase)
        {
            stream = (StreamBase)output;
        }
        else
        {
            stream = new StreamBase(output);
        }
        originalStream = stream;
    }

    internal bool IsPreviewMode()
    {
        return previewMode;
    }

    internal void SetPreviewMode(bool value)
    {
        previewMode = value;
    }

    /// <summary>
    /// Fits the page into the area left by the margins and centres it there. Second and Fourth are
    /// subtracted from the width, First and Third from the height, and Second and Third offset the
    /// left and bottom edges. Example: a 600x800 page with 20 on each side leaves 560x760, so scale
    /// = min(560/600, 760/800) = 0.9333. left = 280+20-280 = 20 and bottom = 380+20-373.33 = 26.67.
    /// The result is the rectangle (20, 26, 560, 748).
    /// </summary>
    private Rectangle ComputeBoundingBox()
    {
        Size size = GetPageSize();
        IntQuad margins = GetPointProperty(MarginsKey);
        bool defaultOrientation = GetStringProperty(OrientationKey).Equals(StringDecoder2.GetString(1580205440));
        double availableWidth = size.Width - margins.Second - margins.Fourth;
        double availableHeight = size.Height - margins.First - margins.Third;
        Size current = GetPageSize();
        // A non-default orientation swaps width and height before fitting, so a 600x800 page is
        // fitted as 800x600.
        double width = defaultOrientation ? current.Width : current.Height;
        double height = defaultOrientation ? current.Height : current.Width;
        double scale = Math.Min(availableWidth / width, availableHeight / height);
        // Without scale-to-fit the scale is capped at 1: the page may shrink to fit the margins
        // but is never enlarged.
        if (!GetBoolProperty(ScaleToFitKey))
        {
            scale = Math.Min(scale, 1d);
        }
        double left = availableWidth / 2d + margins.Second - scale * width / 2d;
        double bottom = availableHeight / 2d + margins.Third - scale * height / 2d;
        double right = left + scale * width;
        double top = bottom + scale * height;
        // The low edges are truncated and the high edges rounded up, so for non-negative values
        // the integer box encloses the fractional one: 26.67 becomes 26, and 773.33 becomes 774.
        int x = (int)left;
        int y = (int)bottom;
        int x2 = (int)Math.Ceiling(right);
        int y2 = (int)Math.Ceiling(top);
        return new Rectangle(x, y, x2 - x, y2 - y);
    }

    /// <summary>
    /// Installs the 12 point default font before the header is written, then lets HandleException
    /// deal with an IOException instead of propagating it.
    /// </summary>
    internal override void FillBackground()
    {
        base.SetTransformState(new FontWrapper(FontFactory5.GetInstance2().CreateFont(StringDecoder2.GetString(1580219056), 12f, FontStyle.Regular)));
        try
        {
            WriteHeader();
        }
        catch (IOException e)
        {
            HandleException(e);
        }
    }

    /// <summary>
    /// The order is fixed. The closing lines go into the buffered body; the destination switches
    /// back to the caller's stream; the buffer is rewound; font entries are written; then the body
    /// is copied after them. The final stream therefore holds header and prologue, then fonts, then
    /// pages.
    /// </summary>
    internal override void SaveAndClose()
    {
        try
        {
            EmitPageStart();
            StreamBase body = stream;
            stream = originalStream;
            // After writing, the buffer's position is at its end. Without the rewind, CopyStream
            // would start at the end and copy nothing.
            body.Seek(0L, SeekOrigin.Begin);
            WriteFonts();
            UtilityHelpers.CopyStream(body, stream);
            body.Dispose();
            CloseStreams();
        }
        catch (IOException e)
        {
            HandleException(e);
        }
    }

    /// <summary>
    /// Pops at most once: the flag is cleared after the pop, so a second Release does nothing. An
    /// IOException goes to HandleException.
    /// </summary>
    internal override void Release()
    {
        try
        {
            if (needsRestore)
            {
                PopState();
                needsRestore = false;
            }
        }
        catch (IOException e)
        {
            HandleException(e);
        }
    }

    /// <summary>
    /// Maps the six elements in order onto Matrix(m11, m12, m21, m22, dx, dy), calling GetElements
    /// once for each argument.
    /// </summary>
    internal static Matrix ToMatrix(TransformMatrix4 matrix)
    {
        return new Matrix(matrix.GetElements()[0], matrix.GetElements()[1], matrix.GetElements()[2], matrix.GetElements()[3], matrix.GetElements()[4], matrix.GetElements()[5]);
    }

    /// <summary>
    /// The writer created here targets whatever stream is current, which is the caller's stream on
    /// the first call. In single-page mode the clip is reset to the full page and the bounding box
    /// is written. In preview mode the page count is written instead, when it is above 0. Label,
    /// title, author, subject, time and depth lines follow, and the prologue comes last.
    /// </summary>
    internal void WriteHeader()
    {
        writer = new StreamTextWriter(stream);
        if (!IsPreviewMode())
        {
            Size size = GetPageSize();
            SetClipBounds(new Rectangle(0, 0, size.Width, size.Height));
        }
        // The suffix appears only when preview mode is off and the mode is not the default
        // DrawQuality. Every other case writes the bare first line.
        writer.WriteLine(StringDecoder2.GetString(1580204617) + (IsPreviewMode() ? string.Empty : mode == default(DrawQuality) ? string.Empty : StringDecoder2.GetString(1580204628)));
        if (IsPreviewMode() && pageCount > 0)
        {
            writer.WriteLine(StringDecoder2.GetString(1580204644) + pageCount.ToString());
        }
        if (!IsPreviewMode())
        {
            Rectangle box = ComputeBoundingBox();
            // Writes the two corners, not the size: the box from ComputeBoundingBox's example
            // comes out as 20 26 580 774.
            writer.WriteLine(string.Concat(new string[]
            {
                StringDecoder2.GetString(1580204660),
                box.X.ToString(),
                StringDecoder2.GetString(1580706615),
                box.Y.ToString(),
                StringDecoder2.GetString(1580706615),
                (box.X + box.Width).ToString(),
                StringDecoder2.GetString(1580706615),
                (box.Y + box.Height).ToString()
            }));
        }
        writer.WriteLine(StringDecoder2.GetString(1580204546) + GetLabel());
        writer.WriteLine(StringDecoder2.GetString(1580204588) + GetStringProperty(TitleKey));
        writer.WriteLine(StringDecoder2.GetString(1580204601) + GetStringProperty(AuthorKey));
        writer.WriteLine(StringDecoder2.GetString(1580204751) + GetStringProperty(SubjectKey));
        // The current local time, formatted with the invariant culture's date format so the header
        // text does not depend on the machine's culture.
        writer.WriteLine(StringDecoder2.GetString(1580204767) + DateTime.Now.ToString(CultureInfo.InvariantCulture.DateTimeFormat));
        writer.WriteLine(StringDecoder2.GetString(1580204772) + depth.ToString());
        writer.WriteLine(StringDecoder2.GetString(1580204684));
        WritePrologue();
    }

    /// <summary>
    /// Copies an embedded resource into the header. It then points stream at a new in-memory buffer
    /// with a new writer, so everything after this point, until SaveAndClose, lands in the buffer
    /// and not in the caller's stream.
    /// </summary>
    private void WritePrologue()
    {
        writer.WriteLine(StringDecoder2.GetString(1580204696));
        CopyResource(StringDecoder2.GetString(1580204708), writer);
        writer.WriteNewLine();
        // The header writer is replaced here but not closed.
        stream = new StreamBase(new MemoryStream());
        writer = new StreamTextWriter(stream);
        writer.WriteLine(StringDecoder2.GetString(1580207435));
        writer.WriteNewLine();
    }

    /// <summary>
    /// Paints the whole page: in the configured background color when the background is enabled,
    /// otherwise in white. Validate calls it after writing the page setup lines.
    /// </summary>
    internal override void Save2()
    {
        if (GetBoolProperty(BackgroundEnabledKey))
        {
            SetStrokeColor(GetColorProperty(BackgroundColorKey));
            Size size = GetPageSize();
            FillRectangleWithColor(0f, 0f, size.Width, GetPageSize().Height);
        }
        else
        {
            SetStrokeColor(Color.White);
            Size size = GetPageSize();
            FillRectangleWithColor(0f, 0f, size.Width, GetPageSize().Height);
        }
    }

    /// <summary>
    /// Writes a blank line and two fixed lines. SaveAndClose calls it before the stream swap, so
    /// these lines end the buffered body.
    /// </summary>
    internal void EmitPageStart()
    {
        writer.WriteNewLine();
        writer.WriteLine(StringDecoder2.GetString(1580207445));
        writer.WriteLine(StringDecoder2.GetString(1580248340));
    }

    internal void CloseStreams()
    {
        stream.Close();
        writer.Close();
    }

    private void WriteFonts()
    {
        // Flushes the collected font entries to the caller's stream, passing the compression flag
        // and the encoding name from the properties.
        fontWriter.FlushEntries(GetBoolProperty(UseCompressionKey), GetStringProperty(EncodingKey));
    }

    public void Reset()
    {
    }

    /// <summary>
    /// Stores the dictionary only if it holds an entry under the same decoded text as PageSizeKey
    /// and that size differs from the current page size. For example, {595, 842} against a 612x792
    /// page is stored, while a matching size is ignored. The entry must be an int[] of at least two
    /// values, or the cast or indexing throws.
    /// </summary>
    internal void LoadParameters(Dictionary<string, object> parameters)
    {
        if (parameters != null && parameters.ContainsKey(StringDecoder2.GetString(1580218920)))
        {
            int[] size = (int[])parameters[StringDecoder2.GetString(1580218920)];
            if (pageSize != new Size(size[0], size[1]))
            {
                // The dictionary is kept by reference, so changes the caller makes before the next
                // page start appear in the output.
                pageParameters = parameters;
                parametersPending = true;
            }
        }
    }

    /// <summary>
    /// Writes the pending parameters once. It puts out an opening token, then each key with a
    /// prefix, writes int and float arrays element by element between bracket tokens, and writes
    /// any other value through ToString. It then clears the flag, so the next page writes nothing
    /// unless LoadParameters runs again.
    /// </summary>
    internal void WriteParameters()
    {
        if (parametersPending)
        {
            writer.WriteIndented(StringDecoder2.GetString(1580250660));
            foreach (KeyValuePair<string, object> entry in pageParameters)
            {
                writer.WriteIndented(StringDecoder2.GetString(1580711127) + entry.Key + StringDecoder2.GetString(1580706615));
                if (entry.Value is int[])
                {
                    int[] values = (int[])entry.Value;
                    writer.WriteIndented(StringDecoder2.GetString(1580709942));
                    foreach (int value in values)
                    {
                        writer.WriteIndented(value.ToString() + StringDecoder2.GetString(1580706615));
                    }
                    writer.WriteIndented(StringDecoder2.GetString(1580709332));
                }
                else if (entry.Value is float[])
                {
                    float[] values = (float[])entry.Value;
                    writer.WriteIndented(StringDecoder2.GetString(1580709942));
                    foreach (float value in values)
                    {
                        // Floats are formatted with the invariant format so a value such as 0.5
                        // never comes out as 0,5.
                        writer.WriteIndented(value.ToString(numberFormat) + StringDecoder2.GetString(1580706615));
                    }
                    writer.WriteIndented(StringDecoder2.GetString(1580709332));
                }
                else
                {
                    // A null value here throws a NullReferenceException from the ToString call.
                    writer.WriteIndented(entry.Value.ToString() + StringDecoder2.GetString(1580706615));
                }
            }
            writer.WriteLine(StringDecoder2.GetString(1580207461));
            parametersPending = false;
        }
    }

    /// <summary>
    /// Resets the drawing state, then stores the label. When the label is null, it is built from
    /// the page number before Validate(float, float) increments it, so the first page's default
    /// label uses 0 while the page itself becomes number 1. It always returns true.
    /// </summary>
    public bool Validate(string label)
    {
        ResetDrawingState();
        if (label == null)
        {
            label = StringDecoder2.GetString(1580205573) + pageNumber.ToString() + StringDecoder2.GetString(1580205593);
        }
        pageLabel = label;
        Validate((float)pageSize.Width, (float)pageSize.Height);
        return true;
    }

    /// <summary>
    /// Begins a page. It increments the counter, sets the clip bounds to the given size (truncated
    /// to int), names the page and writes the begin and setup lines. Pending parameters, the page
    /// size, margins, scale-to-fit and orientation follow, and finally the page background. The
    /// width and height given here affect only the clip; the setup lines use the configured page
    /// size.
    /// </summary>
    public bool Validate(float width, float height)
    {
        pageNumber++;
        SetClipBounds(new Rectangle(0, 0, (int)width, (int)height));
        Size size = GetPageSize();
        IntQuad margins = GetPointProperty(MarginsKey);
        // Pages are named by their number only until Validate(string) stores a label. After that,
        // every later page reuses that label.
        string pageName = pageLabel == null
            ? StringDecoder2.GetString(1580207474) + pageNumber.ToString() + StringDecoder2.GetString(1580704161)
            : StringDecoder2.GetString(1580704169) + pageLabel + StringDecoder2.GetString(1580704161);
        if (IsPreviewMode())
        {
            writer.WriteLine(StringDecoder2.GetString(1580207361) + pageName + StringDecoder2.GetString(1580706615) + pageNumber.ToString());
        }
        // WriteParameters runs between this line and the setup lines, so pending parameters always
        // appear at the start of the next page.
        writer.WriteLine(IsPreviewMode() ? StringDecoder2.GetString(1580207395) : StringDecoder2.GetString(1580207382));
        WriteParameters();
        if (IsPreviewMode())
        {
            writer.WriteLine(StringDecoder2.GetString(1580455080));
        }
        writer.WriteLine(StringDecoder2.GetString(1580207560));
        writer.WriteLine(StringDecoder2.GetString(1580207575));
        writer.WriteLine(size.Width.ToString() + StringDecoder2.GetString(1580706615) + size.Height.ToString() + StringDecoder2.GetString(1580207609));
        // Margins are written in the order Second, Third, First, Fourth, which is not the order of
        // the quad's fields.
        writer.WriteLine(margins.Second.ToString() + StringDecoder2.GetString(1580706615) + margins.Third.ToString() + StringDecoder2.GetString(1580706615) + margins.First.ToString() + StringDecoder2.GetString(1580706615) + margins.Fourth.ToString() + StringDecoder2.GetString(1580207498));
        writer.WriteLine(StringDecoder2.GetString(1580207508));
        writer.WriteLine(pageSize.Width.ToString() + StringDecoder2.GetString(1580706615) + pageSize.Height.ToString() + StringDecoder2.GetString(1580207520));
        writer.WriteLine(GetBoolProperty(ScaleToFitKey) ? StringDecoder2.GetString(1580207171) : StringDecoder2.GetString(1580207537));
        writer.WriteLine(GetStringProperty(OrientationKey).Equals(StringDecoder2.GetString(1580205440)) ? StringDecoder2.GetString(1580451746) : StringDecoder2.GetString(1580451763));
        writer.WriteLine(StringDecoder2.GetString(1580207187));
        writer.WriteLine(StringDecoder2.GetString(1580207202));
        writer.WriteLine(StringDecoder2.GetString(1580207119));
        writer.WriteLine(StringDecoder2.GetString(1580207131));
        writer.WriteLine(IsPreviewMode() ? StringDecoder2.GetString(1580207311) : StringDecoder2.GetString(1580207164));
        writer.WriteNewLine();
        // Every exception from painting the background goes to HandleException, so a failure there
        // does not stop the page from being started.
        try
        {
            Save2();
        }
        catch (Exception e)
        {
            HandleException(e);
        }
        return true;
    }

    /// <summary>
    /// Ends a page with one of two lines depending on preview mode; preview mode adds one more
    /// closing line.
    /// </summary>
    public void Commit()
    {
        if (IsPreviewMode())
        {
            writer.WriteLine(StringDecoder2.GetString(1580207322));
        }
        else
        {
            writer.WriteLine(StringDecoder2.GetString(1580207355));
        }
        if (IsPreviewMode())
        {
            writer.WriteLine(StringDecoder2.GetString(1580207232));
        }
    }

    public int Count()
    {
        return pageNumber;
    }

    /// <summary>
    /// Adopts the other state's page count so numbering continues from it. The next Validate then
    /// numbers its page one higher.
    /// </summary>
    public void Merge(IState other)
    {
        pageNumber = other.Count();
    }

    internal void ApplyGradient(FontReference font, StringKey first, StringKey second, StringKey third, int count)
    {
    }

    internal void ApplyGradientInverse(FontReference font, StringKey first, StringKey second, StringKey third, int count)
    {
    }

    /// <summary>
    /// Writes a save line and pushes brush and pen on this instance, then returns a copy that
    /// shares the output and is created owing a PopState. An IOException from the push goes to
    /// HandleException, and the copy is returned anyway.
    /// </summary>
    internal override GraphicsElement Clone4()
    {
        try
        {
            PushState();
        }
        catch (IOException e)
        {
            HandleException(e);
        }
        return new PdfGraphics(this, true);
    }

    /// <summary>
    /// Like Clone4, but the copy's origin is moved to (x, y) and its clip narrowed to a width by
    /// height rectangle at that origin. CreateCopy(10, 20, 100, 50), for example, gives a copy that
    /// draws from (10, 20) inside a 100x50 area.
    /// </summary>
    internal GraphicsElement CreateCopy(float x, float y, float width, float height)
    {
        try
        {
            PushState();
        }
        catch (IOException e)
        {
            HandleException(e);
        }
        PdfGraphics copy = new PdfGraphics(this, true);
        copy.Translate(x, y);
        copy.ClipToRectangle(0f, 0f, width, height);
        return copy;
    }

    /// <summary>
    /// Records the current brush and pen before writing the save line, so PopState can put back the
    /// values the setters compare against.
    /// </summary>
    internal void PushState()
    {
        BrushPenPair state = new BrushPenPair(defaultBrush, outlinePen);
        stateStack.Push(state);
        writer.WriteLine(StringDecoder2.GetString(1580565555));
    }

    /// <summary>
    /// The restore line is written before the pop, so it is already in the output if Pop throws on
    /// an empty stack.
    /// </summary>
    internal void PopState()
    {
        writer.WriteLine(StringDecoder2.GetString(1580566010));
        BrushPenPair state = stateStack.Pop();
        defaultBrush = state.GetBrush();
        outlinePen = state.GetPen();
    }

    /// <summary>
    /// Two ways of escaping. With UseCompressionKey off and a resolved font name found in
    /// standardFonts, every character is written as byte escapes by EncodeDoubleByte. Otherwise the
    /// text is copied with a backslash put before each of the four special characters, and NUL
    /// becomes '?'. For example, "a(b" becomes "a\(b".
    /// </summary>
    private string EscapeText(string text)
    {
        string result;
        if (!GetBoolProperty(UseCompressionKey) && IsStandardFont(fontWriter.ResolveEntry((FontWrapper)GetTransformState(), fontEncoding, GetBoolProperty(UseCompressionKey), GetStringProperty(EncodingKey))))
        {
            result = EncodeDoubleByte(text);
        }
        else
        {
            StringBuilder builder = new StringBuilder(text);
            for (int i = 0; i < builder.Length; i++)
            {
                char ch = builder[i];
                if (ch == '(' || ch == ')' || ch == '\\' || ch == '%')
                {
                    // The i++ inside Insert moves the index onto the character just escaped, and
                    // the loop's own increment then moves past it. Without it, the same '(' would
                    // be found again at the next index and escaped without end.
                    builder.Insert(i++, '\\');
                }
                if (ch == '\0')
                {
                    builder[i] = '?';
                }
            }
            result = builder.ToString();
        }
        return result;
    }

    /// <summary>
    /// Writes the path commands, then one stroke line.
    /// </summary>
    internal override void DrawOutline(GraphicsPath path)
    {
        WritePath(path);
        writer.WriteLine(StringDecoder2.GetString(1580566002));
    }

    internal override void FillOutline(GraphicsPath path)
    {
        // WritePath reports whether the flattened path was closed, and that result picks which of
        // the two fill lines is written.
        bool closed = WritePath(path);
        writer.WriteLine(closed ? StringDecoder2.GetString(1580565539) : StringDecoder2.GetString(1580207276));
    }

    /// <summary>
    /// Draws a bitmap with a uniform alpha. An alpha outside 0..255 is treated as 255, so -1 and
    /// 300 both draw opaque. A fully invisible result draws nothing, and an image with no
    /// transparency is drawn directly. A transparent image with an alpha key is split into a 24-bit
    /// color bitmap and a 1-bit mask for DrawMaskedImage. Any failure is rethrown wrapped, with the
    /// original as its inner exception.
    /// </summary>
    internal void DrawImageAlpha(Bitmap image, Matrix transform, int alpha)
    {
        if (alpha < 0 || alpha > 255)
        {
            alpha = 255;
        }
        try
        {
            MemoryStream buffer = new MemoryStream();
            // Round-trips the bitmap through PNG bytes so ManagedImage works from an encoded copy
            // rather than the GDI+ object.
            image.Save(buffer, ImageFormat.Png);
            byte[] png = buffer.ToArray();
            buffer.Dispose();
            using (ManagedImage managed = new ManagedImage(png))
            {
                bool hasTransparency;
                bool visible;
                managed.AnalyzeAlpha(alpha, out hasTransparency, out visible);
                if (!visible)
                {
                    return;
                }
                if (hasTransparency)
                {
                    StreamData pixels = managed.ToPixelData(false, false);
                    if (pixels.GetKey() == null)
                    {
                        // Without an alpha key the pixel data gives no mask, so the image is drawn
                        // unmasked from ManagedImage's bitmap.
                        DrawImage(managed.GetBitmap(), transform, Color.Empty);
                    }
                    else
                    {
                        // The color bytes are padded to 24-bit rows and then copied into the
                        // locked bitmap in a single block.
                        byte[] rgb = BitmapPacker.AddRowPadding(pixels.GetData(), managed.GetWidth(), managed.GetHeight(), 24);
                        Bitmap colorImage = new Bitmap(managed.GetWidth(), managed.GetHeight(), PixelFormat.Format24bppRgb);
                        BitmapData colorData = colorImage.LockBits(new Rectangle(0, 0, managed.GetWidth(), managed.GetHeight()), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                        Marshal.Copy(rgb, 0, colorData.Scan0, rgb.Length);
                        colorImage.UnlockBits(colorData);

                        byte[] mask = BitmapBinarizer.PackBits(pixels.GetKey(), managed.GetWidth(), managed.GetHeight(), false, alpha);
                        // Each mask row takes width/8 bytes, rounded up: a width of 20 gives 2,
                        // plus 1 for the remainder, so 3 bytes.
                        int rowBytes = managed.GetWidth() / 8;
                        if (managed.GetWidth() % 8 != 0)
                        {
                            rowBytes++;
                        }
                        Bitmap maskImage = new Bitmap(managed.GetWidth(), managed.GetHeight(), PixelFormat.Format1bppIndexed);
                        BitmapData maskData = maskImage.LockBits(new Rectangle(0, 0, managed.GetWidth(), managed.GetHeight()), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
                        for (int row = 0; row < managed.GetHeight(); row++)
                        {
                            // Rows are copied one at a time because GDI+ rounds a bitmap's stride
                            // up to a multiple of 4. A 20-pixel 1-bit row is packed into 3 bytes
                            // but occupies 4 in the bitmap.
                            Marshal.Copy(mask, row * rowBytes, new IntPtr((long)maskData.Scan0 + (long)(row * maskData.Stride)), rowBytes);
                        }
                        maskImage.UnlockBits(maskData);
                        DrawMaskedImage(colorImage, maskImage, transform);
                    }
                }
                else
                {
                    DrawImage(image, transform, Color.Empty);
                }
            }
        }
        catch (Exception e)
        {
            throw new Exception(StringDecoder2.GetString(1580207271), e);
        }
    }

    /// <summary>
    /// Flattens the image onto the background, then converts its pixel size to points, truncated to
    /// int. The scale is prepended to the caller's matrix, so the caller's Matrix object is changed
    /// in place. The matrix is applied between a save line and a restore line, and the image data
    /// is written in between.
    /// </summary>
    internal override void DrawImage(Bitmap image, Matrix transform, Color background)
    {
        image = BitmapPacker.FlattenOnBackground(image, background);
        int width = image.Width;
        int height = image.Height;
        int scaledWidth = (int)UnitConversion.PixelsToPoints((double)width);
        int scaledHeight = (int)UnitConversion.PixelsToPoints((double)height);
        Matrix scale = new Matrix((float)scaledWidth, 0f, 0f, (float)scaledHeight, 0f, 0f);
        // Matrix.Multiply prepends by default, so the unit-square image is first scaled to its
        // point size and only then given the caller's transform.
        transform.Multiply(scale);
        writer.WriteLine(StringDecoder2.GetString(1580565555));
        writer.WriteLine(StringDecoder2.GetString(1580207946));
        ConcatTransform(transform);
        WriteImage(image, width, height, background);
        writer.WriteLine(StringDecoder2.GetString(1580566010));
    }

    /// <summary>
    /// Writes the image header lines, with the pixel width and height appearing twice, then the
    /// chosen filter name and the encoded bytes. An IOException while writing the data is replaced
    /// by a new Exception with a decoded message.
    /// </summary>
    private void WriteImage(Bitmap image, int width, int height, Color background)
    {
        writer.WriteLine(StringDecoder2.GetString(1580250660));
        writer.WriteLine(StringDecoder2.GetString(1580207979));
        writer.WriteLine(StringDecoder2.GetString(1580207988) + width.ToString() + StringDecoder2.GetString(1580207882) + height.ToString());
        writer.WriteLine(StringDecoder2.GetString(1580207893));
        writer.WriteLine(StringDecoder2.GetString(1580207935));
        writer.WriteLine(StringDecoder2.GetString(1580208067) + width.ToString() + StringDecoder2.GetString(1580666907) + height.ToString() + StringDecoder2.GetString(1580208110));
        object[] encoded = EncodeImage(image, background);
        byte[] data = (byte[])encoded[0];
        string filter = (string)encoded[1];
        writer.WriteLine(StringDecoder2.GetString(1580208098) + filter + StringDecoder2.GetString(1580208040));
        writer.WriteLine(StringDecoder2.GetString(1580208055));
        try
        {
            writer.WriteBuffer(data);
        }
        catch (IOException)
        {
            throw new Exception(StringDecoder2.GetString(1580207684));
        }
        writer.WriteLine(string.Empty);
    }

    /// <summary>
    /// Encodes according to the image format property. One value gives compressed bitmap data and
    /// another JPEG data; the third value produces both and keeps one. The result array holds the
    /// bytes at index 0 and the filter name at index 1.
    /// </summary>
    private object[] EncodeImage(Bitmap image, Color background)
    {
        string format = GetStringProperty(ImageFormatKey);
        byte[] flateData = null;
        if (format.Equals(StringDecoder2.GetString(1580207624)) || format.Equals(StringDecoder2.GetString(1580205238)))
        {
            flateData = EncodeFlateImage(image, background);
        }
        byte[] jpegData = null;
        if (format.Equals(StringDecoder2.GetString(1580207645)) || format.Equals(StringDecoder2.GetString(1580205238)))
        {
            jpegData = EncodeJpegImage(image);
        }
        string filter;
        byte[] data;
        if (format.Equals(StringDecoder2.GetString(1580207624)))
        {
            filter = StringDecoder2.GetString(1580205282);
            data = flateData;
        }
        else if (format.Equals(StringDecoder2.GetString(1580207645)))
        {
            filter = StringDecoder2.GetString(1580207639);
            data = jpegData;
        }
        else
        {
            // JPEG is kept only when it is under half the size of the compressed bitmap: a
            // 4000-byte JPEG beats 10000 bytes of compressed bitmap (below 5000), while a
            // 6000-byte one does not.
            filter = jpegData.Length < 0.5 * flateData.Length ? StringDecoder2.GetString(1580207639) : StringDecoder2.GetString(1580205282);
            data = filter.Equals(StringDecoder2.GetString(1580207639)) ? jpegData : flateData;
        }
        return new object[] { data, filter };
    }

    /// <summary>
    /// Saves the bitmap in memory format with the background, a format setting and quality 1,
    /// compresses those bytes with CompressionStream3 and writes them through an Ascii85Stream into
    /// output. output is read only after the encoder's using block has ended.
    /// </summary>
    private byte[] EncodeFlateImage(Bitmap image, Color background)
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (Ascii85Stream encoder = new Ascii85Stream(output))
            using (MemoryStream bitmapStream = new MemoryStream())
            {
                LayeredDictionary options = new LayeredDictionary();
                options.SetColor(EncoderSettings.BackgroundColorKey, background);
                options.SetText(EncoderSettings.FormatKey, StringDecoder2.GetString(1580640431));
                options.SetInt(EncoderSettings.QualityKey, 1);
                try
                {
                    BitmapGraphicsContext.SaveImage(image, ImageFormat.MemoryBmp, options, bitmapStream);
                    bitmapStream.Flush();
                    byte[] compressed = CompressionStream3.Compress(bitmapStream.ToArray());
                    encoder.Write(compressed, 0, compressed.Length);
                    encoder.Close();
                }
                catch (IOException)
                {
                    // An IOException is replaced by a new Exception with a decoded message and no
                    // inner exception.
                    throw new Exception(StringDecoder2.GetString(1580207657));
                }
            }
            return output.ToArray();
        }
    }

    /// <summary>
    /// Saves JPEG straight into the Ascii85Stream, with an empty option set. Any exception is
    /// replaced by a new Exception with no inner exception.
    /// </summary>
    private byte[] EncodeJpegImage(Bitmap image)
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (Ascii85Stream encoder = new Ascii85Stream(output))
            {
                try
                {
                    BitmapGraphicsContext.SaveImage(image, ImageFormat.Jpeg, new LayeredDictionary(), encoder);
                }
                catch (Exception)
                {
                    throw new Exception(StringDecoder2.GetString(1580207832));
                }
            }
            return output.ToArray();
        }
    }

    /// <summary>
    /// Compresses the raw bytes and writes them through an Ascii85Stream. WriteMaskResource uses it
    /// for packed mask bits.
    /// </summary>
    private byte[] EncodeCompressed(byte[] data)
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (Ascii85Stream encoder = new Ascii85Stream(output))
            {
                try
                {
                    byte[] compressed = CompressionStream3.Compress(data);
                    encoder.Write(compressed, 0, compressed.Length);
                }
                catch (Exception)
                {
                    throw new Exception(StringDecoder2.GetString(1580207772));
                }
            }
            output.Flush();
            return output.ToArray();
        }
    }

    /// <summary>
    /// Writes an image header that names an image resource written earlier, with the pixel size and
    /// a fixed 0 0 pair. It does not embed image data of its own.
    /// </summary>
    private void WritePatternImage(int width, int height, float offsetX, float offsetY, float scaledWidth, float scaledHeight, Color background, string imageName)
    {
        writer.WriteLine(StringDecoder2.GetString(1580250660));
        writer.WriteLine(StringDecoder2.GetString(1580207979));
        writer.WriteLine(StringDecoder2.GetString(1580207988) + width.ToString() + StringDecoder2.GetString(1580207882) + height.ToString());
        writer.WriteLine(StringDecoder2.GetString(1580207893));
        writer.WriteLine(StringDecoder2.GetString(1580207935));
        writer.WriteLine(string.Concat(new string[]
        {
            StringDecoder2.GetString(1580208067),
            width.ToString(),
            StringDecoder2.GetString(1580666907),
            height.ToString(),
            StringDecoder2.GetString(1580706615),
            0.ToString(),
            StringDecoder2.GetString(1580706615),
            0.ToString(),
            StringDecoder2.GetString(1580709332)
        }));
        writer.WriteLine(StringDecoder2.GetString(1580206407) + imageName);
        writer.WriteNewLine();
        writer.WriteLine(StringDecoder2.GetString(1580208055));
    }

    /// <summary>
    /// Same transform handling as DrawImage, including changing the caller's matrix in place, but
    /// the image is not flattened onto a background and the mask is written alongside it.
    /// </summary>
    internal void DrawMaskedImage(Bitmap image, Bitmap mask, Matrix transform)
    {
        int width = image.Width;
        int height = image.Height;
        int scaledWidth = (int)UnitConversion.PixelsToPoints((double)width);
        int scaledHeight = (int)UnitConversion.PixelsToPoints((double)height);
        Matrix scale = new Matrix((float)scaledWidth, 0f, 0f, (float)scaledHeight, 0f, 0f);
        transform.Multiply(scale);
        writer.WriteLine(StringDecoder2.GetString(1580565555));
        writer.WriteLine(StringDecoder2.GetString(1580207946));
        ConcatTransform(transform);
        WriteMaskedImage(image, mask, width, height, false);
        writer.WriteLine(StringDecoder2.GetString(1580566010));
    }

    /// <summary>
    /// Writes the image and the mask as separate named resources first, then a structure that
    /// refers to both by name, each described with the same pixel width and height.
    /// </summary>
    private void WriteMaskedImage(Bitmap image, Bitmap mask, int width, int height, bool invert)
    {
        string imageName = WriteImageResource(image);
        string maskName = WriteMaskResource(mask, width);
        writer.WriteLine(StringDecoder2.GetString(1580250660));
        writer.WriteLine(StringDecoder2.GetString(1580206357));
        writer.WriteLine(StringDecoder2.GetString(1580206374));
        writer.WriteLine(StringDecoder2.GetString(1580206390));
        writer.WriteLine(StringDecoder2.GetString(1580206536));
        writer.WriteLine(StringDecoder2.GetString(1580206548) + width.ToString() + StringDecoder2.GetString(1580206565) + height.ToString());
        writer.WriteLine(StringDecoder2.GetString(1580206581));
        writer.WriteLine(StringDecoder2.GetString(1580206494));
        writer.WriteLine(StringDecoder2.GetString(1580206525) + width.ToString() + StringDecoder2.GetString(1580666907) + height.ToString() + StringDecoder2.GetString(1580208110));
        writer.WriteLine(StringDecoder2.GetString(1580206155) + imageName);
        writer.WriteLine(StringDecoder2.GetString(1580206167));
        writer.WriteLine(StringDecoder2.GetString(1580206185));
        writer.WriteLine(StringDecoder2.GetString(1580206390));
        writer.WriteLine(StringDecoder2.GetString(1580206536));
        writer.WriteLine(StringDecoder2.GetString(1580206548) + width.ToString() + StringDecoder2.GetString(1580206565) + height.ToString());
        writer.WriteLine(StringDecoder2.GetString(1580206201));
        writer.WriteLine(StringDecoder2.GetString(1580206082));
        writer.WriteLine(StringDecoder2.GetString(1580206525) + width.ToString() + StringDecoder2.GetString(1580666907) + height.ToString() + StringDecoder2.GetString(1580208110));
        writer.WriteLine(StringDecoder2.GetString(1580206155) + maskName);
        writer.WriteLine(StringDecoder2.GetString(1580206167));
        writer.WriteLine(StringDecoder2.GetString(1580206121));
        writer.WriteLine(StringDecoder2.GetString(1580208055));
    }

    /// <summary>
    /// Names the resource with a decoded prefix and the next counter value, encodes the image and
    /// then disposes the bitmap. Callers must read any size they need before calling this. The data
    /// is followed by a line that binds the name.
    /// </summary>
    private string WriteImageResource(Bitmap image)
    {
        string name = StringDecoder2.GetString(1580206129) + (imageCounter++).ToString();
        object[] encoded = EncodeImage(image, Color.Empty);
        byte[] data = (byte[])encoded[0];
        string filter = (string)encoded[1];
        image.Dispose();
        writer.WriteLine(StringDecoder2.GetString(1580206279) + filter + StringDecoder2.GetString(1580206329));
        try
        {
            writer.WriteBuffer(data);
        }
        catch (IOException)
        {
            throw new Exception(StringDecoder2.GetString(1580207684));
        }
        writer.WriteLine(string.Empty);
        writer.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580206248));
        return name;
    }

    /// <summary>
    /// Copies each row of the 1-bit mask into a packed buffer with rows of width/8 bytes, rounded
    /// up. It then disposes the mask, compresses and encodes the bytes, and binds them to a fresh
    /// name from the shared image counter.
    /// </summary>
    private string WriteMaskResource(Bitmap mask, int width)
    {
        string name = StringDecoder2.GetString(1580206129) + (imageCounter++).ToString();
        int rowBytes = width / 8;
        if (width % 8 > 0)
        {
            rowBytes++;
        }
        byte[] bits = new byte[Math.Abs(rowBytes * mask.Height)];
        BitmapData data = mask.LockBits(new Rectangle(0, 0, mask.Width, mask.Height), ImageLockMode.ReadOnly, mask.PixelFormat);
        for (int row = 0; row < mask.Height; row++)
        {
            Marshal.Copy(new IntPtr((long)data.Scan0 + (long)(row * data.Stride)), bits, row * rowBytes, rowBytes);
        }
        mask.Dispose();
        byte[] encoded = EncodeCompressed(bits);
        writer.WriteLine(StringDecoder2.GetString(1580206264));
        try
        {
            writer.WriteBuffer(encoded);
        }
        catch (IOException)
        {
            throw new Exception(StringDecoder2.GetString(1580207684));
        }
        writer.WriteLine(string.Empty);
        writer.WriteLine(StringDecoder2.GetString(1580711127) + name + StringDecoder2.GetString(1580206248));
        return name;
    }

    /// <summary>
    /// The float and double overloads all widen their coordinates and end in WriteStringAt.
    /// </summary>
    internal void WriteTextAt(string text, float x, float y)
    {
        WriteTextAtDouble(text, (double)x, (double)y);
    }

    internal void WriteTextAt(string text, float[] advances, float x, float y)
    {
        WriteTextAtDouble(text, advances, (double)x, (double)y);
    }

    internal void WriteTextAtDouble(string text, double x, double y)
    {
        WriteStringAt(text, x, y);
    }

    internal void WriteTextAtDouble(string text, float[] advances, double x, double y)
    {
        WriteStringAt(text, advances, x, y);
    }

    /// <summary>
    /// For a WrappedBrush2, only what changed is written: a new brush goes through SetFillBrush and
    /// a new width through SetWidthChanged, so an unchanged brush and width write nothing. Any
    /// other brush replaces the outline pen.
    /// </summary>
    internal void SetStroke(Brush brush, float width)
    {
        if (brush is WrappedBrush2)
        {
            if (!GetOutlinePen().Brush.Equals(brush) || !(GetOutlinePen().Width == width))
            {
                if (!GetOutlinePen().Brush.Equals(brush))
                {
                    SetFillBrush(brush);
                }
                if (!(GetOutlinePen().Width == width))
                {
                    SetWidthChanged(width);
                }
            }
        }
        else
        {
            SetOutlinePen(new Pen(brush, width));
        }
    }

    internal void SetTextOnly(bool value)
    {
        textOnly = value;
    }

    internal bool GetTextOnly()
    {
        return textOnly;
    }

    internal void SetUnderlined(bool value)
    {
        underlined = value;
    }

    internal bool GetUnderlined()
    {
        return underlined;
    }

    /// <summary>
    /// Uses the class-wide pattern and the invariant number format, so every number written matches
    /// in style and separator.
    /// </summary>
    protected string FormatNumber(double value)
    {
        return value.ToString(numberFormatPattern, numberFormat);
    }

    /// <summary>
    /// Returns a clone, so a caller that modifies the result leaves this instance's transform
    /// unchanged.
    /// </summary>
    internal override Matrix GetTransform()
    {
        return Transform.Clone();
    }

    /// <summary>
    /// The base receives the matrix as given, even when it is null. Only the written line falls
    /// back to the identity matrix. All six elements are written, followed by the suffix that marks
    /// a replacing transform.
    /// </summary>
    internal override void SetTransform(Matrix matrix)
    {
        base.SetTransform(matrix);
        if (matrix == null)
        {
            matrix = new Matrix();
        }
        writer.WriteLine(StringDecoder2.GetString(1580293795) + FormatNumber(matrix.Elements[0]) + StringDecoder2.GetString(1580706615) + FormatNumber(matrix.Elements[1]) + StringDecoder2.GetString(1580706615) + FormatNumber(matrix.Elements[2]) + StringDecoder2.GetString(1580706615) + FormatNumber(matrix.Elements[3]) + StringDecoder2.GetString(1580706615) + FormatNumber(matrix.Elements[4]) + StringDecoder2.GetString(1580706615) + FormatNumber(matrix.Elements[5]) + StringDecoder2.GetString(1580206851));
    }

    /// <summary>
    /// Writes the same six-element line as SetTransform but with a different suffix. It passes the
    /// matrix to base.SetTransform as well.
    /// </summary>
    internal override void ConcatTransform(Matrix matrix)
    {
        base.SetTransform(matrix);
        writer.WriteLine(StringDecoder2.GetString(1580293795) + FormatNumber(matrix.Elements[0]) + StringDecoder2.GetString(1580706615) + FormatNumber(matrix.Elements[1]) + StringDecoder2.GetString(1580706615) + FormatNumber(matrix.Elements[2]) + StringDecoder2.GetString(1580706615) + FormatNumber(matrix.Elements[3]) + StringDecoder2.GetString(1580706615) + FormatNumber(matrix.Elements[4]) + StringDecoder2.GetString(1580706615) + FormatNumber(matrix.Elements[5]) + StringDecoder2.GetString(1580207054));
    }

    /// <summary>
    /// Updates the base state and writes the offset, so the recorded transform and the output move
    /// together.
    /// </summary>
    internal override void Translate(double x, double y)
    {
        base.Translate(x, y);
        writer.WriteLine(FormatNumber(x) + StringDecoder2.GetString(1580706615) + FormatNumber(y) + StringDecoder2.GetString(1580667118));
    }

    internal override void Rotate(double angle)
    {
        // 57.29577951308232 is 180/π, so radians become degrees: π/2 is written as 90. The value
        // is narrowed to float before formatting.
        writer.WriteLine(FormatNumber((float)(angle * 57.29577951308232)) + StringDecoder2.GetString(1580207070));
    }

    internal override void Scale(double scaleX, double scaleY)
    {
        writer.WriteLine(FormatNumber(scaleX) + StringDecoder2.GetString(1580706615) + FormatNumber(scaleY) + StringDecoder2.GetString(1580207084));
    }

    internal override void Shear(double shearX, double shearY)
    {
        // Written with the y shear before the x shear, between two fixed tokens.
        writer.WriteLine(string.Concat(new string[]
        {
            StringDecoder2.GetString(1580207075),
            FormatNumber(shearY),
            StringDecoder2.GetString(1580706615),
            FormatNumber(shearX),
            StringDecoder2.GetString(1580207094)
        }));
    }

    internal void OnTransformChanged(Matrix matrix)
    {
    }

    /// <summary>
    /// A null path gives null. Otherwise the clone is transformed, so the caller's path is never
    /// modified.
    /// </summary>
    private GraphicsPath TransformPath(Matrix matrix, GraphicsPath path)
    {
        GraphicsPath result;
        if (path == null)
        {
            result = null;
        }
        else
        {
            GraphicsPath copy = (GraphicsPath)path.Clone();
            copy.Transform(matrix);
            result = copy;
        }
        return result;
    }

    private GraphicsPath TransformPath(GraphicsPath path)
    {
        return TransformPath(GetTransform(), path);
    }

    /// <summary>
    /// Replacing the bounds also drops the path clip, so clipping starts again from the plain
    /// rectangle.
    /// </summary>
    internal void SetClipBounds(Rectangle bounds)
    {
        clipBounds = bounds;
        clipPath = null;
    }

    /// <summary>
    /// Keeps an approximate clip. The first path is stored as a transformed copy. A later path
    /// narrows the clip to the intersection of the two bounding rectangles: bounds (0, 0, 100, 100)
    /// and (50, 50, 100, 100) leave (50, 50, 50, 50). A null path clears an existing clip. The
    /// untransformed path is then written to the output.
    /// </summary>
    internal void IntersectClip(GraphicsPath path)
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
        LogPath(path);
    }

    /// <summary>
    /// Both flags stay set after the call, so every later text call keeps the flagged emission
    /// until the setters clear it.
    /// </summary>
    internal void WriteFlaggedText(string text, float x, float y)
    {
        textOnly = true;
        underlined = true;
        WriteTextAt(text, x, y);
    }

    internal void AddClipPath(GraphicsPath path)
    {
        SetClip(path);
        ClosePath();
    }

    /// <summary>
    /// Routes through IntersectClip, so setting a clip narrows the current clip instead of
    /// replacing it.
    /// </summary>
    internal override void SetClip(GraphicsPath path)
    {
        IntersectClip(path);
    }

    /// <summary>
    /// RectangleF.IsEmpty is true when the width or height is zero or less, so such rectangles
    /// write nothing. The line lists x, y, width and height.
    /// </summary>
    internal void LogRectangle(RectangleF rectangle)
    {
        if (!rectangle.IsEmpty)
        {
            if (rectangleClipEnabled)
            {
                writer.WriteLine(FormatNumber(rectangle.X) + StringDecoder2.GetString(1580706615) + FormatNumber(rectangle.Y) + StringDecoder2.GetString(1580706615) + FormatNumber(rectangle.Width) + StringDecoder2.GetString(1580706615) + FormatNumber(rectangle.Height) + StringDecoder2.GetString(1580207002));
            }
        }
    }

    /// <summary>
    /// A null path writes nothing. The path's closed state picks between two clip lines.
    /// </summary>
    internal void LogPath(GraphicsPath path)
    {
        if (path != null)
        {
            bool closed = WritePath(path);
            writer.WriteLine(closed ? StringDecoder2.GetString(1580207020) : StringDecoder2.GetString(1580565906));
        }
    }

    /// <summary>
    /// Builds a winding-mode rectangle path and intersects it like any other clip, so it is also
    /// mapped through the current transform.
    /// </summary>
    internal void ClipToRectangle(float x, float y, float width, float height)
    {
        GraphicsPath path = new GraphicsPath(FillMode.Winding);
        path.AddRectangle(new RectangleF(x, y, width, height));
        IntersectClip(path);
    }

    /// <summary>
    /// Writes a ClosePath line before the path commands. PathCommandWriter then flattens the path
    /// into the writer and reports whether it ended closed.
    /// </summary>
    private bool WritePath(GraphicsPath path)
    {
        ClosePath();
        PathCommandWriter pathWriter = new PathCommandWriter(writer, true, false);
        return pathWriter.Flatten(path);
    }

    internal void ClosePath()
    {
        writer.WriteLine(StringDecoder2.GetString(1580207015));
    }

    /// <summary>
    /// Writes the current state out again. The cached brush and pen fields are nulled first so the
    /// setters see a change and write lines. The current transform is swapped for identity and then
    /// set back, so SetTransform writes it. Brush, clip, transform and pen are written in that
    /// order.
    /// </summary>
    protected void ClearGraphicsState()
    {
        Brush brush = base.GetDefaultBrush();
        defaultBrush = null;
        SetFillBrush(brush);
        GraphicsPath clip = clipPath;
        SetClip(clip);
        Matrix matrix = Transform;
        Transform = new Matrix();
        SetTransform(matrix);
        Pen pen = GetOutlinePen();
        outlinePen = null;
        SetOutlinePen(pen);
    }

    internal override void SetWidthChanged(float width)
    {
        writer.WriteLine(FormatNumber(width) + StringDecoder2.GetString(1580207029));
    }

    /// <summary>
    /// Round and Square have their own lines; Flat and any other cap share a third.
    /// </summary>
    internal override void SetLineCap(LineCap cap)
    {
        switch (cap)
        {
            case LineCap.Round:
                writer.WriteLine(StringDecoder2.GetString(1580206668));
                break;
            case LineCap.Square:
                writer.WriteLine(StringDecoder2.GetString(1580206662));
                break;
            case LineCap.Flat:
            default:
                writer.WriteLine(StringDecoder2.GetString(1580206680));
                break;
        }
    }

    /// <summary>
    /// Miter and Round have their own lines; Bevel, MiterClipped and any other join share a third.
    /// </summary>
    internal override void SetLineJoin(LineJoin join)
    {
        switch (join)
        {
            case LineJoin.Miter:
                writer.WriteLine(StringDecoder2.GetString(1580206674));
                break;
            case LineJoin.Round:
                writer.WriteLine(StringDecoder2.GetString(1580206692));
                break;
            case LineJoin.Bevel:
            case LineJoin.MiterClipped:
            default:
                writer.WriteLine(StringDecoder2.GetString(1580206718));
                break;
        }
    }

    internal override void SetMiterLimit(float limit)
    {
        writer.WriteLine(FormatNumber(limit) + StringDecoder2.GetString(1580206704));
    }

    /// <summary>
    /// Pattern entries are multiples of the line width: even indexes are dashes and odd ones gaps.
    /// A round cap shortens each dash by the width and lengthens each gap by the same amount to
    /// absorb the cap's overhang. Pattern {3, 1} at width 2 gives 4 and 4 with round caps, and 6
    /// and 2 with flat caps.
    /// </summary>
    internal override void ApplyDashStyle(double[] pattern, double offset, DashCap cap, float width)
    {
        float[] dashes = new float[pattern.Length];
        float capExtension = 0f;
        if (cap == DashCap.Round)
        {
            capExtension = width;
        }
        for (int i = 0; i < pattern.Length; i++)
        {
            if ((i & 1) == 0)
            {
                dashes[i] = (float)pattern[i] * width - capExtension;
                // A zero-length dash becomes width/100, 0.02 at width 2, replacing the round-cap
                // adjustment.
                if (pattern[i] == 0d)
                {
                    dashes[i] = width / 100f;
                }
            }
            else
            {
                dashes[i] = (float)pattern[i] * width + capExtension;
            }
        }
        writer.WriteIndented(StringDecoder2.GetString(1580293795));
        for (int i = 0; i < dashes.Length; i++)
        {
            writer.WriteIndented(FormatNumber(dashes[i]) + StringDecoder2.GetString(1580706615));
        }
        // The offset is written as given, not multiplied by the width.
        writer.WriteLine(StringDecoder2.GetString(1580264450) + FormatNumber(offset) + StringDecoder2.GetString(1580206603));
    }

    /// <summary>
    /// Writes the fill color; the false argument selects the non-stroke line in WriteColor.
    /// </summary>
    internal override void ApplySolidBrush(SolidBrush brush)
    {
        WriteColor(brush.Color, false);
    }

    /// <summary>
    /// Dispatches on the wrapped inner brush and keeps the wrapper's wrap mode and bounds. Other
    /// inner brush types write nothing.
    /// </summary>
    internal override void SetBrush(WrappedBrush2 brush)
    {
        if (brush.GetInnerBrush() is LinearGradientBrush)
        {
            WriteLinearGradient((LinearGradientBrush)brush.GetInnerBrush(), brush.GetWrapMode(), brush.GetBounds());
        }
        else if (brush.GetInnerBrush() is PathGradientBrush)
        {
            WritePathGradient((PathGradientBrush)brush.GetInnerBrush(), brush.GetWrapMode(), brush.GetBounds());
        }
    }

    /// <summary>
    /// A bare linear gradient is drawn clamped over its own rectangle.
    /// </summary>
    internal override void SetBrush(LinearGradientBrush brush)
    {
        WriteLinearGradient(brush, WrapMode.Clamp, brush.Rectangle);
    }

    /// <summary>
    /// Samples the gradient into a 64-color ramp and writes it under a fresh pattern name. In Clamp
    /// mode the state is saved and the ramp is written inline with the brush transform. Any other
    /// wrap mode defines a named pattern and paints it into a tile cell the size of the brush
    /// rectangle.
    /// </summary>
    internal void WriteLinearGradient(LinearGradientBrush brush, WrapMode wrapMode, RectangleF bounds)
    {
        float[] positions = null;
        Color[] colors = null;
        try
        {
            // GDI+ throws ArgumentException when a brush has no preset interpolation colors. The
            // fallback below rebuilds colors from LinearColors and the Blend.
            positions = brush.InterpolationColors.Positions;
            colors = brush.InterpolationColors.Colors;
        }
        catch (ArgumentException)
        {
            // With no Blend, or a single-factor Blend, the two linear colors are placed at 0 and
            // 1.
            if (brush.LinearColors != null && (brush.Blend == null || brush.Blend.Factors.Length == 1))
            {
                positions = new float[] { 0f, 1f };
                colors = brush.LinearColors;
            }
            else if (brush.LinearColors != null && (brush.Blend != null && brush.Blend.Factors.Length > 1))
            {
                // Each blend factor mixes the two end colors. From black to white, a factor of 0.5
                // gives 0 + (int)(0.5 × 1 × 255) = 127 in each channel. Alpha is dropped, so every
                // mixed color is opaque.
                positions = brush.Blend.Positions;
                float[] factors = brush.Blend.Factors;
                colors = new Color[brush.Blend.Factors.Length];
                float red = (brush.LinearColors[1].R - brush.LinearColors[0].R) / 255f;
                float green = (brush.LinearColors[1].G - brush.LinearColors[0].G) / 255f;
                float blue = (brush.LinearColors[1].B - brush.LinearColors[0].B) / 255f;
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = Color.FromArgb(
                        brush.LinearColors[0].R + (int)(factors[i] * red * 255f),
                        brush.LinearColors[0].G + (int)(factors[i] * green * 255f),
                        brush.LinearColors[0].B + (int)(factors[i] * blue * 255f));
                }
            }
        }

        Color[] ramp = InterpolateColors(positions, colors, gradientSteps);
        byte[] rampData = EncodeColors(ramp);
        float[] elements = brush.Transform.Elements;
        string patternName = StringDecoder2.GetString(1580206594) + (patternCounter++).ToString();
        // In Clamp mode, PushState saves brush and pen and writes a save line before the inline
        // gradient. The tiled branch writes a named definition instead.
        if (wrapMode == WrapMode.Clamp)
        {
            PushState();
            writer.WriteLine(StringDecoder2.GetString(1580250660));
        }
        else
        {
            writer.WriteLine(StringDecoder2.GetString(1580711127) + patternName + StringDecoder2.GetString(1580206615));
        }
        writer.WriteLine(StringDecoder2.GetString(1580206633));
        writer.WriteLine(StringDecoder2.GetString(1580246103));
        writer.WriteLine(StringDecoder2.GetString(1580206644));
        writer.WriteLine(StringDecoder2.GetString(1580206812));
        // The gradient axis is fixed from 0, 0 to 1, 0; its position and direction come only from
        // the brush transform elements written later.
        writer.WriteLine(string.Concat(new string[]
        {
            StringDecoder2.GetString(1580206819),
            0.ToString(),
            StringDecoder2.GetString(1580706615),
            0.ToString(),
            StringDecoder2.GetString(1580706615),
            1.ToString(),
            StringDecoder2.GetString(1580706615),
            0.ToString(),
            StringDecoder2.GetString(1580709332)
        }));
        writer.WriteLine(StringDecoder2.GetString(1580246019));
        writer.WriteLine(StringDecoder2.GetString(1580206835));
        writer.WriteLine(StringDecoder2.GetString(1580206746));
        writer.WriteLine(StringDecoder2.GetString(1580206758));
        writer.WriteLine(StringDecoder2.GetString(1580209483));
        writer.WriteIndented(StringDecoder2.GetString(1580209496));
        writer.WriteBuffer(rampData);
        writer.WriteNewLine();
        writer.WriteLine(StringDecoder2.GetString(1580209511));
        writer.WriteLine(StringDecoder2.GetString(1580209420) + gradientSteps.ToString() + StringDecoder2.GetString(1580709332));
        writer.WriteLine(StringDecoder2.GetString(1580209410) + (gradientSteps - 1).ToString() + StringDecoder2.GetString(1580709332));
        writer.WriteLine(StringDecoder2.GetString(1580207935));
        writer.WriteLine(StringDecoder2.GetString(1580290562));
        if (wrapMode == WrapMode.Clamp)
        {
            writer.WriteLine(StringDecoder2.GetString(1580209452));
            writer.WriteLine(StringDecoder2.GetString(1580290562));
            writer.WriteLine(StringDecoder2.GetString(1580290562));
            writer.WriteLine(StringDecoder2.GetString(1580709942) + FormatNumber(elements[0]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[1]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[2]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[3]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[4]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[5]) + StringDecoder2.GetString(1580209462));
        }
        else
        {
            writer.WriteLine(StringDecoder2.GetString(1580209617));
            writer.WriteLine(StringDecoder2.GetString(1580290562));
            writer.WriteLine(StringDecoder2.GetString(1580668707));
            // Absolute values keep the tile cell positive for a mirrored brush rectangle.
            string width = FormatNumber(Math.Abs(brush.Rectangle.Width));
            string height = FormatNumber(Math.Abs(brush.Rectangle.Height));
            writer.WriteLine(StringDecoder2.GetString(1580250660));
            writer.WriteLine(StringDecoder2.GetString(1580209653));
            writer.WriteLine(StringDecoder2.GetString(1580209536));
            writer.WriteLine(StringDecoder2.GetString(1580209581));
            writer.WriteLine(string.Concat(new string[]
            {
                StringDecoder2.GetString(1580209593),
                0.ToString(),
                StringDecoder2.GetString(1580706615),
                0.ToString(),
                StringDecoder2.GetString(1580706615),
                width,
                StringDecoder2.GetString(1580706615),
                height,
                StringDecoder2.GetString(1580709332)
            }));
            writer.WriteLine(StringDecoder2.GetString(1580209231) + width);
            writer.WriteLine(StringDecoder2.GetString(1580209245) + height);
            writer.WriteLine(StringDecoder2.GetString(1580209235));
            writer.WriteLine(StringDecoder2.GetString(1580565555));
            writer.WriteLine(patternName + StringDecoder2.GetString(1580209276) + FormatNumber(elements[0]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[1]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[2]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[3]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[4]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[5]) + StringDecoder2.GetString(1580209462));
            writer.WriteLine(string.Concat(new string[]
            {
                0.ToString(),
                StringDecoder2.GetString(1580706615),
                0.ToString(),
                StringDecoder2.GetString(1580706615),
                width,
                StringDecoder2.GetString(1580706615),
                height,
                StringDecoder2.GetString(1580209271)
            }));
            writer.WriteLine(StringDecoder2.GetString(1580209159));
            writer.WriteLine(StringDecoder2.GetString(1580290562));
            writer.WriteLine(StringDecoder2.GetString(1580209178));
        }
    }

    /// <summary>
    /// A bare path gradient is drawn clamped over its own rectangle.
    /// </summary>
    internal override void SetPathGradientBrush(PathGradientBrush brush)
    {
        WritePathGradient(brush, WrapMode.Clamp, brush.Rectangle);
    }

    /// <summary>
    /// Follows the same steps as WriteLinearGradient with a radial geometry instead of an axis.
    /// With fewer than two interpolation colors, the ramp runs from the first surround color at 0
    /// to the center color at 1. The tile cell is a square twice the radius on each side, so bounds
    /// of 80x40 give an 80x80 cell.
    /// </summary>
    internal void WritePathGradient(PathGradientBrush brush, WrapMode wrapMode, RectangleF bounds)
    {
        float radius = (float)bounds.Width / 2f;
        Color[] colors = brush.InterpolationColors.Colors;
        float[] positions = brush.InterpolationColors.Positions;
        if (colors.Length < 2)
        {
            colors = new Color[] { brush.SurroundColors[0], brush.CenterColor };
            positions = new float[] { 0f, 1f };
        }
        Color[] ramp = InterpolateColors(positions, colors, gradientSteps);
        byte[] rampData = EncodeColors(ramp);
        float[] elements = brush.Transform.Elements;
        string patternName = StringDecoder2.GetString(1580206594) + (patternCounter++).ToString();
        if (wrapMode == WrapMode.Clamp)
        {
            PushState();
            writer.WriteLine(StringDecoder2.GetString(1580250660));
        }
        else
        {
            writer.WriteLine(StringDecoder2.GetString(1580711127) + patternName + StringDecoder2.GetString(1580206615));
        }
        writer.WriteLine(StringDecoder2.GetString(1580206633));
        writer.WriteLine(StringDecoder2.GetString(1580246103));
        writer.WriteLine(StringDecoder2.GetString(1580209206));
        writer.WriteLine(StringDecoder2.GetString(1580206812));
        // The six values are 0.5, 0.5, 0, 0.5, 0.5, 0.5: two circles centred at (0.5, 0.5), one of
        // radius 0 and one of radius 0.5, inside the unit square.
        writer.WriteLine(StringDecoder2.GetString(1580206819) + FormatNumber(0.5) + StringDecoder2.GetString(1580706615) + FormatNumber(0.5) + StringDecoder2.GetString(1580706615) + FormatNumber(0d) + StringDecoder2.GetString(1580706615) + FormatNumber(0.5) + StringDecoder2.GetString(1580706615) + FormatNumber(0.5) + StringDecoder2.GetString(1580706615) + FormatNumber(0.5) + StringDecoder2.GetString(1580709332));
        writer.WriteLine(StringDecoder2.GetString(1580246019));
        writer.WriteLine(StringDecoder2.GetString(1580206835));
        writer.WriteLine(StringDecoder2.GetString(1580206746));
        writer.WriteLine(StringDecoder2.GetString(1580206758));
        writer.WriteLine(StringDecoder2.GetString(1580209483));
        writer.WriteIndented(StringDecoder2.GetString(1580209496));
        writer.WriteBuffer(rampData);
        writer.WriteNewLine();
        writer.WriteLine(StringDecoder2.GetString(1580209511));
        writer.WriteLine(StringDecoder2.GetString(1580209420) + gradientSteps.ToString() + StringDecoder2.GetString(1580709332));
        writer.WriteLine(StringDecoder2.GetString(1580209410) + (gradientSteps - 1).ToString() + StringDecoder2.GetString(1580709332));
        writer.WriteLine(StringDecoder2.GetString(1580207935));
        writer.WriteLine(StringDecoder2.GetString(1580290562));
        if (wrapMode == WrapMode.Clamp)
        {
            writer.WriteLine(StringDecoder2.GetString(1580209452));
            writer.WriteLine(StringDecoder2.GetString(1580290562));
            writer.WriteLine(StringDecoder2.GetString(1580290562));
            writer.WriteLine(StringDecoder2.GetString(1580709942) + FormatNumber(elements[0]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[1]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[2]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[3]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[4]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[5]) + StringDecoder2.GetString(1580209462));
        }
        else
        {
            writer.WriteLine(StringDecoder2.GetString(1580209617));
            writer.WriteLine(StringDecoder2.GetString(1580290562));
            writer.WriteLine(StringDecoder2.GetString(1580668707));
            float width = radius * 2f;
            float height = radius * 2f;
            writer.WriteLine(StringDecoder2.GetString(1580250660));
            writer.WriteLine(StringDecoder2.GetString(1580209653));
            writer.WriteLine(StringDecoder2.GetString(1580209536));
            writer.WriteLine(StringDecoder2.GetString(1580209581));
            writer.WriteLine(string.Concat(new string[]
            {
                StringDecoder2.GetString(1580209593),
                0.ToString(),
                StringDecoder2.GetString(1580706615),
                0.ToString(),
                StringDecoder2.GetString(1580706615),
                FormatNumber(width),
                StringDecoder2.GetString(1580706615),
                FormatNumber(height),
                StringDecoder2.GetString(1580709332)
            }));
            writer.WriteLine(StringDecoder2.GetString(1580209231) + FormatNumber(width));
            writer.WriteLine(StringDecoder2.GetString(1580209245) + FormatNumber(height));
            writer.WriteLine(StringDecoder2.GetString(1580209235));
            writer.WriteLine(StringDecoder2.GetString(1580565555));
            writer.WriteLine(patternName + StringDecoder2.GetString(1580209276) + FormatNumber(elements[0]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[1]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[2]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[3]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[4]) + StringDecoder2.GetString(1580706615) + FormatNumber(elements[5]) + StringDecoder2.GetString(1580209462));
            writer.WriteLine(string.Concat(new string[]
            {
                0.ToString(),
                StringDecoder2.GetString(1580706615),
                0.ToString(),
                StringDecoder2.GetString(1580706615),
                FormatNumber(width),
                StringDecoder2.GetString(1580706615),
                FormatNumber(height),
                StringDecoder2.GetString(1580209271)
            }));
            writer.WriteLine(StringDecoder2.GetString(1580209159));
            writer.WriteLine(StringDecoder2.GetString(1580290562));
            writer.WriteLine(StringDecoder2.GetString(1580209178));
        }
    }

    /// <summary>
    /// Turns a texture into a tiled pattern. The offset comes from transform elements 4 and 5 and
    /// the scale from elements 0 and 3, so rotation and shear are ignored. A 16x16 image at scale 2
    /// gives a 32x32 cell starting at the offset. The width and height are read before
    /// WriteImageResource, because that call disposes the bitmap.
    /// </summary>
    internal override void SetBrush(TextureBrush brush)
    {
        // The cast throws InvalidCastException for a brush whose image is not a Bitmap, such as a
        // metafile.
        Bitmap image = (Bitmap)brush.Image;
        int width = image.Width;
        int height = image.Height;
        float offsetX = brush.Transform.Elements[4];
        float offsetY = brush.Transform.Elements[5];
        float scaledWidth = image.Width * brush.Transform.Elements[0];
        float scaledHeight = image.Height * brush.Transform.Elements[3];
        string imageName = WriteImageResource(image);
        writer.WriteLine(StringDecoder2.GetString(1580250660));
        writer.WriteLine(StringDecoder2.GetString(1580209653));
        writer.WriteLine(StringDecoder2.GetString(1580209536));
        writer.WriteLine(StringDecoder2.GetString(1580209581));
        writer.WriteLine(StringDecoder2.GetString(1580209593) + FormatNumber(offsetX) + StringDecoder2.GetString(1580706615) + FormatNumber(offsetY) + StringDecoder2.GetString(1580706615) + FormatNumber(offsetX + Math.Abs(scaledWidth)) + StringDecoder2.GetString(1580706615) + FormatNumber(offsetY + Math.Abs(scaledHeight)) + StringDecoder2.GetString(1580709332));
        writer.WriteLine(StringDecoder2.GetString(1580209231) + FormatNumber(Math.Abs(scaledWidth)));
        writer.WriteLine(StringDecoder2.GetString(1580209245) + FormatNumber(Math.Abs(scaledHeight)));
        writer.WriteLine(StringDecoder2.GetString(1580209374));
        writer.WriteLine(StringDecoder2.GetString(1580711842));
        writer.WriteLine(StringDecoder2.GetString(1580296266));
        writer.WriteLine(StringDecoder2.GetString(1580207946));
        // With a negative scale the image is mirrored, so the origin shifts by the scaled size to
        // keep the mirrored tile inside its cell. Example: scaledWidth -40 adds 40 to the
        // translation.
        float translateX = offsetX;
        if (scaledWidth < 0f)
        {
            translateX = offsetX - scaledWidth;
        }
        float translateY = offsetY;
        if (scaledHeight < 0f)
        {
            translateY = offsetY - scaledHeight;
        }
        writer.WriteLine(FormatNumber(translateX) + StringDecoder2.GetString(1580706615) + FormatNumber(translateY) + StringDecoder2.GetString(1580667118));
        writer.WriteLine(FormatNumber(scaledWidth) + StringDecoder2.GetString(1580706615) + FormatNumber(scaledHeight) + StringDecoder2.GetString(1580207084));
        WritePatternImage(width, height, offsetX, offsetY, scaledWidth, scaledHeight, Color.Empty, imageName);
        // The bitmap was already disposed by WriteImageResource. Disposing a System.Drawing image
        // a second time has no further effect.
        image.Dispose();
        writer.WriteLine(StringDecoder2.GetString(1580668665));
        writer.WriteLine(StringDecoder2.GetString(1580209159));
        writer.WriteLine(StringDecoder2.GetString(1580290562));
        writer.WriteLine(StringDecoder2.GetString(1580209385));
        writer.WriteNewLine();
        writer.WriteLine(StringDecoder2.GetString(1580209392));
    }

    /// <summary>
    /// Decodes the hatch pattern bytes from HatchBrushImageCache into a bitmap. It then draws the
    /// bitmap as a tiled texture with an identity transform, so hatches take the same path as
    /// texture brushes. Any failure is rethrown wrapped, with the cause as its inner exception.
    /// </summary>
    internal override void SetHatchBrush(HatchBrush brush)
    {
        byte[] pattern = HatchBrushImageCache.GetPatternBytes(brush);
        try
        {
            using (MemoryStream patternStream = new MemoryStream(pattern))
            using (Bitmap bitmap = new Bitmap(patternStream))
            {
                using (TextureBrush texture = new TextureBrush(bitmap, WrapMode.Tile))
                {
                    texture.Transform = new Matrix(1f, 0f, 0f, 1f, 0f, 0f);
                    SetBrush(texture);
                }
            }
        }
        catch (Exception e)
        {
            throw new Exception(StringDecoder2.GetString(1580666479), e);
        }
    }

    /// <summary>
    /// Brush types without a dedicated override write nothing; only a message naming this class and
    /// the brush type is reported.
    /// </summary>
    internal override void ApplyBrush(Brush brush)
    {
        ReportMessage(GetType().Name + StringDecoder2.GetString(1580209283) + brush.GetType().Name);
    }

    /// <summary>
    /// Does work only when the typeface changes or no font entry exists yet. A font already known
    /// to the font writer is reused, derived to the new size or cloned with the new custom flag
    /// when those differ. A new font is normalized to a 1 point native font with a y-mirrored
    /// transform, and gets a default formatter or, when it has aliases, a SymbolTable4 registered
    /// under its key so later fonts with that key share it.
    /// </summary>
    internal override void SetTransformState(FontBase3 font)
    {
        if (!font.GetGlyphMetrics().GetTypeface().Equals(currentFont.GetGlyphMetrics().GetTypeface()) || fontWriter.GetEntries().Count == 0)
        {
            FontWrapper cached = fontWriter.Lookup((FontWrapper)font);
            if (cached != null)
            {
                if (!(cached.GetGlyphMetrics().GetSize() == font.GetGlyphMetrics().GetSize()))
                {
                    cached = (FontWrapper)cached.Derive(font.GetGlyphMetrics().GetSize());
                }
                if (!(((FontWrapper)GetTransformState()).HasCustomFlag() == ((FontWrapper)font).HasCustomFlag()))
                {
                    cached = (FontWrapper)cached.Clone();
                    cached.SetCustomFlag(((FontWrapper)font).HasCustomFlag());
                }
                base.SetTransformState(cached);
            }
            else
            {
                base.SetTransformState(font);
                // A 12 point native font, for example, is replaced by the same family and style at
                // 1 point; fonts already at 1 point, or without a native font, are kept as they
                // are.
                if (font.NativeFont() != null && !(font.NativeFont().Size == 1f))
                {
                    FontReference reference = ((FontWrapper)font).GetInnerFont().Clone();
                    reference.SetFont(new Font(font.NativeFont().FontFamily, 1f, font.NativeFont().Style));
                    base.SetTransformState(new FontWrapper(reference));
                }
                ((FontWrapper)base.GetTransformState()).GetInnerFont().GetTransform().Multiply(new Matrix(1f, 0f, 0f, -1f, 0f, 0f));
                fontEncoding = FontRegistry.GetInstance().GetFormatter(StringDecoder2.GetString(1580665019));
                string[] aliases = GetTransformState().Aliases();
                if (aliases != null)
                {
                    string key = CodeStreamWriter.BuildKey((FontWrapper)font);
                    if (FontRegistry.GetInstance().Contains(key))
                    {
                        fontEncoding = FontRegistry.GetInstance().GetFormatter(key);
                    }
                    else
                    {
                        Dictionary<string, IPointSample> tables = GetTransformState().Tables();
                        fontEncoding = new SymbolTable4(aliases, tables, key, false);
                        FontRegistry.GetInstance().Register(key, fontEncoding);
                    }
                }
            }
        }
    }

    internal override void SetFontFamily(string family)
    {
        writer.WriteLine(StringDecoder2.GetString(1580287007) + family);
    }

    public override string ToString()
    {
        return StringDecoder2.GetString(1580209328);
    }

    /// <summary>
    /// Writes each character as two bytes. The high byte is always a three-digit octal escape. The
    /// low byte is written as an escape when it is outside 32..126 or is one of \ % ( ), and as a
    /// plain character otherwise. 'A' becomes \000A, U+00E9 becomes \000\351, and U+20AC becomes
    /// \040\254.
    /// </summary>
    private string EncodeDoubleByte(string text)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            int code = text[i];
            int low = code & 255;
            int high = (code & 65280) >> 8;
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
    /// The name is resolved from the current font state rather than from the parameter, but the
    /// size comes from the parameter, multiplied by fontScale.
    /// </summary>
    private void WriteFontSelection(FontBase3 font)
    {
        string fontName = fontWriter.ResolveEntry((FontWrapper)GetTransformState(), fontEncoding, GetBoolProperty(UseCompressionKey), GetStringProperty(EncodingKey));
        writer.WriteLine(StringDecoder2.GetString(1580711127) + fontName + StringDecoder2.GetString(1580209985) + FormatNumber(font.GetGlyphMetrics().GetSize() * fontScale) + StringDecoder2.GetString(1580210000));
    }

    /// <summary>
    /// Records the characters with the font so its entry can cover them, selects the font, then
    /// writes each run from SplitNonAscii. In text-only mode each run carries a flag with the
    /// underlined value, and a stroke line follows when it is not underlined. Otherwise each run
    /// gets a plain show line. Underlined text ends with one extra line.
    /// </summary>
    internal override void WriteText(FontBase3 font, string text)
    {
        ((FontWrapper)font).AddCodePoints(text);
        WriteFontSelection(font);
        string[] parts = SplitNonAscii(text);
        foreach (string part in parts)
        {
            if (textOnly)
            {
                writer.WriteIndented(StringDecoder2.GetString(1580704169));
                WriteEncodedText(part);
                // bool.ToString gives "True" or "False"; ToLower turns them into "true" or
                // "false".
                writer.WriteLine(string.Concat(StringDecoder2.GetString(1580210043), underlined.ToString().ToLower(), StringDecoder2.GetString(1580210034)));
                if (!underlined)
                {
                    writer.WriteLine(StringDecoder2.GetString(1580566002));
                }
            }
            else
            {
                writer.WriteIndented(StringDecoder2.GetString(1580704169));
                WriteEncodedText(part);
                writer.WriteLine(StringDecoder2.GetString(1580209922));
            }
        }
        if (underlined)
        {
            writer.WriteLine(StringDecoder2.GetString(1580726051));
        }
    }

    /// <summary>
    /// Escapes first, then checks only the first character. Runs from SplitNonAscii never mix
    /// characters above 255 with ones at or below it, so the first character decides for the whole
    /// run. An empty run goes through WriteIndented.
    /// </summary>
    internal void WriteEncodedText(string text)
    {
        text = EscapeText(text);
        if (text.Length > 0 && text[0] > 255)
        {
            writer.WriteUnicodeString(text);
        }
        else
        {
            writer.WriteIndented(text);
        }
    }

    /// <summary>
    /// Splits text into alternating runs of characters up to 255 and characters above 255. "ab",
    /// then two characters above 255, then "c" gives three runs. The final run is always added, so
    /// an empty string yields one empty run and the result is never empty. Text that starts with a
    /// wide character has no empty leading run.
    /// </summary>
    internal static string[] SplitNonAscii(string text)
    {
        List<string> parts = new List<string>();
        StringBuilder current = new StringBuilder();
        bool wide = false;
        foreach (char ch in text)
        {
            if (ch > 255)
            {
                if (!wide)
                {
                    if (current.Length > 0)
                    {
                        parts.Add(current.ToString());
                        current = new StringBuilder();
                    }
                    wide = true;
                }
                current.Append(ch);
            }
            else
            {
                if (wide)
                {
                    parts.Add(current.ToString());
                    current = new StringBuilder();
                    wide = false;
                }
                current.Append(ch);
            }
        }
        parts.Add(current.ToString());
        return parts.ToArray();
    }

    /// <summary>
    /// Falls back to ApplyTransformNamed when the advances do not match the text length one to one,
    /// or in text-only mode. Otherwise each run is written with its own slice of the advances,
    /// tracked by a running offset. Text of length 5 split into runs of 2 and 3 uses advances 0 to
    /// 1, then 2 to 4.
    /// </summary>
    internal void WriteText(FontBase3 font, string text, float[] advances)
    {
        if (advances.Length != text.Length || textOnly)
        {
            ApplyTransformNamed(font, text);
        }
        else
        {
            ((FontWrapper)font).AddCodePoints(text);
            WriteFontSelection(font);
            string[] parts = SplitNonAscii(text);
            int offset = 0;
            foreach (string part in parts)
            {
                writer.WriteIndented(StringDecoder2.GetString(1580704169));
                WriteEncodedText(part);
                writer.WriteIndented(StringDecoder2.GetString(1580209937));
                for (int i = offset; i < offset + part.Length; i++)
                {
                    writer.WriteIndented(string.Concat(FormatNumber(advances[i]), StringDecoder2.GetString(1580706615)));
                }
                offset += part.Length;
                writer.WriteLine(StringDecoder2.GetString(1580209963));
            }
            if (underlined)
            {
                writer.WriteLine(StringDecoder2.GetString(1580726051));
            }
        }
    }

    /// <summary>
    /// Copies the resource line by line through WriteLine, so its line endings become the writer's
    /// own.
    /// </summary>
    private static void CopyResource(string name, StreamTextWriter target)
    {
        using (Stream resource = EmbeddedResourceLoader.OpenEmbeddedResource(name, StringDecoder2.GetString(1580209977), Assembly.GetExecutingAssembly()))
        using (StreamReader reader = new StreamReader(resource))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                target.WriteLine(line);
            }
        }
    }

    /// <summary>
    /// Returns the current destination, which after WritePrologue is the in-memory body buffer
    /// rather than the caller's stream.
    /// </summary>
    public Stream GetStream()
    {
        return stream;
    }

    /// <summary>
    /// Rewires the output and runs Initialize again, which rebuilds the font writer over the new
    /// stream, resets the page number and transform, switches preview mode off and reapplies the
    /// defaults.
    /// </summary>
    public void SetStream(Stream output)
    {
        SetOutput(output);
        Initialize();
    }

    internal string GetTitle()
    {
        return ResolutionPresets.ReadEmbeddedText(this);
    }

    internal DrawQuality GetMode()
    {
        return mode;
    }

    internal void SetMode(DrawQuality value)
    {
        mode = value;
    }

    /// <summary>
    /// Measures the current stream, which after the prologue is the buffered body; it returns 0
    /// when no stream is set.
    /// </summary>
    internal override long GetLength()
    {
        long length;
        if (stream != null)
        {
            length = stream.Length;
        }
        else
        {
            length = 0L;
        }
        return length;
    }

    /// <summary>
    /// Positions at (x, y) and wraps the text between save and restore lines. The wrapping is left
    /// out only when text-only and underlined are both set; in that case an extra line is written
    /// in place of the restore, under the same condition as the one before the text. That extra
    /// line appears when compression is off or the encoding equals the default encoding.
    /// </summary>
    private void WriteStringAt(string text, double x, double y)
    {
        writer.WriteLine(string.Concat(FormatNumber(x), StringDecoder2.GetString(1580706615), FormatNumber(y), StringDecoder2.GetString(1580210161)));
        if (!textOnly || !underlined)
        {
            writer.WriteLine(StringDecoder2.GetString(1580565555));
        }
        if (!GetBoolProperty(UseCompressionKey) || GetStringProperty(EncodingKey).Equals(StringDecoder2.GetString(1580665631)))
        {
            writer.WriteLine(StringDecoder2.GetString(1580210055));
        }
        if (!GetBoolProperty(UseCompressionKey) && IsStandardFont(fontWriter.ResolveEntry((FontWrapper)GetTransformState(), fontEncoding, GetBoolProperty(UseCompressionKey), GetStringProperty(EncodingKey))))
        {
            ApplyTransformNamed(GetTransformState(), text);
        }
        else
        {
            ApplyTransformNamed(GetTransformState(), text);
        }
        if (!textOnly || !underlined)
        {
            writer.WriteLine(StringDecoder2.GetString(1580566010));
        }
        else if (!GetBoolProperty(UseCompressionKey) || GetStringProperty(EncodingKey).Equals(StringDecoder2.GetString(1580665631)))
        {
            writer.WriteLine(StringDecoder2.GetString(1580210055));
        }
    }

    /// <summary>
    /// Same positioning as the other overload, but save and restore are always written, and the
    /// text goes out with its per-character advances.
    /// </summary>
    private void WriteStringAt(string text, float[] advances, double x, double y)
    {
        writer.WriteLine(FormatNumber(x) + StringDecoder2.GetString(1580706615) + FormatNumber(y) + StringDecoder2.GetString(1580210161));
        writer.WriteLine(StringDecoder2.GetString(1580565555));
        if (!GetBoolProperty(UseCompressionKey) || GetStringProperty(EncodingKey).Equals(StringDecoder2.GetString(1580665631)))
        {
            writer.WriteLine(StringDecoder2.GetString(1580210055));
        }
        if (!GetBoolProperty(UseCompressionKey) && IsStandardFont(fontWriter.ResolveEntry((FontWrapper)GetTransformState(), fontEncoding, GetBoolProperty(UseCompressionKey), GetStringProperty(EncodingKey))))
        {
            WriteText(GetTransformState(), text, advances);
        }
        else
        {
            WriteText(GetTransformState(), text, advances);
        }
        writer.WriteLine(StringDecoder2.GetString(1580566010));
    }

    /// <summary>
    /// An empty Color writes nothing. Otherwise three components from ColorMath2 are written,
    /// followed by the stroke or fill line chosen by the flag.
    /// </summary>
    private void WriteColor(Color color, bool stroke)
    {
        if (!color.IsEmpty)
        {
            double[] components = ColorMath2.ColorToDoubles(color);
            writer.WriteIndented(FormatNumber(components[0]) + StringDecoder2.GetString(1580706615) + FormatNumber(components[1]) + StringDecoder2.GetString(1580706615) + FormatNumber(components[2]) + StringDecoder2.GetString(1580706615));
            writer.WriteLine(stroke ? StringDecoder2.GetString(1580245650) : StringDecoder2.GetString(1580245669));
        }
    }

    /// <summary>
    /// Each segment between neighbouring positions gets round(|Δposition| × count) slots: steps - 1
    /// interpolated colors starting at the segment's start color, then its exact end color.
    /// Positions {0, 1} at count 64 fill 63 + 1 = 64 slots; {0, 0.5, 1} fill 32 + 32. Slots never
    /// reached keep default(Color).
    /// </summary>
    private Color[] InterpolateColors(float[] positions, Color[] colors, int count)
    {
        Color[] result = new Color[count];
        int index = 0;
        for (int segment = 0; segment < positions.Length - 1; segment++)
        {
            int steps = (int)Math.Round((double)(Math.Abs(positions[segment + 1] - positions[segment]) * count));
            float alphaStep = (colors[segment + 1].A - colors[segment].A) / 255f / steps;
            float redStep = (colors[segment + 1].R - colors[segment].R) / 255f / steps;
            float greenStep = (colors[segment + 1].G - colors[segment].G) / 255f / steps;
            float blueStep = (colors[segment + 1].B - colors[segment].B) / 255f / steps;
            for (int step = 0; step < steps - 1; step++)
            {
                float alpha = colors[segment].A / 255f + step * alphaStep;
                float red = colors[segment].R / 255f + step * redStep;
                float green = colors[segment].G / 255f + step * greenStep;
                float blue = colors[segment].B / 255f + step * blueStep;
                result[index++] = Color.FromArgb((int)(alpha * 255f), (int)(red * 255f), (int)(green * 255f), (int)(blue * 255f));
                if (index == count)
                {
                    break;
                }
            }
            // When the ramp is full mid-segment, the last slot is overwritten with that segment's
            // end color and sampling stops, so the ramp always ends on a stop color.
            if (index == count)
            {
                result[result.Length - 1] = colors[segment + 1];
                break;
            }
            result[index++] = colors[segment + 1];
        }
        return result;
    }

    /// <summary>
    /// Converts the colors to bytes with ColorMath2 and writes them through an Ascii85Stream;
    /// output is read only after the encoder is disposed.
    /// </summary>
    private byte[] EncodeColors(Color[] colors)
    {
        byte[] bytes = ColorMath2.ColorsToBytes(colors);
        using (MemoryStream output = new MemoryStream())
        {
            using (Ascii85Stream encoder = new Ascii85Stream(output))
            {
                encoder.Write(bytes, 0, bytes.Length);
            }
            return output.ToArray();
        }
    }

    /// <summary>
    /// An exact, case-sensitive key match under the dictionary's default comparer; a null name
    /// makes ContainsKey throw ArgumentNullException.
    /// </summary>
    private static bool IsStandardFont(string fontName)
    {
        return standardFonts.ContainsKey(fontName);
    }
}
