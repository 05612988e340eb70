/*
 * Holds several independent pieces of a document-conversion library. A static lookup maps keywords
 * to byte tables. A converter exports a document to Markdown: it fixes a resources directory on
 * the options, builds a heading detector, turns each page's extracted elements into a Markdown
 * document, and writes that document through a renderer to a file or stream. The other types cover
 * drawing and serialization: a line-to path binder, a quadratic-curve segment formatter, a
 * graphics state that keeps its owner canvas's transform in step with its path, bit-string
 * decoders that fill a chunk writer, a numeric array value that is parsed from and printed to
 * text, a section renderer and a composite label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal static class CodeTables3
{
    public static readonly byte[] Table0Bytes;

    public static readonly int Table0Length;

    public static readonly byte[] Table1Bytes;

    public static readonly int Table1Length;

    public static readonly byte[] Table2Bytes;

    public static readonly int Table2Length;

    public static readonly byte[] Table3Bytes;

    public static readonly int Table3Length;

    public static readonly byte[] Table4Bytes;

    public static readonly int Table4Length;

    public static readonly byte[] Table5Bytes;

    public static readonly int Table5Length;

    public static readonly byte[] Table6Bytes;

    public static readonly int Table6Length;

    public static readonly byte[] Table7Bytes;

    public static readonly int Table7Length;

    public static readonly byte[] Table8Bytes;

    public static readonly int Table8Length;

    public static readonly byte[] Table9Bytes;

    public static readonly int Table9Length;

    public static readonly byte[] Table10Bytes;

    public static readonly int Table10Length;

    public static readonly byte[] Table11Bytes;

    public static readonly int Table11Length;

    public static readonly byte[] Table12Bytes;

    public static readonly int Table12Length;

    public static readonly byte[] Table13Bytes;

    public static readonly int Table13Length;

    public static readonly byte[] Table14Bytes;

    public static readonly int Table14Length;

    public static readonly byte[] Table15Bytes;

    public static readonly int Table15Length;

    public static readonly byte[] Table16Bytes;

    public static readonly int Table16Length;

    public static readonly byte[] Table17Bytes;

    public static readonly int Table17Length;

    public static readonly byte[] Table18Bytes;

    public static readonly int Table18Length;

    public static readonly byte[] Table19Bytes;

    public static readonly int Table19Length;

    public static readonly byte[] Table20Bytes;

    public static readonly int Table20Length;

    public static readonly byte[] Table21Bytes;

    public static readonly int Table21Length;

    public static readonly byte[] Table22Bytes;

    public static readonly int Table22Length;

    public static readonly byte[] Table23Bytes;

    public static readonly int Table23Length;

    public static readonly byte[] Table24Bytes;

    public static readonly int Table24Length;

    public static readonly byte[] Table25Bytes;

    public static readonly int Table25Length;

    public static readonly byte[] Table26Bytes;

    public static readonly int Table26Length;

    public static readonly byte[] Table27Bytes;

    public static readonly int Table27Length;

    /// <summary>
    /// Returns the byte table for a keyword, or throws if the keyword has no case. Keyword numbers
    /// and table numbers do not always match: Key11 returns Table20Bytes and Key12 returns
    /// Table11Bytes. None of the Length fields is consulted here, so callers needing a length must
    /// read the matching field themselves.
    /// </summary>
    public static byte[] GetTable(Keyword keyword)
    {
        switch (keyword)
        {
        default:
            break;
        case Keyword.Key0:
            return Table0Bytes;
        case Keyword.Key1:
            return Table1Bytes;
        case Keyword.Key6:
            return Table6Bytes;
        case Keyword.Key4:
            return Table4Bytes;
        case Keyword.Key5:
            return Table5Bytes;
        case Keyword.Key3:
            return Table3Bytes;
        case Keyword.Key2:
            return Table2Bytes;
        case Keyword.Key7:
            return Table7Bytes;
        case Keyword.Key8:
            return Table8Bytes;
        case Keyword.Key9:
            return Table9Bytes;
        case Keyword.Key10:
            return Table10Bytes;
        case Keyword.Key12:
            return Table11Bytes;
        case Keyword.Key13:
            return Table12Bytes;
        case Keyword.Key14:
            return Table13Bytes;
        case Keyword.Key15:
            return Table14Bytes;
        case Keyword.Key16:
            return Table15Bytes;
        case Keyword.Key11:
            return Table20Bytes;
        case Keyword.Key17:
            return Table21Bytes;
        case Keyword.Key18:
            return Table22Bytes;
        case Keyword.Key19:
            return Table23Bytes;
        case Keyword.Key20:
            return Table24Bytes;
        case Keyword.Key21:
            return Table25Bytes;
        case Keyword.Key22:
            return Table26Bytes;
        case Keyword.Key23:
            return Table27Bytes;
        }
        // Reached for any keyword with no case above, because the default branch only breaks out
        // of the switch.
        throw new Exception(StringDecoder2.GetString(1580933624));
    }
}

internal sealed class MarkdownConverter
{
    /// <summary>
    /// Options are checked before the file name, so a call with both missing reports the options
    /// error. The resource directory is prepared before the document is built because BuildDocument
    /// reads the base path it sets. File.Create overwrites an existing file of that name.
    /// </summary>
    internal static void SaveToFile(DraneZo.Document pdfDocument, string fileName, DraneZo.MarkdownSaveOptions options)
    {
        if (options == null)
        {
            throw new Exception(StringDecoder2.GetString(1580931106));
        }
        if (string.IsNullOrEmpty(fileName))
        {
            throw new Exception(StringDecoder2.GetString(1580931293));
        }
        PrepareResourceDirectory(fileName, options);
        MarkdownDocument document = BuildDocument(pdfDocument, options);
        FileStream fileStream = File.Create(fileName);
        try
        {
            ITextBuffer output = new TextLineWriter(fileStream, options.LineBreakStyle, true);
            INameResolver decoratorLibrary = new SpecialCharEscaper();
            using IMarkdownRenderer renderer = new MarkdownWriter(options, decoratorLibrary, output);
            document.WriteTo(renderer);
        }
        finally
        {
            ((IDisposable)fileStream)?.Dispose();
        }
    }

    /// <summary>
    /// Unlike SaveToFile, this does not open or dispose the target stream; the caller owns it.
    /// </summary>
    internal static void SaveToStream(DraneZo.Document pdfDocument, Stream stream, DraneZo.MarkdownSaveOptions options)
    {
        if (options == null)
        {
            throw new Exception(StringDecoder2.GetString(1580218327));
        }
        if (stream == null)
        {
            throw new Exception(StringDecoder2.GetString(1580931324));
        }
        string fileName = null;
        // When the stream is backed by a file, either directly or inside a TrackingStream,
        // resources are placed next to that file. Any other stream falls back to the overload that
        // uses a fixed default name.
        if (stream is FileStream)
        {
            fileName = ((FileStream)stream).Name;
        }
        else if (stream is TrackingStream trackingStream)
        {
            if (trackingStream.IsInnerType(typeof(FileStream)))
            {
                fileName = ((FileStream)trackingStream.GetInnerStream()).Name;
            }
        }
        if (fileName != null)
        {
            PrepareResourceDirectory(fileName, options);
        }
        else
        {
            PrepareResourceDirectory(options);
        }
        MarkdownDocument document = BuildDocument(pdfDocument, options);
        ITextBuffer output = new TextLineWriter(stream, options.LineBreakStyle, false);
        INameResolver decoratorLibrary = new SpecialCharEscaper();
        using IMarkdownRenderer renderer = new MarkdownWriter(options, decoratorLibrary, output);
        document.WriteTo(renderer);
    }

    /// <summary>
    /// Sets the options' base path, which is where images and other resources go, and creates that
    /// directory if needed. The options object is changed in place, so a reused options object
    /// keeps the normalized values. Example: fileName "out/doc.md" with ResourcesDirectoryName
    /// "img" gives a base path of the full path of "out" plus "img".
    /// </summary>
    private static void PrepareResourceDirectory(string fileName, DraneZo.MarkdownSaveOptions options)
    {
        // GetFullPath resolves a relative name against the current directory. GetDirectoryName
        // returns null for a root path, which is rejected below.
        string directoryName = Path.GetDirectoryName(Path.GetFullPath(fileName));
        if (directoryName == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580931223));
        }
        // A blank or whitespace resources name puts resources beside the output file and is
        // normalized to an empty string, so later code sees one consistent "no subfolder" value.
        if (string.IsNullOrWhiteSpace(options.ResourcesDirectoryName))
        {
            options.SetBasePath(directoryName);
            options.ResourcesDirectoryName = string.Empty;
        }
        else
        {
            options.SetBasePath(Path.Combine(directoryName, options.ResourcesDirectoryName));
        }
        if (!Directory.Exists(options.GetBasePath()))
        {
            Directory.CreateDirectory(options.GetBasePath());
        }
    }

    private static void PrepareResourceDirectory(DraneZo.MarkdownSaveOptions options)
    {
        PrepareResourceDirectory(StringDecoder2.GetString(1580257129), options);
    }

    /// <summary>
    /// Builds the whole Markdown model in memory before anything is written. Tables are absorbed
    /// once for the entire document before the page loop. Each page then gets a fresh collector and
    /// registry, and headings are applied only after all pages are added, so the detector can use
    /// information from the whole document.
    /// </summary>
    private static MarkdownDocument BuildDocument(DraneZo.Document pdfDocument, DraneZo.MarkdownSaveOptions options)
    {
        IHeadingDetector headingDetector = CreateHeadingDetector(pdfDocument, options.HeadingRecognitionStrategy, options.HeadingLevels);
        MarkdownDocument document = new MarkdownDocument();
        ImageCache2 imageCache = new ImageCache2(options.GetBasePath(), options.ResourcesDirectoryName);
        // The cache is created with the base path prepared earlier, so PrepareResourceDirectory
        // must run before this method.
        imageCache.SetEnabled(options.UseImageHtmlTag);
        DraneZo.Vector.SvgExtractionOptions vectorOptions = null;
        // Vector options stay null unless vector extraction is requested; the extractor receives
        // that null as-is.
        if (options.ExtractVectorGraphics)
        {
            vectorOptions = new DraneZo.Vector.SvgExtractionOptions
            {
                AutoGrouping = true
            };
        }
        PageObjectExtractor objectExtractor = new PageObjectExtractor(imageCache, options.AreaToExtract, vectorOptions);
        LinkAnnotationExtractor linkExtractor = new LinkAnnotationExtractor(options.AreaToExtract);
        ParagraphExtractor paragraphExtractor = new ParagraphExtractor(headingDetector, options.AreaToExtract);
        TableRegionFinder tableFinder = new TableRegionFinder(pdfDocument, options.AreaToExtract);
        tableFinder.AbsorbTables();
        TextBlockBuilder4 blockBuilder = new TextBlockBuilder4(ReversedComparer<TextFragmentBase>.Wrap(new AntOrderComparer()));
        ElementConverter3 converter = new ElementConverter3(imageCache);
        ElementWriter elementWriter = new ElementWriter(converter, null);
        StructureVisitor structureVisitor = new StructureVisitor(converter, blockBuilder);
        foreach (DraneZo.Page item in pdfDocument.Pages)
        {
            PageAnnotationCollector collector = new PageAnnotationCollector(objectExtractor, linkExtractor, paragraphExtractor, tableFinder);
            collector.Collect(item);
            ItemRegistry3 registry = new ItemRegistry3();
            // Elements arrive in the order produced by the block builder's comparer. Sections and
            // images go through the element writer and tables through the structure visitor. The
            // output of each is added to this page's registry right after the visit, and element
            // types not matched below are dropped.
            foreach (IPageElement element in blockBuilder.QueryByFilter(collector))
            {
                if (element is ScopeBuilder section)
                {
                    elementWriter.VisitSection(section);
                    registry.Add13(elementWriter.OutputList());
                    continue;
                }
                if (element is ImageElement image)
                {
                    elementWriter.VisitTableRow(image);
                    registry.Add13(elementWriter.OutputList());
                    continue;
                }
                if (element is AbsorbedTableBuilder table)
                {
                    structureVisitor.VisitTable(table);
                    registry.Add13(structureVisitor.GetCurrentResult());
                }
            }
            document.AddPage(registry);
        }
        document.ApplyHeadings(headingDetector);
        return document;
    }

    /// <summary>
    /// In Auto mode the outline-based locator is chosen only when the document has outlines and no
    /// explicit levels are given. Explicit levels always select the level-based detector. None
    /// selects the paragraph style resolver. For any other strategy, the value 0 selects the
    /// outline locator and anything else the level detector.
    /// </summary>
    internal static IHeadingDetector CreateHeadingDetector(DraneZo.Document pdfDocument, DraneZo.HeadingRecognitionStrategy strategy, DraneZo.HeadingLevels levels)
    {
        ReversedComparer<double> comparer = ReversedComparer<double>.Wrap(Comparer<double>.Default);
        if (strategy == DraneZo.HeadingRecognitionStrategy.None)
        {
            return new ParagraphStyleResolver(comparer);
        }
        if (strategy == DraneZo.HeadingRecognitionStrategy.Auto)
        {
            if (pdfDocument.Outlines != null && pdfDocument.Outlines.Count > 0 && levels == null)
            {
                return new OutlineTextLocator(pdfDocument, comparer);
            }
            if (levels == null)
            {
                return new LevelHeadingDetector(pdfDocument, (IComparer<double>)comparer);
            }
            return new LevelHeadingDetector(pdfDocument, levels, (IComparer<double>)comparer);
        }
        if ((int)strategy == 0)
        {
            return new OutlineTextLocator(pdfDocument, comparer);
        }
        if (levels == null)
        {
            return new LevelHeadingDetector(pdfDocument, (IComparer<double>)comparer);
        }
        return new LevelHeadingDetector(pdfDocument, levels, (IComparer<double>)comparer);
    }
}

internal sealed class ElementPositionRenderer : IRenderBinder
{
    private ValuePair6 position;

    public ElementPositionRenderer(ValuePair6 position)
    {
        this.position = position;
    }

    /// <summary>
    /// Appends a straight segment from the state's current origin to the resolved position, then
    /// moves the origin there. The next binder therefore continues from this end point, and AddLine
    /// must run before SetOrigin because it needs the old origin.
    /// </summary>
    public void Bind(IPaintState state, ClosedPath path)
    {
        PointF target = state.GetPosition(position);
        path.AddLine(state.GetOrigin(), target);
        state.SetOrigin(target);
    }

    internal ValuePair6 GetPosition()
    {
        return position;
    }

    internal void SetPosition(ValuePair6 value)
    {
        position = value;
    }
}

internal sealed class PathSegmentFormatter4 : TypedHandler<CurvetoQuadraticAbsSegment>
{
    /// <summary>
    /// Builds the segment text from seven format arguments: a comma separator, a fixed string, the
    /// segment letter, the control point (X1, Y1) and the end point (X, Y). Each coordinate is run
    /// through SerializerRegistry.Serialize first.
    /// </summary>
    public override string Format(CurvetoQuadraticAbsSegment segment, TextState2 state)
    {
        return string.Format(StringDecoder2.GetString(1580335680), new object[7]
        {
            ',',
            StringDecoder2.GetString(1580706615),
            segment.PathSegTypeAsLetter,
            SerializerRegistry.Serialize(segment.X1),
            SerializerRegistry.Serialize(segment.Y1),
            SerializerRegistry.Serialize(segment.X),
            SerializerRegistry.Serialize(segment.Y)
        });
    }
}

internal sealed class GraphicsElement3 : ElementState, IShapeStyle2
{
    private float opacity;

    private float miterLimit;

    private float strokeWidth;

    private Color color;

    private string fontName;

    private BlendModeKind dashStyle;

    private ElementKindKind lineCap;

    private float shadowX;

    private bool isVisible;

    private CompositeMode fill;

    private float shadowY;

    private string name;

    private IPathBuilder4 content;

    /// <summary>
    /// Canvas whose Graphics transform mirrors this state's path. Setting Content dereferences it,
    /// so it must be set before Content is assigned.
    /// </summary>
    private GdiCanvas owner;

    public float GetOpacity()
    {
        return opacity;
    }

    public void SetOpacity(float value)
    {
        opacity = value;
    }

    public float GetMiterLimit()
    {
        return miterLimit;
    }

    public void SetMiterLimit(float value)
    {
        miterLimit = value;
    }

    public float GetStrokeWidth()
    {
        return strokeWidth;
    }

    public void SetStrokeWidth(float value)
    {
        strokeWidth = value;
    }

    public Color GetColor()
    {
        return color;
    }

    public void SetColor(Color value)
    {
        color = value;
    }

    public string GetFontName()
    {
        return fontName;
    }

    public void SetFontName(string value)
    {
        fontName = value;
    }

    public BlendModeKind GetDashStyle()
    {
        return dashStyle;
    }

    public void SetDashStyle(BlendModeKind value)
    {
        dashStyle = value;
    }

    public ElementKindKind GetLineCap()
    {
        return lineCap;
    }

    public void SetLineCap(ElementKindKind value)
    {
        lineCap = value;
    }

    public float GetShadowX()
    {
        return shadowX;
    }

    public void SetShadowX(float value)
    {
        shadowX = value;
    }

    public bool GetIsVisible()
    {
        return isVisible;
    }

    public void SetIsVisible(bool value)
    {
        isVisible = value;
    }

    public CompositeMode GetFill()
    {
        return fill;
    }

    public void SetFill(CompositeMode value)
    {
        fill = value;
    }

    public float GetShadowY()
    {
        return shadowY;
    }

    public void SetShadowY(float value)
    {
        shadowY = value;
    }

    /// <summary>
    /// Returns a new handler object on every call. Mode3 and any mode without a case both yield
    /// ColorBlender3, so the default after ResetDefaults matches the fallback.
    /// </summary>
    internal TransformBase CreateContentHandler()
    {
        switch (GetFill())
        {
        default:
            return new ColorBlender3();
        case CompositeMode.Mode0:
            return new ColorBlender2();
        case CompositeMode.Mode1:
            return new Vector4Transform2();
        case CompositeMode.Mode2:
            return new CmykConverter();
        case CompositeMode.Mode3:
            return new ColorBlender3();
        case CompositeMode.Mode10:
            return new TableContentHandler();
        case CompositeMode.Mode7:
            return new ColorBlender();
        case CompositeMode.Mode5:
            return new MultiplyBlendMode();
        case CompositeMode.Mode6:
            return new SimpleBlendMode();
        case CompositeMode.Mode4:
            return new AlphaBlender();
        case CompositeMode.Mode9:
            return new ColorTransformer();
        case CompositeMode.Mode8:
            return new ColorBlender7();
        }
    }

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public override IPathBuilder4 Content
    {
        get
        {
            return content;
        }
        // Assigning a path also replaces the transform on the owner's Graphics, when one exists.
        set
        {
            content = value;
            if (GetOwner5().GetGraphics() != null)
            {
                GetOwner5().GetGraphics().Transform = DrawingConverter.ToMatrix(value);
            }
        }
    }

    /// <summary>
    /// When no path exists yet, a clone is assigned through the property, and the property setter
    /// updates the transform. When a path already exists it is extended in place, which bypasses
    /// the setter, so the transform is refreshed explicitly here.
    /// </summary>
    public override void AppendContent(IPathBuilder4 path)
    {
        if (Content != null)
        {
            Content.AppendPath(path);
            if (GetOwner5().GetGraphics() != null)
            {
                GetOwner5().GetGraphics().Transform = DrawingConverter.ToMatrix(content);
            }
        }
        else
        {
            Content = path.Clone();
        }
    }

    internal GdiCanvas GetOwner5()
    {
        return owner;
    }

    internal void SetOwner(GdiCanvas value)
    {
        owner = value;
    }

    /// <summary>
    /// Resets only these eight fields; name, font name, visibility, shadow Y, content and owner
    /// keep their current values.
    /// </summary>
    public void ResetDefaults()
    {
        SetOpacity(0f);
        SetMiterLimit(0f);
        SetStrokeWidth(0f);
        SetColor(Color.FromArgb(0, 0, 0, 0));
        SetDashStyle(BlendModeKind.Kind0);
        SetLineCap(ElementKindKind.Kind3);
        SetShadowX(1f);
        SetFill(CompositeMode.Mode3);
    }

    /// <summary>
    /// Replaces whatever path reference the base copy carries with a clone, so changing the copy's
    /// path leaves the original's path untouched.
    /// </summary>
    public override ElementState DeepCopy()
    {
        GraphicsElement3 copy = (GraphicsElement3)base.DeepCopy();
        if (content != null)
        {
            copy.content = content.Clone();
        }
        return copy;
    }
}

internal abstract class BitstreamDecoder
{
    internal abstract void WriteInteger(ReaderAdapter reader, ChunkWriter writer, int value);

    internal abstract void WriteText(ReaderAdapter reader, ChunkWriter writer, string text);

    internal abstract void WriteObject(ReaderAdapter reader, BlockBase block);

    internal abstract void WriteObjectPair(ReaderAdapter reader, BlockBase first, BlockBase second);

    /// <summary>
    /// Loads three rows from LookupTables2 for the same stage into the writer, as its codes,
    /// offsets and lengths.
    /// </summary>
    internal static void DecodeHeaderFields(Stage stage, ChunkWriter writer)
    {
        ChunkWriter decodeContext = writer;
        Stage streamObject = stage;
        decodeContext.SetCodes(LookupTables2.GetPrimaryRow(streamObject));
        decodeContext.SetOffsets(LookupTables2.GetSecondaryRow(stage));
        writer.SetLengths(LookupTables2.GetTertiaryRow(stage));
    }

    /// <summary>
    /// Reads fields by position in the binary string. The format id is everything from index 31 on,
    /// the kind id is the two characters at 28–29, and the level id is the four characters at
    /// 23–26. Characters 27 and 30 are not read. Example: "10" at 28–29 gives kind id 2.
    /// </summary>
    internal static void DecodeIndexFields(int value, ChunkWriter writer)
    {
        string str = BitUtilities.ToBinaryString(value);
        int formatId = Convert.ToInt32(str.Substring(31), 2);
        writer.SetFormat(EnumCodeMap.FindFormatById(formatId));
        int kindId = Convert.ToInt32(str.Substring(28, 2), 2);
        writer.SetDecoder(EnumCodeMap.FindKindById(kindId));
        int levelId = Convert.ToInt32(str.Substring(23, 4), 2);
        writer.SetEncoder(EnumCodeMap.FindLevelById(levelId));
    }

    internal static void DecodeTextFields(byte[] data, ChunkWriter writer)
    {
        // The second byte is placed first, so the pair is read as a little-endian 16-bit value.
        // With eight digits per byte, the top four bits are the class id and the low twelve are
        // the token number. Example: data {0x05, 0x30} gives class 3 and number 5.
        string str = BitUtilities.ByteToBinaryString(data[1]) + BitUtilities.ByteToBinaryString(data[0]);
        int classId = Convert.ToInt32(str.Substring(0, 4), 2);
        writer.SetBrush(EnumCodeMap.FindClassById(classId));
        int num = Convert.ToInt32(str.Substring(4), 2);
        string title = TokenNames.TryGetName(num);
        // Numbers without a known token name are shown as the number offset by the code of the
        // class just set. This is why SetBrush must come first.
        if (title == null)
        {
            title = (num + EnumCodeMap.FindCodeByClass(writer.Brush)).ToString();
        }
        writer.SetTitle(title);
    }

    /// <summary>
    /// Characters 8–30 give the count, a '0' at index 0 means visible, and characters 1–6 become
    /// the marker character, so the marker value is at most 63. Example: a leading "1" makes the
    /// chunk invisible.
    /// </summary>
    internal static void DecodeFlagFields(int value, ChunkWriter writer)
    {
        string str = BitUtilities.ToBinaryString(value);
        int count = Convert.ToInt32(str.Substring(8, 23), 2);
        writer.SetCount(count);
        if (Convert.ToInt32(str.Substring(0, 1), 2) == 0)
        {
            writer.SetIsVisible(true);
        }
        else
        {
            writer.SetIsVisible(false);
        }
        int num = Convert.ToInt32(str.Substring(1, 6), 2);
        writer.SetMarker((char)num);
    }

    /// <summary>
    /// Returns the text with every '\0' removed and other characters kept in order; empty input
    /// gives an empty string.
    /// </summary>
    internal static string StripNulCharacters(string text)
    {
        StringBuilder stringBuilder = new StringBuilder();
        char[] array = text.ToCharArray();
        foreach (char c in array)
        {
            if (c != 0)
            {
                stringBuilder.Append(c);
            }
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Reads two bytes, 15 then 0, and prints the result as an integer. If the higher byte is read
    /// first, the value is 15 × 256 = 3840.
    /// </summary>
    [STAThread]
    public static void Main(string[] args)
    {
        ReaderAdapter reader = new ReaderAdapter(new MemoryStream(new byte[2]
        {
            15,
            0
        }));
        Console.Out.WriteLine((int)reader.ReadBigEndianUInt16());
    }
}

internal sealed class NumericArrayValue : NumberFormatterBase
{
    private float[] values;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197147);
    }

    public float[] Values
    {
        get
        {
            return values;
        }
        set
        {
            values = value;
        }
    }

    /// <summary>
    /// Skips the first two characters and parses the rest as float tokens, sizing the array from
    /// the tokenizer's count. Text of two characters or fewer leaves the existing values unchanged.
    /// A token that is not a number makes float.Parse throw. The return value is 0 in every case.
    /// </summary>
    public override int Parse(string text)
    {
        if (text.Length > 2)
        {
            Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
            values = new float[tokenizer.RemainingCount()];
            int num = 0;
            while (tokenizer.HasNext())
            {
                values[num++] = float.Parse(tokenizer.NextToken(), FormatProvider);
            }
        }
        return 0;
    }

    /// <summary>
    /// The style is disabled even when there are no values to hand over.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
        context.GetStyle().SetEnabled(false);
        if (values != null)
        {
            context.GetStyle().SetValues(values);
        }
    }

    /// <summary>
    /// Writes the key, then the formatted numbers separated by commas, then ';'. The trailing comma
    /// is removed only when at least one number was written, so an empty array does not cut off the
    /// key's last character. A null array gives just the key and ';'.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1581197147));
        if (values != null)
        {
            float[] array = Values;
            foreach (float num in array)
            {
                stringBuilder.Append(FormatNumber(num, null));
                stringBuilder.Append(',');
            }
            if (array.Length > 0)
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
        }
        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }
}

internal sealed class SectionRenderer : Node3
{
    public SectionRenderer(RenderContext4 context, Node3 parent, PageOverlay overlay)
        : base(context, parent, overlay)
    {
        SetName(StringDecoder2.GetString(1580249533));
    }

    /// <summary>
    /// Child nodes are written before this node's own entry. The entry refers to the parent's
    /// identifier and this node's name, so the parent must be set before rendering.
    /// </summary>
    public override void Render(StreamTableWriter writer)
    {
        EmitChildren(writer);
        writer.WriteNode(this);
        writer.WriteBeginEntry();
        Write(writer);
        writer.WriteNameValue(StringDecoder2.GetString(1580291016), GetParent().GetIdentifier());
        WriteOwnerBinding(writer);
        writer.WriteNameValue(StringDecoder2.GetString(1580290198), GetName());
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580249491));
        writer.WriteEndArray();
        writer.WriteEnd();
    }
}

internal sealed class CompositeLabel : INamed
{
    private INamed first;

    private INamed second;

    public CompositeLabel(INamed first, INamed second)
    {
        this.first = first;
        this.second = second;
    }

    /// <summary>
    /// Builds a new string on each call from a prefix, the first name, a separator, the second name
    /// and a suffix. A null part is replaced by the same fallback text for either position.
    /// </summary>
    public string GetName()
    {
        return string.Concat(new string[5]
        {
            StringDecoder2.GetString(1580292685),
            (first != null) ? first.GetName() : StringDecoder2.GetString(1580292718),
            StringDecoder2.GetString(1580292722),
            (second != null) ? second.GetName() : StringDecoder2.GetString(1580292718),
            StringDecoder2.GetString(1580292614)
        });
    }
}
