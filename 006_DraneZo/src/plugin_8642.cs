/*
 * Declares interfaces, abstract bases and value types for tree walking, font and style sources,
 * maps over IPdfObject entries, and a painter that issues drawing calls. GraphicsState is a struct
 * of text-state values, so assigning it copies its fields. The painter exposes Save and Restore
 * alongside its drawing calls. No method bodies appear, so call order and shared state are left to
 * implementers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Xml;

internal interface ITreeWalker2 : IMarker, IDisposable
{
    /// <summary>
    /// Each overload returns an ITreeWalker2, so calls can be chained; the longer overloads add the
    /// recursive and includeSelf switches.
    /// </summary>
    ITreeWalker2 Walk(Channel.ChannelOptions options);
    ITreeWalker2 Walk(Channel.ChannelOptions options, bool recursive);
    ITreeWalker2 Walk(Channel.ChannelOptions options, bool recursive, bool includeSelf);
    IEnumerable<IMarker> GetChildren2();
    IGradientStore GetRange2();
    void SetOptions(bool recursive, bool includeSelf);
    void Visit(ChannalraRex level);
    IEnumerable<Tuple<ChannelKey, IMarker>> GetPairs(ChannelKey key);
}

internal interface IRendererFactory
{
    Font2 CreateFont(FontRequest request);
}

internal interface IWorkbook
{
    string[] GetNames();
    IXmlWriter GetWriter();
}

internal abstract class XmlSerializerBase
{
    /// <summary>
    /// Subclasses must supply all three members. CanSerialize takes the host, so an implementation
    /// can decline before WriteXml is called.
    /// </summary>
    public abstract void WriteXml(SerializationContext context, XmlDocument document, string name);
    public abstract bool CanSerialize(IDocumentHost host);
    public abstract string GetName();
}

internal static class Tables
{
    /// <summary>
    /// readonly stops the array reference from being replaced after type initialisation, but its
    /// elements can still be written.
    /// </summary>
    public static readonly short[] Values;
}

internal interface IDataView : IFilterSpec
{
    IPdfObjectHolder GetBounds();
    double[] GetValues();
}

internal interface IStructuredMap : ISymbolMap, IPdfObject, INodeInfo, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    INamedValue2 GetFirst();
    IPdfObject GetObject();
    IActivatable GetSiblings();
    IActivatable GetSortedEntries();
    bool HasEntries();
    bool IsReadOnly();
    ColorSpace GetCursor();
}

internal interface IDecoder
{
    /// <summary>
    /// The second overload adds a password. Every overload follows the Try pattern, so source must
    /// be assigned even on failure.
    /// </summary>
    bool TryDecode(byte[] data, out ITextStyleSource source);
    bool TryDecode(byte[] data, string password, out ITextStyleSource source);
    bool TryVerify(byte[] data, out ITextStyleSource source);
}

internal interface IPairProvider
{
    PropertyValue[] GetPairs();
    ChildItem[] GetSlices();
}

internal interface IReadyCheck
{
    bool IsReady();
}

internal abstract class LabeledBase : ItemBase
{
    internal abstract string GetLabel();
}

internal interface ISessionFactory : IDisposable
{
    IFieldValidator CreateValidator(IFormattingOptions options, Type3Glyph glyph);
}

[JsAccess(JsExposureKind.Members)]
internal interface IRenderSource
{
    IContentScope2 Create(IGraphicsCanvas canvas, IRenderer renderer);
}

/// <summary>
/// A Flags enum over ulong with four single-bit members, so values combine; for example,
/// Transparency together with Matte is 3.
/// </summary>
[Flags]
internal enum ImageFlags : ulong
{
    Transparency = 1ul,
    Matte = 2ul,
    MediaNegative = 4ul,
    MediaBlackAndWhite = 8ul,
}

/// <summary>
/// Folds an array of Result values into a single Result.
/// </summary>
internal delegate Result Transformer(Result[] results);

/// <summary>
/// As a struct, default(GraphicsState) has every field zero, including FontSize and
/// HorizontalScaling. Assigning the struct copies each field into the new location.
/// </summary>
internal struct GraphicsState
{
    internal float CharSpacing;
    internal float WordSpacing;
    internal float Leading;
    internal float HorizontalScaling;
    internal int RenderMode;
    internal float FontSize;
    internal DraneZo.Matrix TextMatrix;
    internal int Flags;
    internal float Rise;
    internal DraneZo.Matrix LineMatrix;
    internal float Angle;
}

internal interface IPainter
{
    /// <summary>
    /// Offers paired-looking calls such as BeginText and EndText, and Save and Restore. Nothing in
    /// this declaration enforces that they are called in matching order.
    /// </summary>
    void SetRenderMode(int mode);
    void BeginText();
    void MoveTo(float x, float y);
    void MoveTo(float x, float y, PaintContext context);
    void ClosePath();
    void DrawRectangle(float x, float y, float width, float height);
    void DrawRectangle(PaintContext context);
    void Stroke();
    void SetClipRectangle(RectangleF rectangle);
    void Fill();
    void SetFont(ListStyle style, string name);
    void EndPath();
    void SetColor(PaintContext context);
    void Save();
    void SetLineWidth(float width, PaintContext context);
    void Restore();
    void DrawImage(GlyphImage image);
    void Clip();
    void SetShading(ShadingPattern pattern);
    void Flush();
    void SetDash(float phase, PaintContext context, bool enabled);
    void CloseStroke();
    void SetLineCap(int cap, PaintContext context);
    void ShowText(string text, PaintContext context);
    /// <summary>
    /// Takes raw image bytes, a target location and size, and three switches: mask, interpolation
    /// and inversion.
    /// </summary>
    void DrawImageData(PointF location, SizeF size, byte[] data, bool isMask, bool interpolate, bool inverted, PaintContext context);
    void SetResources(ResourceSet resources, Dictionary<ListContainer, int> containers);
    void SetFillColor(PaintContext context);
    void EndText();
    /// <summary>
    /// Keys are ints; each maps to a list of rectangles here and to a per-image rectangle map in
    /// SetGlyphLayout.
    /// </summary>
    void SetGlyphBounds(IDictionary<int, List<RectangleF>> bounds);
    void SetGlyphLayout(IDictionary<int, IDictionary<GlyphImage, RectangleF>> layout);
}

/// <summary>
/// Returns a bool for each exception it is given, letting callers decide per exception.
/// </summary>
internal delegate bool ExceptionFilter(Exception exception);

internal interface ITextFormatter
{
    string Format(StringBuilder builder);
}

internal interface IFontSource2
{
    FontData GetFont();
    void SetEncoding(IGraphicsContext2 context);
    string GetName();
    ColorValue GetColor(IRangeSource range);
    void SetColor(IRangeSource range);
    int GetCount();
    GlyphItem GetItemAt(int index);
}

internal interface IStyleApplier2
{
    void ApplyStyle(Element2 element, StyleDeclaration declaration);
}

internal interface IMatrixTransform3
{
    void Transform(float[] source, float[] destination);
    float[] GetPoints();
}

/// <summary>
/// Exposes a length and an int indexer alongside IEnumerable, so items can be read by position or
/// enumerated.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("StyleSheetList")]
[JsAccess(JsExposureKind.All)]
internal interface IStyleSheetCollection2 : IEnumerable<IMarkup>, System.Collections.IEnumerable
{
    [CssName("length")]
    int Length
    {
        get;
    }

    [CssName("item")]
    IMarkup this[int index]
    {
        get;
    }
}

internal interface IListUpdater
{
    void Add(ListEntry entry);
    void Remove(ListEntry entry);
    void Update(ListEntry entry);
}

/// <summary>
/// HOLLOW is 0, so an unset FillStyle reads as HOLLOW. Values run 0 to 6 without gaps.
/// </summary>
internal enum FillStyle : int
{
    HOLLOW = 0,
    SOLID = 1,
    PATTERN = 2,
    HATCH = 3,
    EMPTY = 4,
    GEOMETRIC_PATTERN = 5,
    INTERPOLATED = 6,
}

internal interface IElementVisitor5
{
    void Accept(VisitableElement element);
}

[Dom]
internal interface ILanguageInfo
{
    [CssName("language")]
    string Language
    {
        get;
    }
}

internal abstract class ServiceBase
{
    public abstract void Start();
    public abstract void Stop();
}

internal interface IFormatSettings
{
    /// <summary>
    /// Apart from SetAutoSize and CreateFont, every setter ends with an update flag that is passed
    /// on each call.
    /// </summary>
    void SetAutoSize(bool autoSize);
    void SetFont(string name, bool bold, bool italic, float size, bool underline, bool update);
    void SetLabel(string label, bool update);
    void SetFontStyle(bool bold, bool italic, float size, bool update);
    void SetUnderline(bool underline, bool strikeout, bool update);
    void SetUnderline(bool underline, bool update);
    void SetWrap(bool wrap, bool update);
    void SetSpacing(float spacing, bool update);
    void SetStyle(TextStyle style, bool update);
    void SetVisible(bool visible, bool update);
    void SetEnabled(bool enabled, bool update);
    void SetOpacity(float opacity, bool update);
    void SetAlignment(int alignment, bool update);
    void SetRotation(float rotation, bool update);
    Font2 CreateFont(string name, float size, FontStyle style);
}

internal interface IInputHolder
{
    /// <summary>
    /// The property is get-only, but it returns a List, so callers can still add to or remove from
    /// the list it returns.
    /// </summary>
    List<DraneZo.Plugins.IDataSource> Inputs
    {
        get;
    }

    void AddInput(DraneZo.Plugins.IDataSource input);
}
