/*
 * Declares the contracts, enums, delegates and small data holders that the PDF, font, CSS/DOM and
 * imaging code exchange. Apart from three field-only classes and two abstract classes, everything
 * here is an interface, an enum or a delegate, so no member carries a method body. Several
 * interfaces carry DomName, DomNoInterfaceObject, ExposureScope or ComVisible attributes that tie
 * them and their members to script-facing or COM names. The only state that is shared is held in
 * the static readonly arrays of GlyphTables.
 */
using System;

/// <summary>
/// ComVisible(true) exposes the interface to COM. DomName maps it to CSSImportRule and its three
/// get-only members to href, media and styleSheet. It extends ICssRule2, so an import rule can be
/// passed wherever that contract is expected, and callers cannot replace its values through this
/// interface.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomObject]
[DomName("CSSImportRule")]
[ExposureScope(ExposureKind.ComInterface)]
internal interface ICssImportRule : ICssRule2 {
    [DomName("href")]
    string Href {
        get;
    }

    [DomName("media")]
    IMediaList Media {
        get;
    }

    /// <summary>
    /// Of the three properties, only this one carries DomNullable, so it is the one member marked
    /// as able to surface a null value.
    /// </summary>
    [DomName("styleSheet")]
    [DomNullable]
    ICssStyleSheet StyleSheet {
        get;
    }
}

/// <summary>
/// Offers two ways to reach the items: foreach walks the IPropertyProvider values, while GetCount
/// and the int indexer give positional access, typically from index 0 to GetCount() - 1.
/// </summary>
internal interface ICssRuleCollection : System.Collections.Generic.IEnumerable<IPropertyProvider>,
System.Collections.IEnumerable {
    int GetCount();
    IPropertyProvider this[int index] { get; }
    /// <summary>
    /// Name lookup returns the same IPropertyProvider type as the indexer.
    /// </summary>
    IPropertyProvider FindByName(string name);
}

/// <summary>
/// Every per-font method takes the font as an IWorkbookView, so a caller can test
/// IsFontEncodingSupported before asking for the encoding name or processing text-show operators
/// for that font.
/// </summary>
internal interface ITextEncoder {
    string GetFontEncodingName(IWorkbookView font);
    bool IsFontEncodingSupported(IWorkbookView font);
    /// <summary>
    /// Unlike the other members, this builds its int-to-string map from a whole font collection
    /// rather than from a single font.
    /// </summary>
    System.Collections.Generic.Dictionary<int, string> BuildCharacterMap(DraneZo.Text.FontCollection fonts);
    /// <summary>
    /// The operator collection and an index are passed alongside the TextShowOperator itself, which
    /// gives an implementation access to the operator's position within that collection.
    /// </summary>
    void ProcessTextShowOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator textShowOperator, int index, IWorkbookView font);
}

/// <summary>
/// Most drawing methods end in a bool named fill, and the brush is set through its own SetBrush
/// call rather than passed with each shape; HasContent and Flush are separate queries and actions
/// on the canvas.
/// </summary>
internal interface IPdfCanvas {
    void Flush();
    /// <summary>
    /// The x and y coordinates arrive as two separate int arrays next to the char array, not as
    /// point values.
    /// </summary>
    void DrawGlyphs(char[] chars, int[] xPositions, int[] yPositions, bool fill);
    /// <summary>
    /// Arc, chord and pie share one signature: a bounding rectangle plus a start point and an end
    /// point.
    /// </summary>
    void DrawArc(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);
    /// <summary>
    /// The curve's coordinates come packed as consecutive numbers in one float array rather than as
    /// PointF values.
    /// </summary>
    void DrawCurve(float[] points, bool fill);
    void DrawChord(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);
    void FillRectangle(System.Drawing.RectangleF rect, bool stroke);
    void DrawRectangle(System.Drawing.RectangleF rect, bool fill);
    void DrawRoundedRectangle(System.Drawing.RectangleF rect, float radiusX, float radiusY, bool fill);
    void DrawPie(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);
    void SetBrush(IBrush brush);
    bool HasContent();
}

internal interface IDimensionProvider {
    int GetWidth();
    int GetHeight();
}

