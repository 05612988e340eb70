/*
 * Declares the contracts and plain data holders used across the drawing, layout, CSS, DOM and
 * document code: interfaces, enums, delegates, a few abstract bases and classes made only of
 * fields. No member here has a body, so all behaviour comes from implementers; the types only fix
 * names, parameter lists and return types. One example is the fluent path builder, whose calls
 * each return a builder so they can be chained. Several interfaces carry DomName attributes that
 * pair a C# member with a lower-camel DOM-style name. CodecTables declares only static readonly
 * arrays, which every user in the process shares.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Width, height and the maximum edges each have a getter and a setter, but the minimum edges have
/// only setters and GetArea has no setter at all. Reading the minimum back or writing an area
/// therefore has to go through other members.
/// </summary>
internal interface IRectangleBounds {
    void ApplyTransform(IStrokeStyle p0, IMeasurer p1);
    void SetMinX(double p0);
    void SetMinY(double p0);
    void CopyFrom(IStrokeStyle p0);
    double GetWidth();
    void SetWidth(double p0);
    double GetHeight();
    void SetHeight(double p0);
    double GetMaxX();
    void SetMaxX(double p0);
    double GetMaxY();
    void SetMaxY(double p0);
    double GetArea();
}

/// <summary>
/// Gives two ways in: by position, through GetCount and GetKey with a long index, and by name,
/// through GetValue, SetValue and RemoveKey. A caller can list entries by reading each key by
/// position and then fetching its value by key.
/// </summary>
internal interface IKeyValueStore {
    long GetCount();
    string GetKey(long p0);
    string GetValue(string p0);
    void SetValue(string p0, string p1);
    void RemoveKey(string p0);
    void Clear();
}

internal interface IChildNodeProvider {
    FontFile3[] GetFontFiles();
}

/// <summary>
/// The attribute on the type uses the capitalised form of the name and the one on the method uses
/// the lower-camel form of the same name.
/// </summary>
[InteropMarker]
[DomName("GetSVGDocument")]
internal interface IGetSvgDocumentHost {
    [DomName("getSVGDocument")]
    SourceDocument GetSvgDocument();
}

internal interface IMetricSource {
    char GetCharValue();
    Glyph GetFormat();
    SpanInfo GetSpacing();
    double GetAdvance();
    int GetIndex();
    int GetCount();
}

/// <summary>
/// Meets IDisposable with an abstract Dispose, so each concrete subclass must supply its own
/// release logic while also deriving from ObjectBase.
/// </summary>
internal abstract class DisposableBase2 : ObjectBase, System.IDisposable {
    public abstract void Dispose();
}

internal interface IResourceProvider3 {
    TransformMatrix2 GetPrimaryResource();
    StyledNode GetSecondaryResource();
}

internal interface IStyleProvider2 {
    IRuleBuilder GetFillStyle();
    IItemSource2 GetStrokeStyle();
    IFontResolver GetFontStyle();
    FontCacheBase GetFontCache();
    IResourceList GetLayoutStyle();
    IConverter4 GetEffectStyle();
}

/// <summary>
/// All three methods take the same Marker and IntVector3 pair, so an implementer can tell fill,
/// stroke and clip apart only by which method was called.
/// </summary>
internal interface IDrawingVisitor {
    void VisitFill(Marker p0, IntVector3 p1);
    void VisitStroke(Marker p0, IntVector3 p1);
    void VisitClip(Marker p0, IntVector3 p1);
}

/// <summary>
/// First, last and current item each come as a Get paired with a Has returning bool, which lets a
/// caller check for presence before reading. Selected, previous and next have no Has check.
/// </summary>
internal interface IFilterableCollection : ITreeNode, LengthValue2 {
    int IndexOfItem(int p0, ElementBase2 p1);
    void Filter(EventArgsLite p0);
    ColorFlags2 GetFirstItem();
    bool HasFirstItem();
    ColorFlags2 GetLastItem();
    bool HasLastItem();
    ColorFlags2 GetCurrentItem();
    bool HasCurrentItem();
    CompositeNode GetSelectedItem();
    CompositeNode GetPreviousItem();
    CompositeNode GetNextItem();
}

internal interface IAttributeHolder {
    string GetName();
    bool IsEnabled();
    System.Type GetDeclaringType();
    System.Type GetReflectedType();
    void SetDeclaringType(System.Type p0);
    int GetOrder();
    void SetOrder(int p0);
    ScalarStyle GetBinder();
    void SetBinder(ScalarStyle p0);
    /// <summary>
    /// The constraint limits T to Attribute subclasses, and T is fixed at the call site, for
    /// example GetAttribute&lt;ObsoleteAttribute&gt;().
    /// </summary>
    T GetAttribute<T>() where T : Attribute;
    /// <summary>
    /// GetValue and SetValue are not symmetric: the getter returns an ITypeDescriptor, while the
    /// setter accepts any object as the value.
    /// </summary>
    ITypeDescriptor GetValue(object p0);
    void SetValue(object p0, object p1);
}

/// <summary>
/// Inherits both the generic and the non-generic IEnumerable, so an implementer has to supply both
/// GetEnumerator forms, one yielding IXmpField and one yielding object.
/// </summary>
internal interface IElementCollection2 : IXmpField, IXmlNodeHolder, IItemList2, System.Collections.Generic.IEnumerable<IXmpField>, System.Collections.IEnumerable {
    /// <summary>
    /// IndexerName makes other .NET languages see this indexer as a property named FieldItem
    /// instead of Item. C# callers still write collection["name"].
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("FieldItem")]
    IXmpField this[string p0] {
        get;
    }

    DraneZo.XmpField[] GetXmpFields();
    void RemoveElement(string p0);
}

/// <summary>
/// Because this is a struct, copies share the Indices array but not Offset. Changing an element
/// through one copy shows in every copy, while assigning Offset or Indices on one copy does not. In
/// default(SequenceState), Indices is null and Offset is 0.
/// </summary>
internal struct SequenceState {
    public int[] Indices;
    public long Offset;
}

internal interface ITextLayout2 : IBufferCursor {
    ILayoutSettings GetLine(int p0);
    ILayoutSettings GetCluster(int p0);
    IMetadataHolder GetMetrics();
    string GetText(int p0, int p1);
    string GetText(ILayoutSettings p0, ILayoutSettings p1);
}

/// <summary>
/// Every method returns IPathBuilder6, so calls can be chained, for example builder.MoveTo(0,
/// 0).LineTo(10, 0).CloseFigure().
/// </summary>
internal interface IPathBuilder6 : IThemeHost {
    IPathBuilder6 AddRectangle(double p0, double p1, double p2, double p3);
    IPathBuilder6 MoveTo(double p0, double p1);
    IPathBuilder6 LineTo(double p0, double p1);
    IPathBuilder6 CurveTo(double p0, double p1, double p2, double p3, double p4, double p5);
    IPathBuilder6 AddEllipse(double p0, double p1, double p2, double p3);
    IPathBuilder6 AddArc(double p0, double p1, double p2, double p3);
    IPathBuilder6 CloseFigure();
    IPathBuilder6 StartFigure();
    IPathBuilder6 ClosePath();
    IPathBuilder6 Reverse();
    IPathBuilder6 Flatten();
    IPathBuilder6 Widen();
    IPathBuilder6 Fill();
    IPathBuilder6 Stroke();
    IPathBuilder6 Clip();
    IPathBuilder6 Simplify();
    IPathBuilder6 Close();
    IPathBuilder6 Finish();
}

/// <summary>
/// DrawMove and DrawLine take one x,y pair, DrawQuad takes two and DrawCurve takes three.
/// CloseFigure and EndPath take none, and ContainsPath takes a GDI+ GraphicsPath.
/// </summary>
internal interface IPathDrawingTarget {
    void DrawLine(double p0, double p1);
    void DrawMove(double p0, double p1);
    void DrawQuad(double p0, double p1, double p2, double p3);
    void DrawCurve(double p0, double p1, double p2, double p3, double p4, double p5);
    void CloseFigure();
    void EndPath();
    bool ContainsPath(System.Drawing.Drawing2D.GraphicsPath p0);
}

/// <summary>
/// Apart from WithWidth, the members are get/set pairs: floats for width, miter limit, dash offset,
/// opacity, scale, x and y offsets and spacing, plus a bool for visibility. Id and name are
/// read-only.
/// </summary>
internal interface IPenStyle {
    IPenStyle WithWidth(float p0);
    int GetId();
    string GetName();
    float GetWidth();
    void SetWidth(float p0);
    float GetMiterLimit();
    void SetMiterLimit(float p0);
    float GetDashOffset();
    void SetDashOffset(float p0);
    float GetOpacity();
    void SetOpacity(float p0);
    float GetScale();
    void SetScale(float p0);
    float GetOffsetX();
    void SetOffsetX(float p0);
    float GetOffsetY();
    void SetOffsetY(float p0);
    float GetSpacing();
    void SetSpacing(float p0);
    bool IsVisible();
    void SetVisible(bool p0);
}

/// <summary>
/// None of the members has an explicit value, so NoVenture is 0, Evaluation is 1 and Licensed is 2.
/// An unassigned LicenseMode field therefore reads as NoVenture.
/// </summary>
internal enum LicenseMode {
    NoVenture,
    Evaluation,
    Licensed,
}

/// <summary>
/// GetStateStack returns a Stack&lt;IStrokeStyle2&gt;, a collection a caller can Push onto and Pop
/// from. Because the interface extends IDisposable, a session can be held in a using block.
/// </summary>
internal interface IRenderingSession : System.IDisposable {
    IRenderContext GetCanvas();
    RenderState GetState();
    void SetState(RenderState p0);
    bool IsActive();
    System.Collections.Generic.Stack<IStrokeStyle2> GetStateStack();
}

/// <summary>
/// AddItems and RemoveItems each take a whole List&lt;IOperatorSink&gt;, not a single item. Depth
/// is a plain int exposed through a getter and a setter.
/// </summary>
internal interface ILayoutVisitor {
    void VisitBlock(PendingOperations p0);
    void AddItems(System.Collections.Generic.List<IOperatorSink> p0);
    void RemoveItems(System.Collections.Generic.List<IOperatorSink> p0);
    int GetDepth();
    void SetDepth(int p0);
}

internal interface IAnnotationCollection2 {
    System.Collections.Generic.IList<PdfObject> GetAnnotations();
    ColorSpaceKind4 GetColorSpaceKind();
}

internal interface IFieldCatalog {
    string[] GetFieldNames();
    System.Collections.Generic.IEnumerable<IIdNameTable> GetFields();
    IIdNameTable GetField(string p0);
    ITextRenderer GetDefaultField();
    System.Collections.Generic.List<ITextRenderer> GetFieldsByName(string p0);
}

internal interface IHasPendingChanges {
    bool HasPendingChanges();
}

/// <summary>
/// The properties are abstract and get-only, so each subclass must supply Input, Position and
/// TotalSize, and callers cannot set them through this type.
/// </summary>
internal abstract class ReadableSource : DomEvent {
    public abstract ITextSink2 Input { get; }
    public abstract int Position { get; }
    public abstract int TotalSize { get; }

}

/// <summary>
/// Most members take an int path index. GetPathTypeRange and GetPointRange also take an array as
/// their last argument and return an array of the same element type.
/// </summary>
internal interface IGraphicsPathList {
    System.Drawing.Drawing2D.GraphicsPath GetPath(int p0);
    System.Drawing.Drawing2D.GraphicsPath GetPathCopy(int p0);
    System.Drawing.RectangleF GetBounds10(int p0);
    IVector2 GetOrigin();
    int GetPointCount(int p0);
    int[] GetPathTypeRange(int p0, int p1, int[] p2);
    System.Drawing.PointF GetPoint(int p0);
    float[] GetPointRange(int p0, int p1, float[] p2);
    System.Drawing.Drawing2D.Matrix GetMatrix(int p0);
    System.Drawing.Drawing2D.GraphicsPath GetFlattenedPath(int p0);
    System.Drawing.RectangleF GetTotalBounds();
    void SetPoint(int p0, System.Drawing.PointF p1);
    void SetMatrix(int p0, System.Drawing.Drawing2D.Matrix p1);
    void SetClosed(int p0, bool p1);
    bool IsClosed(int p0);
    int GetPathCount();
    System.Drawing.Drawing2D.GraphicsPath GetEmptyPath();
    System.Drawing.Drawing2D.GraphicsPath CreateRectanglePath(float p0, float p1);
    System.Drawing.RectangleF GetClipBounds();
    System.Drawing.RectangleF GetBoundsFor(BoundsContext p0);
}

/// <summary>
/// Chunks is a jagged array: each inner byte[] has its own length, and an element never assigned
/// reads as null, so code walking it has to handle null entries.
/// </summary>
internal sealed class ByteTable {
    internal byte[][] Chunks;
}

internal interface IContentProvider {
    RenderOptions4 GetContent();
}

/// <summary>
/// Each property pairs a C# name with a lower-camel DomName string. Three of the C# names end in a
/// 2 that the DOM name lacks, and only the first-child and last-child properties carry
/// NullableResult.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[InteropMarker]
[Priority(PriorityLevel.High)]
internal interface IElementNavigation {
    [DomName("firstElementChild")]
    [NullableResult]
    Element6 FirstElementChild2 { get; }

    [DomName("lastElementChild")]
    [NullableResult]
    Element6 LastElementChild2 { get; }

    [DomName("previousElementSibling")]
    Element6 PreviousElementSibling { get; }

    [DomName("nextElementSibling")]
    Element6 NextElementSibling { get; }

    [DomName("childElementCount")]
    int ChildElementCount2 { get; }

}

internal interface IDocumentWriter4 {
    void Write(IRuleVisitor p0);
}

/// <summary>
/// Any method that takes an Expression4 and returns object fits, including a lambda such as e =&gt;
/// null. The result is untyped, so callers cast it.
/// </summary>
internal delegate object ValueFactory3(Expression4 p0);

/// <summary>
/// Typed get/set pair over T0. For example, an IValueHolder8&lt;int&gt; returns an int from
/// GetValue with no cast.
/// </summary>
internal interface IValueHolder8<T0> : ContextKey {
    T0 GetValue();
    void SetValue(T0 p0);
}

internal interface IResourceFactory {
    ILayerState CreateResource(CreationContext p0, ushort p1, string p2);
    ISerializer GetDefaultResource();
    ITextSink2 GetSource();
    IStreamWriter2 GetWriter();
}

/// <summary>
/// Has the same shape as System.Action, with no parameters and no result, but the two are distinct
/// delegate types, so one cannot be assigned to the other without wrapping.
/// </summary>
internal delegate void VoidAction();

/// <summary>
/// Paint receives both a GDI+ Graphics surface and a GraphicsPath. The interface also extends
/// IDisposable, so a painter can be released with Dispose or a using block.
/// </summary>
internal interface IGraphicsPainter : System.IDisposable {
    void Paint(System.Drawing.Graphics p0, System.Drawing.Drawing2D.GraphicsPath p1);
}

/// <summary>
/// One Visit overload exists per writer type, so the overload is chosen at compile time by the
/// static type of the first argument. A writer held as a base-type variable will not reach a
/// derived overload.
/// </summary>
internal interface IElementVisitor {
    void Visit(Writer p0, IElementAcceptor p1);
    void Visit(ValueWriter p0, IElementAcceptor p1);
    void Visit(FlowWriter p0, IElementAcceptor p1);
    void Visit(SequenceWriter p0, IElementAcceptor p1);
    void Visit(ObjectWriter2 p0, IElementAcceptor p1);
    void Visit(MappingWriter p0, IElementAcceptor p1);
}

/// <summary>
/// SpecialName flags GetState as treated specially by the runtime or tools, but C# still lets
/// callers invoke it as an ordinary method.
/// </summary>
internal interface IOperatorProvider<T0> : ICursor, IFlushable3 {
    [System.Runtime.CompilerServices.SpecialName]
    T0 GetState();
}

internal interface IFunctionHolder {
    object Function { get; }

}

/// <summary>
/// Extends ICssRule, so a media rule also has a type, text and parent links. On top of those it
/// carries the media list and its own nested list of rules.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Priority(PriorityLevel.High)]
[DomName("CSSMediaRule")]
internal interface ICssMediaRule : ICssRule {
    [DomName("media")]
    IStringList Media { get; }

    [DomName("cssRules")]
    ICssRuleList CssRules { get; }

    [DomName("insertRule")]
    long InsertRule(string p0, long p1);
    [DomName("deleteRule")]
    void DeleteRule(long p0);
}

internal interface IStringArrayProvider {
    string[] GetStrings();
    IWriter GetWriter();
}

/// <summary>
/// The callback type is ChangeEvent, nested inside ElementOwner. Each subscription pairs a string
/// with one Action.
/// </summary>
internal interface IEventSubscriber {
    void Subscribe(string p0, System.Action<ElementOwner.ChangeEvent> p1);
}

internal interface ILineIntersector {
    /// <summary>
    /// The two overloads differ only by the trailing bool. In both, C# requires the implementer to
    /// assign all four out arguments before returning normally.
    /// </summary>
    void Intersect(IFontDescriptor p0, LabelledItemGroup p1, double p2, out double p3, out double p4, out SpanInfo[] p5, out bool p6, bool p7);
    void Intersect(IFontDescriptor p0, LabelledItemGroup p1, double p2, out double p3, out double p4, out SpanInfo[] p5, out bool p6);
}

/// <summary>
/// DrawRoundRect and DrawPie each come as a pair, with the longer form adding a final bool. The
/// brush is the one setting with both a getter and a setter.
/// </summary>
internal interface IDrawingContext3 {
    DrawMode GetBrush();
    void SetBrush(DrawMode p0);
    bool IsClipped();
    object GetTag();
    void DrawContext(IDrawingContext3 p0, IMatrix p1);
    void Clear();
    void Flush();
    void SetTransform(IMatrix p0);
    void DrawRect(float p0, float p1, float p2, float p3);
    void DrawBezier(float p0, float p1, float p2, float p3, float p4, float p5);
    void DrawArc(float p0, float p1, float p2, float p3, float p4);
    void DrawEllipse(float p0, float p1, float p2, float p3);
    void DrawRoundRect(float p0, float p1, float p2, float p3, float p4);
    void DrawRoundRect(float p0, float p1, float p2, float p3, float p4, bool p5);
    void DrawPie(float p0, float p1, float p2, float p3, float p4, float p5, float p6);
    void DrawPie(float p0, float p1, float p2, float p3, float p4, float p5, float p6, bool p7);
}

internal interface IPaintTarget {
    void Paint(Container3 p0, float p1);
    void Paint(Container3 p0, PathElement p1);
}

/// <summary>
/// Values run 0 to 12 in alphabetical order of the names. default(JsxNodeKind) is Attribute,
/// because Attribute is 0.
/// </summary>
internal enum JsxNodeKind : int {
    Attribute = 0,
    ClosingElement = 1,
    ClosingFragment = 2,
    Element = 3,
    EmptyExpression = 4,
    ExpressionContainer = 5,
    Identifier = 6,
    MemberExpression = 7,
    NamespacedName = 8,
    OpeningElement = 9,
    OpeningFragment = 10,
    SpreadAttribute = 11,
    Text = 12,
}

[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal interface IStreamProvider2 : System.IDisposable {
    Stream OpenStream(string p0, string p1);
    Stream OpenStream(string p0, string p1, int p2);
    void CloseStream(Stream p0);
}

internal interface IPageVisitor2 {
    void VisitPage(DraneZo.Page p0);
}

internal interface IDocumentContainer {
    void FreeMemory();
}

/// <summary>
/// RuleType is a read-only short, and CssText is the only member with a setter. The two parent
/// links are read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("CSSRule")]
[Priority(PriorityLevel.High)]
internal interface ICssRule {
    [DomName("type")]
    short RuleType { get; }

    [DomName("cssText")]
    string CssText { get; set; }

    [DomName("parentStyleSheet")]
    ICssStyleSheet ParentStyleSheet2 { get; }

    [DomName("parentRule")]
    ICssRule ParentRule3 { get; }

}

/// <summary>
/// Every field is a static readonly array shared by all users in the process. readonly fixes only
/// the array reference, not the elements, so a write to an element is seen by every reader. Jagged
/// forms such as byte[][][][] can hold inner arrays of differing lengths, and an unassigned inner
/// entry reads as null.
/// </summary>
internal static class CodecTables {
    public static readonly byte[] CodecByteTable01;
    public static readonly byte[] CodecByteTable02;
    public static readonly byte[] CodecByteTable03;
    public static readonly short[] CodecShortTable01;
    public static readonly short[] CodecShortTable02;
    public static readonly byte[][][][] CodecNestedByteTable01;
    public static readonly sbyte[][] CodecSignedTable01;
    public static readonly byte[][] CodecByteJaggedTable01;
    public static readonly byte[][][][] CodecNestedByteTable02;
    public static readonly byte[] CodecByteTable04;
    public static readonly byte[] CodecByteTable05;
    public static readonly byte[] CodecByteTable06;
    public static readonly byte[] CodecByteTable07;
    public static readonly byte[] CodecByteTable08;
    public static readonly byte[] CodecByteTable09;
    public static readonly byte[][] CodecByteJaggedTable02;
    public static readonly sbyte[][] CodecSignedTable02;
    public static readonly sbyte[][] CodecSignedTable03;
    public static readonly byte[][][] CodecNestedByteTable03;
    public static readonly sbyte[][] CodecSignedTable04;
    public static readonly byte[] CodecByteTable10;
    public static readonly sbyte[][] CodecSignedTable05;
    public static readonly sbyte[][] CodecSignedTable06;
    public static readonly int[][] CodecIntJaggedTable01;
    public static readonly byte[][] CodecByteJaggedTable03;
    public static readonly byte[] CodecByteTable11;
    public static readonly byte[] CodecByteTable12;
    public static readonly byte[][] CodecByteJaggedTable04;
    public static readonly byte[][] CodecByteJaggedTable05;
    public static readonly byte[] CodecByteTable13;
    public static readonly int[] CodecIntTable01;
    public static readonly byte[] CodecByteTable14;
    public static readonly byte[] CodecByteTable15;
    public static readonly byte[] CodecByteTable16;
    public static readonly byte[] CodecByteTable17;
    public static readonly byte[] CodecByteTable18;
    public static readonly byte[] CodecByteTable19;
    public static readonly byte[][] CodecByteJaggedTable06;
    public static readonly byte[][] CodecByteJaggedTable07;
    public static readonly byte[][] CodecByteJaggedTable08;
    public static readonly int[] CodecIntTable02;
    public static readonly int[] CodecIntTable03;
    public static readonly int[] CodecIntTable04;
    public static readonly byte[] CodecByteTable20;
    public static readonly byte[] CodecByteTable21;
    public static readonly short[] CodecShortTable03;
    public static readonly byte[][] CodecByteJaggedTable09;
    public static readonly byte[] CodecByteTable22;
    public static readonly byte[] CodecByteTable23;
    public static readonly short[] CodecShortTable04;
    public static readonly short[] CodecShortTable05;
    public static readonly short[] CodecShortTable06;
    public static readonly short[][][] CodecNestedShortTable01;
    public static readonly short[] CodecShortTable07;
    public static readonly byte[] CodecByteTable24;
    public static readonly byte[] CodecByteTable25;
    public static readonly byte[] CodecByteTable26;
    public static readonly byte[] CodecByteTable27;
    public static readonly byte[] CodecByteTable28;
    public static readonly byte[] CodecByteTable29;
    public static readonly short[][] CodecShortJaggedTable01;
    public static readonly byte[][] CodecByteJaggedTable10;
    public static readonly byte[] CodecByteTable30;
    public static readonly byte[][][] CodecNestedByteTable04;
    public static readonly int[] CodecIntTable05;
    public static readonly int[] CodecIntTable06;
}

internal interface IMetadataProvider {
    IFlagHolder3 GetMetadata();
}

/// <summary>
/// The signatures are not mirror images: Decode turns bytes into an Asn1Node, while Encode maps
/// bytes to bytes.
/// </summary>
internal interface IBinaryCodec {
    Asn1Node Decode(byte[] p0);
    byte[] Encode(byte[] p0);
}

/// <summary>
/// BuildLayout has a three-argument form and a form with a leading BoundsOptions. BuildAnnotations
/// returns the same interface type it takes as its first argument.
/// </summary>
internal interface ILayoutBuilder3 {
    IAnnotationCollection2 BuildAnnotations(IAnnotationCollection2 p0, IBufferOperations p1);
    ITypedValue BuildLayout(IAnnotationCollection2 p0, IBufferOperations p1, GraphicsState4 p2);
    ITypedValue BuildLayout(BoundsOptions p0, IAnnotationCollection2 p1, IBufferOperations p2, GraphicsState4 p3);
    ITypedValue BuildContent(IAnnotationCollection2 p0, IBufferOperations p1, GraphicsState4 p2);
    void Reset();
}

internal interface IDocumentOperations2 {
    void Save();
    void Flush();
    void Validate();
    void Optimize();
}

internal interface IStreamReader2 {
    RecordList Read(System.IO.Stream p0);
}

internal interface IStringLookup {
    string GetString(int p0);
    string GetString(int p0, bool p1);
}

/// <summary>
/// EOF is -1 and the other members run 1 to 32, with none at 0. An unassigned TokenKind6 therefore
/// equals none of the named kinds.
/// </summary>
internal enum TokenKind6 : int {
    EOF = -1,
    Whitespace = 1,
    String = 2,
    BadString = 3,
    Hash = 4,
    Delimiter = 5,
    SuffixMatch = 6,
    LeftParenthesis = 7,
    RightParenthesis = 8,
    SubstringMatch = 9,
    Number = 10,
    Dimension = 11,
    Percentage = 12,
    Comma = 13,
    Ident = 14,
    Function = 15,
    AtKeyword = 16,
    Url = 17,
    BadUrl = 18,
    CDC = 19,
    CDO = 20,
    Comment = 21,
    Column = 22,
    Semicolon = 23,
    Colon = 24,
    LeftSquareBracket = 25,
    RightSquareBracket = 26,
    PrefixMatch = 27,
    LeftCurlyBracket = 28,
    RightCurlyBracket = 29,
    UnicodeRange = 30,
    DashMatch = 31,
    IncludeMatch = 32,
}

/// <summary>
/// Fields only. A new instance starts with Current and Previous null and Depth 0.
/// </summary>
internal sealed class ParseState {
    public object Current;
    public object Previous;
    public int Depth;
}

internal interface IDataRecord {
    byte GetByte();
    string GetName();
    string GetTypeName();
    object GetValue();
    object GetDefault();
    IFieldOptions GetSchema();
}

internal interface IZoneCollection {
    System.Collections.Generic.IList<ResultSinkBase> GetZones();
}

internal interface IInputState {
    bool IsPressed();
    bool IsReleased();
    bool IsRepeat();
    bool IsHandled();
    object GetPayload();
    string GetName();
    System.IO.Stream OpenStream();
}

[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal interface IDocumentSession2 : ITypedObject, System.IDisposable {
    IMatrix GetTransform();
    void SetTransform(IMatrix p0);
    PatternTileMode GetOptions();
    void SetOptions(PatternTileMode p0);
}

/// <summary>
/// SetValue has six overloads keyed by uint that differ only in the value type, and C# picks one by
/// the exact type of the argument. For example, SetValue(5u, 3) goes to the int form, SetValue(5u,
/// 3u) to the uint form and SetValue(5u, 'a') to the char form. GetKey and GetKeys likewise split
/// on an int versus a List&lt;int&gt;.
/// </summary>
internal interface IStringTable3 : IIdMap {
    string GetString(uint p0);
    System.Collections.Generic.List<int> GetIndices(uint p0);
    int GetIndexCount(uint p0);
    uint GetKey(System.Collections.Generic.List<int> p0);
    uint GetKey(int p0);
    System.Collections.Generic.List<uint> GetKeys(System.Collections.Generic.List<int> p0);
    System.Collections.Generic.List<uint> GetKeys(int p0);
    void SetValue(uint p0, int p1);
    void SetValue(uint p0, uint p1);
    void SetValue(uint p0, char p1);
    void SetValue(uint p0, long p1);
    void SetValue(uint p0, System.Collections.Generic.List<int> p1);
    void SetValue(uint p0, int[] p1);
    void AddKey(uint p0, int p1);
    void AddKeys(uint p0, System.Collections.Generic.List<int> p1);
}

/// <summary>
/// All eight fields are int, so a fresh instance has every metric at 0 until it is assigned.
/// </summary>
internal sealed class GlyphMetrics3 {
    public int Ascent;
    public int Descent;
    public int LineGap;
    public int Width;
    public int Height;
    public int BearingX;
    public int BearingY;
    public int Advance;
}

internal interface IIntCounter {
    int GetValue();
    void SetValue(int p0);
    int GetLimit();
    void SetLimit(int p0);
}

/// <summary>
/// Fields only. A new instance has First and Second null and Index 0.
/// </summary>
internal sealed class PairState {
    public object First;
    public object Second;
    public int Index;
}

/// <summary>
/// The resolver can be read and replaced through the getter and setter, and ResolveStream takes a
/// string together with a System.Uri.
/// </summary>
internal interface IUriResolverHost {
    Aspose.Foundation.UriResolver.UriResolver GetUriResolver();
    void SetUriResolver(Aspose.Foundation.UriResolver.UriResolver p0);
    Stream ResolveStream(string p0, System.Uri p1);
}

/// <summary>
/// GetChar takes an int argument, so a caller can read a character at a given offset without
/// consuming it. Skip moves forward by a count.
/// </summary>
internal interface ICharReader2 {
    bool HasMore();
    char GetChar(int p0);
    void Skip(int p0);
}

/// <summary>
/// Count is a field separate from Elements.Length, and nothing in the type ties the two together.
/// Code that fills Elements has to keep Count in step itself.
/// </summary>
internal sealed class LayoutSlot {
    public TextElement2[] Elements;
    public TextBuffer Owner;
    public int Count;
    public TraversalFrame[] Frames;
}

internal interface IStructuredNode : IFlowNode, PdfObject, INodeContainer {
    ITextRange GetFirstChild();
    ITextRange GetLastChild();
    INumericValue GetParent2();
}

internal abstract class ResourceBase5 {
    public abstract ResourceHandle GetPrimary();
    public abstract ResourceHandle GetSecondary();
}

/// <summary>
/// Attach is internal abstract, so only subclasses within this assembly can override it.
/// </summary>
internal abstract class ComponentBase5 : RequestHandlerBase {
    internal abstract void Attach(ResizableBox p0);
}

internal interface IHasFlag {
    bool IsSet();
}

internal interface IValueLookup {
    /// <summary>
    /// Follows the Try pattern: it returns bool and reports the value through p2. C# requires p2 to
    /// be assigned on every normal return, including when false is returned.
    /// </summary>
    bool TryGetValue(ExecutionContext p0, object p1, out Value2 p2);
}

/// <summary>
/// Both TryDecode forms and TryDecodeAll return bool and report their result through an out
/// IRenderSettings. The second TryDecode adds a string argument.
/// </summary>
internal interface IDecoder {
    bool TryDecode(byte[] p0, out IRenderSettings p1);
    bool TryDecode(byte[] p0, string p1, out IRenderSettings p2);
    bool TryDecodeAll(byte[] p0, out IRenderSettings p1);
}

/// <summary>
/// Serialize comes in pairs, with and without an IConfigurationHolder, for a style sheet, a rule
/// list and a single rule. WriteElement follows the same pairing.
/// </summary>
internal interface IWriter2 {
    void Serialize(ICssStyleSheet p0, System.IO.TextWriter p1);
    void Serialize(ICssStyleSheet p0, System.IO.TextWriter p1, IConfigurationHolder p2);
    void Serialize(ICssRuleList p0, System.IO.TextWriter p1);
    void Serialize(ICssRuleList p0, System.IO.TextWriter p1, IConfigurationHolder p2);
    void Serialize(ICssRule p0, System.IO.TextWriter p1);
    void Serialize(ICssRule p0, System.IO.TextWriter p1, IConfigurationHolder p2);
    void WriteElement(Element6 p0, MarkupFormat p1, System.IO.TextWriter p2);
    void WriteElement(Element6 p0, MarkupFormat p1, System.IO.TextWriter p2, IConfigurationHolder p3);
}

/// <summary>
/// Each list entry is a Tuple of string, FormValue and string. The second overload adds a
/// System.Text.Encoding.
/// </summary>
internal interface ITextSerializer2 {
    string Serialize(System.Collections.Generic.List<System.Tuple<string, FormValue, string>> p0);
    string Serialize(System.Collections.Generic.List<System.Tuple<string, FormValue, string>> p0, System.Text.Encoding p1);
}

/// <summary>
/// Clone and Merge both return IXmpValue, so calls can be chained. GetFieldType reads a System.Xml
/// XmlNode.
/// </summary>
internal interface IXmpValue {
    IXmpValue Clone();
    IXmpValue Merge(IXmpValue p0);
    DraneZo.XmpFieldType GetFieldType(System.Xml.XmlNode p0);
}

internal interface IMarkupParser {
    /// <summary>
    /// Reports three results through out parameters, and C# requires all three to be assigned on
    /// every normal return, whatever bool is returned.
    /// </summary>
    bool TryParseStyle(DraneZo.Text.MarkupParagraph p0, out int p1, out double p2, out DraneZo.Text.FontStyles p3);
    void CollectCounters(System.Collections.Generic.ICollection<ICounter> p0);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Low)]
internal interface IAttributeReader {
    string GetName();
    ObjectKindWrapper GetKind();
    string GetNamespace();
    ushort GetFlags();
    bool IsEmpty();
}

/// <summary>
/// Opacity, scale and visibility can only be written here, and the transform can only be read.
/// </summary>
internal interface IPaintState {
    void SetOpacity(double p0);
    void SetScale(double p0);
    void SetVisible(bool p0);
    Token3 GetTransform();
}

internal interface IElementAcceptor {
    void Visit(ChainItem p0);
}

internal interface ISegmentReader {
    Triplet GetSegment();
    ProviderBase4 GetNextSegment();
    bool HasSegment();
    bool IsEnd();
    void Advance();
}

internal interface IRenderer4 {
    ShadingType2 GetOutput();
    /// <summary>
    /// Takes a CancellationToken as its last argument but returns ITypedObject, not a Task.
    /// </summary>
    ITypedObject RenderAsync(IRenderingSession p0, IRenderContext3 p1, float p2, System.Threading.CancellationToken p3);
}

/// <summary>
/// Values start at 1 and run without gaps to 27, so 0 is not a named unit. Em to Px occupy 1 to 15,
/// Degree to Turn 16 to 19, and Percentage is 27.
/// </summary>
internal enum CssUnit3 : int {
    Em = 1,
    Ex = 2,
    Ch = 3,
    Rem = 4,
    Vw = 5,
    Vh = 6,
    Vmin = 7,
    Vmax = 8,
    Cm = 9,
    Mm = 10,
    Q = 11,
    In = 12,
    Pc = 13,
    Pt = 14,
    Px = 15,
    Degree = 16,
    Grad = 17,
    Radian = 18,
    Turn = 19,
    S = 20,
    Ms = 21,
    Hz = 22,
    KHz = 23,
    Dpi = 24,
    Dpcm = 25,
    Dppx = 26,
    Percentage = 27,
}

/// <summary>
/// The language is read and written as a string, while the culture is read-only, as a CultureInfo.
/// </summary>
internal interface ILocaleSettings {
    string GetLanguage();
    void SetLanguage(string p0);
    System.Globalization.CultureInfo GetCulture();
}

internal interface IQueryProvider2 {
    IValueStore GetQuery();
}

internal interface IDerivedQueryProvider : INode2 {
    DerivedQuery GetDerivedQuery();
}

/// <summary>
/// One Accept overload exists per context type, so the overload is chosen by the static type of the
/// argument at the call site.
/// </summary>
internal interface IAcceptor {
    void Accept(ScopeContext p0);
    void Accept(NameAssignmentContext p0);
    void Accept(BlockContext p0);
    void Accept(FunctionContext p0);
    void Accept(ClassContext p0);
}

/// <summary>
/// Two flags are read through bool getters, and name and value are written as strings with no
/// matching getters.
/// </summary>
internal interface IFlagHolder3 {
    bool IsEnabled();
    bool IsLocked();
    void SetName(string p0);
    void SetValue(string p0);
}