/// <summary>
/// Scale returns an ITextMetrics2, so its result can be used directly with the other members of the
/// same contract.
/// </summary>
internal interface ITextMetrics2 {
    string GetName();
    ITextMetrics2 Scale(float factor);
    float GetAngle();
    /// <summary>
    /// Kerning and tracking both take a pair of ints, so each yields one float for a given ordered
    /// pair of codes.
    /// </summary>
    float GetKerning(int first, int second);
    float GetTracking(int first, int second);
}

/// <summary>
/// Because the class is abstract and derives from SystemException, handlers can catch it as
/// SystemException. Each concrete subclass must supply GetErrorDetails, and the object result
/// leaves the detail type up to that subclass.
/// </summary>
internal abstract class PdfParseException : System.SystemException {
    public abstract object GetErrorDetails();
}

internal interface IResettableWriter {
    void Reset();
    bool CanWrite();
    bool IsClosed();
    IWriterSettings GetSettings();
}

/// <summary>
/// GetItemAt and GetEntryAt both take an int index, and ContainsIndex lets a caller test that index
/// before using either one.
/// </summary>
internal interface ICollectionAccessor {
    IDocumentObject2 GetItemAt(int index);
    IDocumentObject2 GetEntryAt(int index);
    bool ContainsIndex(int index);
    IDocumentObject2 GetRoot();
    INumeric GetMetadata();
}

internal interface IGlyphNameResolver {
    /// <summary>
    /// Maps a glyph name to a single char.
    /// </summary>
    char GetCharForName(string glyphName);
}

/// <summary>
/// An interface may only extend interfaces, so PdfDictionary is itself an interface here. The map
/// can also be enumerated as string-keyed pairs of IDocumentObject.
/// </summary>
internal interface IFontResourceMap : PdfDictionary, IDocumentObject, IDomNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string,
IDocumentObject>>, System.Collections.IEnumerable {
    PdfDictionary Normalize();
    PdfDictionary Inverse();
    PdfDictionary ScaleBy();
    PdfDictionary Translate();
    PdfDictionary Transform();
    PdfDictionary GetFont();
    IOwnedList GetBounds();
    ElementNameMap<string, IFontFlags> GetMap();
    /// <summary>
    /// GetValue accepts three kinds of key: an IWorkbookView, an IFontKey or an IFontSource.
    /// TryGetValue is declared for only the first two of these.
    /// </summary>
    ITextRun GetValue(IWorkbookView font);
    ITextRun GetValue(IFontKey key);
    ITextRun GetValue(IFontSource source);
    /// <summary>
    /// The Try form returns a bool and hands back the run through an out parameter. The language
    /// requires every implementation to assign that parameter even when it returns false.
    /// </summary>
    bool TryGetValue(IWorkbookView font, out ITextRun value);
    bool TryGetValue(IFontKey key, out ITextRun value);
}

/// <summary>
/// Regular is 0 and every other member is a distinct power of two, so values combine bitwise and
/// can be split apart again. For example, Bold | Italic gives 3, and Bold | Underline | Strikeout
/// gives 1 + 4 + 8 = 13.
/// </summary>
internal enum TextFontStyle : int {
    Regular = 0,
    Bold = 1,
    Italic = 2,
    Underline = 4,
    Strikeout = 8,
    DoubleStrikeout = 16,
}

internal interface IStreamCursor2 {
    /// <summary>
    /// position is passed by ref, so the implementation can move the caller's own variable in
    /// addition to returning a bool.
    /// </summary>
    bool TryAdvance(CursorState state, ref int position);
}

/// <summary>
/// The members run consecutively from PaletteDepth = 0 to CharBoldValue = 95 with no gaps, 96 in
/// all. A value cast to int can therefore index a 96-element array directly.
/// </summary>
internal enum PclXlAttributeId : int {
    PaletteDepth = 0,
    ColorSpace = 1,
    NullBrush = 2,
    NullPen = 3,
    PaletteData = 4,
    PatternSelectID = 5,
    GrayLevel = 6,
    RGBColor = 7,
    PatternOrigin = 8,
    NewDestinationSize = 9,
    PrimaryArray = 10,
    PrimaryDepth = 11,
    AllObjectTypes = 12,
    TextObjects = 13,
    VectorObjects = 14,
    RasterObjects = 15,
    DeviceMatrix = 16,
    DitherMatrixDataType = 17,
    DitherOrigin = 18,
    MediaDestination = 19,
    MediaSize = 20,
    MediaSource = 21,
    MediaType = 22,
    Orientation = 23,
    PageAngle = 24,
    PageOrigin = 25,
    PageScale = 26,
    ROP3 = 27,
    TxMode = 28,
    CustomMediaSize = 29,
    CustomMediaSizeUnits = 30,
    PageCopies = 31,
    DitherMatrixSize = 32,
    DitherMatrixDepth = 33,
    SimplexPageMode = 34,
    DuplexPageMode = 35,
    DuplexPageSide = 36,
    ArcDirection = 37,
    BoundingBox = 38,
    DashOffset = 39,
    EllipseDimension = 40,
    EndPoint = 41,
    FillMode = 42,
    LineCapStyle = 43,
    LineJoinStyle = 44,
    MiterLength = 45,
    LineDashStyle = 46,
    PenWidth = 47,
    Point = 48,
    NumberOfPoints = 49,
    SolidLine = 50,
    StartPoint = 51,
    PointType = 52,
    ControlPoint1 = 53,
    ControlPoint2 = 54,
    ClipRegion = 55,
    ClipMode = 56,
    ColorDepth = 57,
    BlockHeight = 58,
    ColorMapping = 59,
    CompressMode = 60,
    DestinationBox = 61,
    DestinationSize = 62,
    PatternPersistence = 63,
    PatternDefineID = 64,
    SourceHeight = 65,
    SourceWidth = 66,
    StartLine = 67,
    PadBytesMultiple = 68,
    BlockByteLength = 69,
    NumberOfScanLines = 70,
    ColorTreatment = 71,
    CommentData = 72,
    DataOrg = 73,
    Measure = 74,
    SourceType = 75,
    UnitsPerMeasure = 76,
    StreamName = 77,
    StreamDataLength = 78,
    ErrorReport = 79,
    CharAngle = 80,
    CharCode = 81,
    CharDataSize = 82,
    CharScale = 83,
    CharShear = 84,
    CharSize = 85,
    FontHeaderLength = 86,
    FontName = 87,
    FontFormat = 88,
    SymbolSet = 89,
    TextData = 90,
    CharSubModeArray = 91,
    WritingMode = 92,
    XSpacingData = 93,
    YSpacingData = 94,
    CharBoldValue = 95,
}

internal interface IStyleRuleList {
    void SetEnabled(bool enabled);
    int GetCount();
    IDocumentRule this[int index] { get; }
    IDocumentRule FindByName(string name);
}

internal interface IRangeFormatter : ICursor {
    /// <summary>
    /// Start and end settings are read per index, and FormatRange has one overload taking raw ints
    /// and another taking two IIntegerSettings.
    /// </summary>
    IIntegerSettings GetStartAt(int index);
    IIntegerSettings GetEndAt(int index);
    IUnitProvider GetBounds();
    string FormatRange(int start, int end);
    string FormatRange(IIntegerSettings start, IIntegerSettings end);
}

internal interface IStateApplier {
    void Apply(IPathGeometry geometry, IContext2 context);
}

internal interface IInteractionState {
    bool IsReady();
    object GetContext();
    void Reset();
}

internal interface IReflectedField {
    string GetName();
    bool IsInitOnly();
    System.Type GetDeclaringType();
    System.Type GetFieldType();
    void SetFieldType(System.Type fieldType);
    int GetOffset();
    void SetOffset(int offset);
    ScalarStyle GetAttributes();
    void SetAttributes(ScalarStyle attributes);
    /// <summary>
    /// The constraint limits T to Attribute types, so only attribute classes can be requested.
    /// </summary>
    T GetCustomAttribute<T>() where T : System.Attribute;
    IRuntimeTypeInfo GetValue(object target);
    void SetValue(object target, object value);
}

[ExposureScope(ExposureKind.Internal)]
internal interface IRecordSource2 : IFillSource, System.IDisposable {
    string GetStreamName();
}

/// <summary>
/// A plain mutable holder with public fields and no constructor. A new instance therefore starts
/// with 0 for Width, Height, Offset, Start and End, and with null for Indices and Table until a
/// caller assigns them.
/// </summary>
internal sealed class DecodeState {
    public int Width;
    /// <summary>
    /// Offset, Start and End are long while Width and Height are int, so positions can go past int
    /// range but dimensions cannot.
    /// </summary>
    public long Offset;
    public int Height;
    public System.Collections.Generic.List<int> Indices;
    public int[] Table;
    public long Start;
    public long End;
}

internal interface ISectionProvider {
    ISection[] GetSections();
    ISubItem[] GetSubItems();
}

internal interface IContentSource {
    IStatefulContext GetContent();
    /// <summary>
    /// The source can be given either as a path or as an already-open stream.
    /// </summary>
    void SetSource(string path);
    void SetSource(System.IO.Stream stream);
}

/// <summary>
/// None is 0, so a default-initialized AliasMode reads as None.
/// </summary>
internal enum AliasMode : int {
    None = 0,
    Aliased = 1,
}

internal interface IConfigurable : IConfigurableBase {
    ConfigurationState GetState();
    void SetState(ConfigurationState state);
    Node GetSettings();
}

internal interface IImageDecoder : System.IDisposable {
    int GetWidth();
    int GetHeight();
    IPixelBuffer GetBuffer();
    /// <summary>
    /// ReadScanline fills a ushort buffer that the caller supplies. ReadPixel, by contrast, returns
    /// one byte and reports its coordinates through two out parameters.
    /// </summary>
    void ReadScanline(ushort[] buffer);
    byte ReadPixel(out int x, out int y);
    void Reset();
    void Skip();
    void Flush();
    bool IsEndOfStream();
}

internal interface ISupportCheck {
    bool IsSupported();
}

/// <summary>
/// Numbering starts at 1, so default(PathFillRule) or a zero-initialized field holds 0, which
/// matches neither Alternate nor Winding.
/// </summary>
internal enum PathFillRule : int {
    Alternate = 1,
    Winding = 2,
}

[System.Runtime.InteropServices.ComVisible(true)]
[ExposureScope(ExposureKind.ComType)]
internal interface IElementContainer2 {
    IElementList Elements { get; }
}

internal interface IPdfConverter2 {
    /// <summary>
    /// The first overload takes the writer, format, document, a soft-mask switch and an error
    /// action as separate arguments. The second takes a single PdfFormatConversionOptions object
    /// instead.
    /// </summary>
    bool Convert(System.Xml.XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool convertSoftMask, DraneZo.ConvertErrorAction errorAction);
    bool Convert(DraneZo.PdfFormatConversionOptions options);
}

/// <summary>
/// Much of the state comes as Get/Set pairs, such as clip bounds, dash pattern, line join, text
/// render mode, the current and start points, and flags like stroking, filling, visible and bold.
/// Paths are built through MoveTo, LineTo, AddArc, AddCurve and AddRectangle and finished through
/// Stroke, FillPath or ClipPath.
/// </summary>
internal interface IGraphicsContext4 {
    IGraphicsContext2 GetForeground();
    bool IsClipping();
    GraphicsStateInfo GetGraphicsState();
    System.Drawing.RectangleF GetBoundingBox();
    System.Drawing.RectangleF GetClipBounds();
    void SetClipBounds(System.Drawing.RectangleF bounds);
    float GetLineWidth();
    DashPattern GetDashPattern();
    void SetDashPattern(DashPattern pattern);
    LineCapStyle GetLineCap();
    LineJoinStyle GetLineJoin();
    void SetLineJoin(LineJoinStyle lineJoin);
    TextRenderMode GetTextRenderMode();
    void SetTextRenderMode(TextRenderMode mode);
    char GetSpaceCharacter();
    void SetSpaceCharacter(char space);
    System.Drawing.PointF GetCurrentPoint();
    void SetCurrentPoint(System.Drawing.PointF point);
    System.Drawing.PointF GetStartPoint();
    void SetStartPoint(System.Drawing.PointF point);
    void ClosePath();
    /// <summary>
    /// SetColor has two overloads: one takes a stroking flag before the components and the other
    /// takes only the components. SetColorComponents puts the same flag after the array.
    /// </summary>
    void SetColor(bool stroking, float[] components);
    void SetColor(float[] components);
    void ShowText(string text);
    void MoveTo(float x, float y);
    /// <summary>
    /// Both the brush getter and the brush setter take a stroking flag.
    /// </summary>
    IBrush GetBrush(bool stroking);
    void SetBrush(IBrush brush, bool stroking);
    void Stroke();
    void FillPath();
    void SaveState();
    void RestoreState();
    void BeginText();
    void EndText();
    void ShowChar(char character);
    void ClipPath();
    void SetPattern(bool stroking, PatternInfo pattern);
    void AddArc(float x, float y, bool largeArc, bool sweep);
    void AddCurve(float x, float y, float tension, bool closed);
    void LineTo(float x, float y);
    /// <summary>
    /// The second AddRectangle overload adds a radius between the size and the fill flag.
    /// </summary>
    void AddRectangle(float x, float y, float width, float height, bool fill);
    void AddRectangle(float x, float y, float width, float height, float radius, bool fill);
    void SetLineDash(float[] dashes, bool relative);
    void SetColorComponents(float[] components, bool stroking);
    void SetGlyphSpacing(float spacing, int glyphIndex, bool relative);
    void SetMatrixRow(int row, float first, float second);
    void DrawImageData(int width, int height, int bitsPerComponent, byte[] data);
    void SetScale(float scaleX, float scaleY);
    void SetPageSize(int width, int height);
    ColorSpaceInfo GetColorSpace();
    RenderState GetRenderState();
    void SetRenderState(RenderState state);
    void ApplyClip(ClipRegion region);
    void ResetClip(ClipRegion region);
    int GetLayerCount();
    void SetLayerCount(int count);
    void SetTransform(float[] matrix);
    bool IsTransparent();
    void SetTransparent(bool transparent);
    bool IsStroking();
    void SetStroking(bool stroking);
    bool IsFilling();
    void SetFilling(bool filling);
    bool IsClipped();
    void SetClipped(bool clipped);
    bool IsVisible();
    void SetVisible(bool visible);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    int GetRenderMode();
    void SetRenderMode(int mode);
    bool IsBold();
    void SetBold(bool bold);
    float GetFontSize();
    void SetFontSize(float size);
    float GetCharSpacing();
    void SetCharSpacing(float spacing);
    float GetWordSpacing();
    void SetWordSpacing(float spacing);
    float GetHorizontalScale();
    void SetHorizontalScale(float scale);
}

/// <summary>
/// Both methods are abstract, so every concrete subclass must supply a fill BrushInfo and a stroke
/// BrushInfo.
/// </summary>
internal abstract class BrushProvider {
    public abstract BrushInfo GetFillBrush();
    public abstract BrushInfo GetStrokeBrush();
}

/// <summary>
/// A yes/no test over one item. Any method that takes a single T and returns bool can be assigned
/// to it.
/// </summary>
internal delegate bool PredicateDelegate<T>(T item);

/// <summary>
/// WriteChars and WriteLiteral share the buffer, index, count shape, taking count characters from
/// the array starting at index instead of a whole string.
/// </summary>
internal interface ITextOutput {
    void WriteEntry(IPageMetrics metrics);
    void NewLine();
    void Indent();
    void WriteAttribute(string name, string value);
    void WriteRaw(string name, string value);
    void WriteText(string text);
    void WriteTag(string prefix, string localName, string ns, IStringTable table);
    void WriteStart(string prefix, string localName, string ns);
    void WriteChars(char[] buffer, int index, int count);
    void WriteLiteral(char[] buffer, int index, int count);
    void WriteComment(string text);
}

[ExposureScope(ExposureKind.Internal)]
internal interface IReadableSource : System.IDisposable {
    SourceReader GetReader();
}

internal interface IOwnerProvider {
    ILogSink4 GetOwner();
}

/// <summary>
/// ComVisible and DomNoInterfaceObject apply to the interface, and its three get-only members
/// surface as width, height and data.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomNoInterfaceObject]
[ExposureScope(ExposureKind.ComType)]
internal interface IRasterImage {
    /// <summary>
    /// Width and Height are ulong, so neither can be negative, and each can reach 2^64 - 1.
    /// </summary>
    [DomName("width")]
    ulong Width {
        get;
    }

    [DomName("height")]
    ulong Height {
        get;
    }

    [DomName("data")]
    ByteArrayData Data {
        get;
    }
}

/// <summary>
/// readonly fixes only the array references, so the elements of Glyphs and HexChars can still be
/// written. Glyphs is public, while HexChars is visible only inside the assembly.
/// </summary>
internal static class GlyphTables {
    public static readonly GlyphEntry[] Glyphs;
    internal static readonly char[] HexChars;
}

internal interface IResourceFactory {
    /// <summary>
    /// The second Create overload takes the same buffer and shared flag and adds a ResourceOptions
    /// argument.
    /// </summary>
    ResourceHandle Create(ITextBuffer buffer, bool shared);
    ResourceHandle Create(ITextBuffer buffer, bool shared, ResourceOptions options);
}

/// <summary>
/// By inheriting ICollectionAccessor along with the document and DOM node contracts, a tree node
/// also offers indexed item access. Its children come both as an array and as an IList.
/// </summary>
internal interface ITreeNode2 : IDocumentObject2, IDataCursor, IDocumentObject, IDomNode, ICollectionAccessor {
    bool IsHidden2();
    ITreeNode2 Clone2();
    ITreeNode2 Copy();
    ITreeNode2[] GetChildren7();
    System.Collections.Generic.IList<ITreeNode2> GetChildList();
}

internal interface IPositionTracker {
    int GetOffset();
    void SetOffset(int offset);
    int GetPosition();
    void SetPosition(int position);
}

internal enum FontProgramType : int {
    TTF = 0,
    Type1 = 1,
    CFF = 2,
    OTF = 3,
}

internal interface IFontResolver {
    /// <summary>
    /// Besides returning the ResolvedFont, the method reports a name through out fontName, which
    /// every implementation must assign before returning. embed and substitute are two independent
    /// bools.
    /// </summary>
    ResolvedFont Resolve(IFontResourceMap resources, ICssRule rule, bool embed, bool substitute, out string fontName);
}

internal interface IDiffConsumer {
    void ApplyDiff(System.Collections.Generic.List<DraneZo.Comparison.DiffOperation> operations);
}

internal interface IDocumentContext3 : ICssRule {
    DocumentInfo GetDocument();
    DocumentContextInfo GetContext();
}

/// <summary>
/// RC4_40 is 0, so an unset RC4Strength field reads as the 40-bit member.
/// </summary>
internal enum RC4Strength : int {
    RC4_40 = 0,
    RC4_128 = 1,
}

internal interface IEncryptionSettings {
    string GetUserPassword();
    bool IsEncrypted();
    EncryptionKeyInfo GetKeyInfo();
    byte[] GetKey();
}

/// <summary>
/// Follows the standard sender-plus-arguments shape, so it can serve as the type of a C# event.
/// </summary>
internal delegate void StateChangedHandler(object sender, StateChangedEventArgs e);

/// <summary>
/// BinaryReader reads values in sequence, so for a round trip to work, Read must consume values in
/// the same order and of the same types that Write emitted them.
/// </summary>
internal interface IBinarySerializable {
    void Read(System.IO.BinaryReader reader);
    void Write(System.IO.BinaryWriter writer);
}

internal interface IVisitor6 {
    void Visit(VisitedElement element);
}

internal interface IFontListProvider {
    IWorkbookView[] GetFontReferences();
    DraneZo.Text.Font[] GetLoadedFonts();
}

/// <summary>
/// Adds glyph bounds, a transform dictionary and an IFontResourceMap on top of the node contracts
/// it extends.
/// </summary>
internal interface IFontDescriptor3 : IMarkupNode, IWorkbookView, IDataCursor, IDocumentObject, IDomNode {
    IOwnedList GetGlyphBounds();
    PdfDictionary GetTransform();
    IFontResourceMap GetFontMap();
}

/// <summary>
/// The members run from 0 to 6, and Left (0) is the default value.
/// </summary>
internal enum TextAlignment2 : int {
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
    JustifiedLow = 4,
    Distributed = 5,
    ThaiDistributed = 6,
}

internal interface IPositionedDrawable : ITextMetrics, ISizeable {
    void DrawAt(DrawingContext context, System.Drawing.PointF location, System.Drawing.SizeF size);
}

internal interface IObjectResolver2 {
    bool TryResolve(ObjectReference reference, object owner, out EncodingObject result);
}

/// <summary>
/// The text-state values are double Get/Set pairs. The two transforms are get-only, and Multiply
/// returns an IMatrix built from the one passed in. The interface also extends ICloneable and
/// IDisposable.
/// </summary>
internal interface ITextStateModel : IStreamCopy, IPathVisitor, System.ICloneable, System.IDisposable {
    double GetCharacterSpacing();
    void SetCharacterSpacing(double spacing);
    double GetWordSpacing();
    void SetWordSpacing(double spacing);
    double GetHorizontalScaling();
    void SetHorizontalScaling(double scaling);
    ICssRule GetFont();
    void SetFont(ICssRule font);
    double GetFontSize();
    void SetFontSize(double size);
    DraneZo.Text.TextRenderingMode GetRenderingMode();
    void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
    double GetLeading();
    void SetLeading(double leading);
    double GetRise();
    void SetRise(double rise);
    IMatrix GetSpaceTransform();
    IMatrix GetLineTransform();
    object GetTag();
    void SetTag(object tag);
    IMatrix Multiply(IMatrix matrix);
}

internal interface IEncodingProvider {
    EncodingTable GetEncoding();
    void SetEntry(EncodingKey key, EncodingEntry entry);
    bool HasEntry(EncodingKey key);
    EncodingEntry GetEntry(EncodingKey key);
}

/// <summary>
/// Five members numbered 0 to 4; OptionOne is the default value.
/// </summary>
internal enum OptionKind : int {
    OptionOne = 0,
    OptionTwo = 1,
    OptionThree = 2,
    OptionFour = 3,
    OptionFive = 4,
}

internal interface IActionFactory {
    /// <summary>
    /// Builds a Tokenizer from a byte code, a name string, a value string, two untyped objects and
    /// an ActionContext.
    /// </summary>
    Tokenizer Create(byte code, string name, string value, object first, object second, ActionContext context);
}

internal interface IReadiness {
    bool IsReady();
}

internal interface ITimeZoneHolder {
    System.Collections.Generic.IList<TimeZoneEntry> GetEntries();
    System.TimeZoneInfo GetTimeZone();
    void SetTimeZone(System.TimeZoneInfo timeZone);
    void AddAttribute(TimeZoneProperty attribute);
}

internal interface IDispatcher {
    void Dispatch(IOptionalSource source);
    void Write(IVisitor4 visitor);
}

/// <summary>
/// The constraint requires TRegistrationType to be T or to derive from or implement it, so the
/// compiler rejects any substitute that does not fit T.
/// </summary>
internal interface IRegistrationBuilder<T> {
    void InsteadOf<TRegistrationType>() where TRegistrationType : T;
}

internal interface ILocalizable2 {
    string GetLocalizedName(System.Globalization.CultureInfo culture);
    bool SupportsCulture(string cultureName);
}

/// <summary>
/// Carries the same indexer and FindByName pair as ICssRuleCollection, plus a name, title,
/// description and count.
/// </summary>
internal interface IDocumentRule {
    string GetName();
    string GetTitle();
    string GetDescription();
    int GetCount();

    IPropertyProvider this[int index] { get; }
    IPropertyProvider FindByName(string name);
}

/// <summary>
/// The two ComputeBlock overloads have identical parameters except that the four outputs are float
/// in one and int in the other. The compiler therefore chooses between them by the type of the
/// variables passed as c0 to c3.
/// </summary>
internal interface IImageTransform {
    int GetComponentCount();
    void ComputeBlock(int x, int y, int width, int height, int stride, int offset, int component, int[] data, out float c0, out float c1, out float c2, out float c3);
    void ComputeBlock(int x, int y, int width, int height, int stride, int offset, int component, int[] data, out int c0, out int c1, out int c2, out int c3);
}

/// <summary>
/// Read fills a byte buffer or a ushort buffer, ReadCode reports the length it produced through an
/// out int, and SkipBits works in bits rather than bytes.
/// </summary>
internal interface IBitReader : System.IDisposable {
    void Read(byte[] buffer);
    void Read(ushort[] buffer);
    void ReadCode(byte[] buffer, out int length);
    void Flush();
    void SkipBits(int count);
    bool IsEndOfStream();
    bool IsByteAligned();
}

internal interface IDisposableSource : IDomNode, System.IDisposable {
    DataSource GetSource();
}

/// <summary>
/// No setters are declared; each With method returns a FontBase carrying the new size, style or
/// transform, and WithSizeAndStyle changes two of them at once.
/// </summary>
internal interface IFontSpec {
    System.Collections.Generic.Dictionary<string, ISymbolReader> GetFontTable();
    string[] GetFontNames();
    string GetFamilyName();
    int GetFontWeight();
    string GetTypeface();
    int GetCharset();
    System.Drawing.Font GetSystemFont();
    float GetSize();
    System.Drawing.FontStyle GetStyle();
    System.Drawing.Drawing2D.Matrix GetTransform();
    FontBase Clone();
    FontBase WithSize(float size);
    FontBase WithSizeAndStyle(float size, System.Drawing.FontStyle style);
    FontBase WithStyle(System.Drawing.FontStyle style);
    FontBase WithTransform(System.Drawing.Drawing2D.Matrix transform);
    float GetCharWidth(char character);
    System.Drawing.Drawing2D.GraphicsPath GetCharPath(char character, float x, float y);
}

internal interface IConfigurator {
    void Configure(IDocumentBuilder3 builder);
}

/// <summary>
/// Marked Flags with the bits 1u and 2u. A value of 3u therefore means both EmbeddedProfile and
/// UseWithEmbeddedDataOnly, and 0u means neither.
/// </summary>
[System.Flags]
internal enum ProfileFlags : uint {
    EmbeddedProfile = 1u,
    UseWithEmbeddedDataOnly = 2u,
}

/// <summary>
/// The members run from 0 to 6, and NormalVertical (0) is the default value.
/// </summary>
internal enum BaselineAlignment : int {
    NormalVertical = 0,
    Top = 1,
    Cap = 2,
    Half = 3,
    Base = 4,
    Bottom = 5,
    ContinuousVertical = 6,
}

/// <summary>
/// Render draws a GraphicsPath onto a System.Drawing Graphics, and the renderer itself is
/// disposable.
/// </summary>
internal interface IPathRenderer : System.IDisposable {
    void Render(System.Drawing.Graphics graphics, System.Drawing.Drawing2D.GraphicsPath path);
}

internal interface IItemCollection {
    System.Collections.Generic.List<IResourceProvider2> GetItems();
    void AddItem(IResourceProvider2 item);
}

[ExposureScope(ExposureKind.Internal)]
internal interface IPageContent : IReadableSource, System.IDisposable, IContentProvider {
    IPageContent Clone();
    PageResources GetResources();
    IComputedStyleProvider GetContentStream();
    Node GetSettings();
    ICssStyleDeclaration GetAnnotations();
    bool IsVisible();
    void SetVisible(bool visible);
    IGraphicsContext GetDrawingState();
    SizeInfo GetSize();
    SizeInfo GetOffset();
    IImageContext GetMargins();
    /// <summary>
    /// Display bounds take a rotated flag, while the crop box and the media box each have their own
    /// getter with no arguments.
    /// </summary>
    System.Drawing.RectangleF GetDisplayBounds(bool rotated);
    System.Drawing.RectangleF GetCropBox();
    System.Drawing.RectangleF GetMediaBox();
    /// <summary>
    /// A Try-style render call. The language requires the out parameters data and format to be
    /// assigned on every return path, and the CancellationToken lets the caller request that the
    /// work stop.
    /// </summary>
    bool TryRender(RenderOptions options, RenderDevice device, out byte[] data, out ImageFormatInfo format, System.Threading.CancellationToken cancellationToken);
    bool IsDirty();
    void SetDirty(bool dirty);
}

internal interface ILockable {
    bool IsLocked();
    void SetLocked(bool locked);
}

/// <summary>
/// CanConvert lets a caller check a type before passing it to ConvertFrom or ConvertTo.
/// </summary>
internal interface ITypeConverter {
    bool CanConvert(System.Type type);
    object ConvertFrom(IOptionalSource source, System.Type type);
    void ConvertTo(IVisitor4 visitor, object value, System.Type type);
}

internal interface IResourceProvider {
    FontFile GetFontFile();
    float GetScaleFactor();
    System.IO.Stream OpenResource(string name);
}

/// <summary>
/// Declares a single get-only member, exposed as onLine.
/// </summary>
[DomNoInterfaceObject]
internal interface IOnlineStatus {
    [DomName("onLine")]
    bool IsOnLine {
        get;
    }
}

/// <summary>
/// A single public byte array field, which stays null until a caller assigns it.
/// </summary>
internal sealed class BinaryPayload {
    public byte[] Bytes;
}

internal interface IFontFamilyInfo {
    ValueKind GetFamily();
    EncodingObject GetEncoding();
}

/// <summary>
/// CreateSource returns an IRecordSource2, which is disposable, so the caller can end its use
/// through Dispose.
/// </summary>
[ExposureScope(ExposureKind.Internal)]
internal interface IStreamFactory {
    IRecordSource2 CreateSource(string name, System.Drawing.Color color);
}
