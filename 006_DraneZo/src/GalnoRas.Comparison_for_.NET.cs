/*
 * Declares the shared contracts for a document, graphics and scripting layer. It covers graphics
 * and drawing state, text buffers and cursors, fonts, metadata, document loading and writing, and
 * browser-style script objects. It also adds several enums, two generic delegates, two abstract
 * base classes, a mutable range record and a static class of lookup tables. No method bodies
 * appear here, so behaviour lives in implementing types, and what this code fixes is signatures,
 * base-interface lists, explicit enum values and attribute metadata. Several interfaces come in
 * near-identical pairs that differ only in name or base interface, so a change to one does not
 * carry over to its twin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using DraneZo;



/// <summary>
/// Graphics state contract that also inherits listener registration, cloning and disposal. Clone
/// comes from ICloneable and returns object, so callers must cast the copy back to IGraphicsState.
/// Most properties are exposed as a Get and Set pair.
/// </summary>
internal interface IGraphicsState : swu, IListenerRegistry, System.ICloneable, System.IDisposable
{
    fdr GetFont();
    sil GetFillColor();
    void SetFillColor(sil color);
    dlj GetStrokeColor();
    void SetStrokeColor(dlj color);
    double GetLineWidth();
    void SetLineWidth(double width);
    pmr GetLineCap();
    void SetLineCap(pmr lineCap);
    bqq GetDashPattern();
    void SetDashPattern(bqq pattern);
    /// <summary>
    /// The matrix travels as a bare float array, so its length and element order are fixed only by
    /// implementations. An array returned here can be changed by the caller unless the
    /// implementation hands out a copy.
    /// </summary>
    float[] GetMatrix();
    void SetMatrix(float[] matrix);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetFlatness();
    void SetFlatness(float flatness);
    float GetCharSpacing();
    void SetCharSpacing(float spacing);
    float GetWordSpacing();
    void SetWordSpacing(float spacing);
    sju GetRenderMode();
    void SetRenderMode(sju mode);
    ehf GetBlendMode();
    void SetBlendMode(ehf mode);
    stp GetFillPattern();
    void SetFillPattern(stp pattern);
    stp GetStrokePattern();
    void SetStrokePattern(stp pattern);
    asd GetClip();
    void SetClip(asd clip);
    asd GetSoftMask();
    void SetSoftMask(asd mask);
    ost GetRenderingIntent();
    void SetRenderingIntent(ost intent);
    bool GetOverprint();
    void SetOverprint(bool overprint);
    void Reset();
}
internal interface IPatternSource
{
    stp GetPattern();
    float GetOpacity();
    void SetOpacity(float opacity);
    void Apply(ehf blendMode, float x, float y);
}
/// <summary>
/// GetCount gives the bound for every index-taking member. Lookup is overloaded on int and string,
/// so an int argument binds to the index form at compile time, and a string argument binds to the
/// key form.
/// </summary>
internal interface IValueFormatter
{
    int GetCount();
    string Format(int index);
    string Describe(int index);
    string Label(int index);
    string Lookup(int index);
    string Lookup(string key);
}
internal interface IRangeObserver
{
    void Attach(afw range);
    void Detach(afw range);
    void Update(afw range);
}
/// <summary>
/// Redeclaring Equals(object) adds no new requirement, because every class already satisfies it
/// through object.Equals. An implementation wanting value equality must override object.Equals
/// itself, and then GetHashCode too, to stay consistent in hashed collections.
/// </summary>
internal interface IValueWrapper
{
    object GetValue();
    bool Equals(object obj);
}
internal interface IResourceResolver
{
    tcn ResolveContent(ezz source);
    mic ResolveLayout(ezz source);
}
internal interface IDocumentWriter
{
    void WriteContent(System.Collections.Generic.List<aes> items, zfm context);
    void WriteElement(fim element);
    void Flush();
    void Close();
}
/// <summary>
/// Script-facing node iterator: each member carries an XmlName string matching the DOM NodeIterator
/// member names. The interface is COM-visible and also inherits dxu and IDisposable.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[XmlName("NodeIterator")]
[Validation((ValidationMode)3)]
internal interface INodeIterator : dxu, System.IDisposable
{
    [XmlName("referenceNode")]
    LeafNode ReferenceNode { get; }
    [XmlName("pointerBeforeReferenceNode")]
    bool PointerBeforeReferenceNode { get; }
    [XmlName("nextNode")]
    LeafNode NextNode();
    [XmlName("previousNode")]
    LeafNode PreviousNode();
    [XmlName("detach")]
    void Detach();
}
internal interface IListenerRegistry
{
    void AddListener(xdw listener);
    void RemoveListener(xdw listener);
}
/// <summary>
/// Both is a separate value 2, not a bit union of Forward and Backward, since Forward is 0. Code
/// must compare against Both directly rather than testing bits.
/// </summary>
internal enum SweepDirection
{
    Forward = 0,
    Backward = 1,
    Both = 2
}
/// <summary>
/// Two-argument mapping delegate with the result type last, the same order as Func&lt;T1, T2,
/// TResult&gt;.
/// </summary>
internal delegate TResult BinaryMapper<TFirst, TSecond, TResult>(TFirst first, TSecond second);
internal interface IObjectFactory
{
    znw Create(izp source);
}
internal interface IDocumentSession : pku
{
    int GetRevision();
    void Store(string key, string value, string scope, cdy options);
    hox GetEntry(int index);
    cmc<object> Query(bool includeAll);
}
internal interface IPathRenderer
{
    void Begin();
    void DrawGlyphs(char[] chars, int[] codes, int[] widths, bool stroke);
    void DrawBezier(RectangleF bounds, PointF start, PointF end, bool stroke);
    void DrawDashes(float[] pattern, bool stroke);
    void DrawEllipse(RectangleF bounds, PointF start, PointF end, bool stroke);
    void FillRect(RectangleF bounds, bool stroke);
    void StrokeRect(RectangleF bounds, bool stroke);
    void DrawScaledRect(RectangleF bounds, float scaleX, float scaleY, bool stroke);
    void DrawArrow(RectangleF bounds, PointF start, PointF end, bool stroke);
    void ShowText(txt text);
    bool IsClipped();
}
/// <summary>
/// Same member list as IBufferWindow, differing only in the base interface: rup here, pra there.
/// </summary>
internal interface ITextBuffer : rup
{
    int GetCapacity();
    void SetCapacity(int capacity);
    int GetOffset();
    void SetOffset(int offset);
    int IndexOf(int value);
    string Substring(int start, int length);
}
/// <summary>
/// Read-only properties exposed to script under the camelCase names given by XmlName.
/// </summary>
[nhy]
internal interface INavigatorInfo {
    [XmlName("plugins")]
    ogu Plugins { get; }
    [XmlName("mimeTypes")]
    eit MimeTypes { get; }
    [XmlName("javaEnabled")]
    bool JavaEnabled { get; }
    
}
/// <summary>
/// Offers both an int and a long indexer. An int index binds to the int form, and the long form is
/// chosen only when the index expression is already long, for example an offset beyond
/// Int32.MaxValue.
/// </summary>
internal interface IFloatArray : lpr
{
    float this[int index] { get; set; }
    float this[long index] { get; set; }
}
/// <summary>
/// Each value is a single bit, so kinds combine with |. For example, String | Number is 8 + 16 =
/// 24, and (kinds &amp; ScriptValueKinds.Number) != 0 tests one kind. None is 0, and HasFlag(None)
/// returns true for every value, so test for None with == instead.
/// </summary>
[System.Flags]
internal enum ScriptValueKinds
{
    None = 0,
    Undefined = 1,
    Null = 2,
    Boolean = 4,
    String = 8,
    Number = 16,
    Symbol = 64,
    BigInt = 128,
    Object = 256
}
internal interface IBufferCounter : qen
{
    int GetCount();
    void Reset();
    void Increment();
}
internal interface IPageProcessor
{
    void ProcessContent(Page page, OperatorCollection operators, Resources resources);
}
/// <summary>
/// Same three-member shape as IOptionalValue under different method names, so the two are not
/// interchangeable without an adapter.
/// </summary>
internal interface IValueSlot<T>
{
    bool HasValue();
    T GetValue();
    void ClearValue();
}
internal interface IAttributeLocator
{
    System.Collections.Generic.IEnumerable<lcn> FindAll(System.Type type, object target);
    lcn Find(System.Type type, object target, string name, bool inherit);
}
internal interface IServiceTypeProvider
{
    System.Type GetServiceType();
}
internal enum TextAliasMode
{
    None = 0,
    Aliased = 1
}
internal interface IRecordCollectionProvider
{
    System.Collections.Generic.IList<gej> GetRecords(kwh source, bool includeAll);
}
internal interface IOptionalValue<T>
{
    bool IsSet();
    T GetValue();
    void Reset();
}
internal interface IMetricsProvider
{
    int GetWidth();
    double GetScale();
    int Measure(sgd item);
}
/// <summary>
/// Resolve&lt;T&gt; returns object rather than T, so the caller casts the result; the type argument
/// is what selects what gets resolved.
/// </summary>
internal interface IGenericResolver : pku, xpz
{
    object Resolve<T>();
}
/// <summary>
/// COM-visible converter factory with a single creation method.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Validation((ValidationMode)1)]
internal interface IConverterFactory
{
    dfc CreateConverter(xaw source);
}
/// <summary>
/// Line cap, line join, fill rule and text mode are plain ints here, while IGraphicsState uses
/// dedicated types for line cap and render mode. A given int's meaning is therefore fixed only by
/// the implementation.
/// </summary>
internal interface IDrawingContext
{
    void SetColor(vff color);
    void Save();
    void Restore();
    void BeginPath();
    void ClosePath();
    void Stroke();
    float GetLineWidth();
    void SetLineWidth(float width);
    float GetOpacity();
    void SetOpacity(float opacity);
    float GetScaleX();
    void SetScaleX(float scale);
    int GetPatternIndex();
    void SetViewport(int index, float x, float y, float width, float height);
    PointF GetOrigin();
    void SetOrigin(PointF origin);
    RectangleF GetClipBounds();
    void SetClipBounds(RectangleF bounds);
    float GetTextScale();
    void SetTextScale(float scale);
    float GetCharSpacing();
    void SetCharSpacing(float spacing);
    int GetLineCap();
    void SetLineCap(int lineCap);
    int GetLineJoin();
    void SetLineJoin(int lineJoin);
    int GetFillRule();
    void SetFillRule(int fillRule);
    int GetTextMode();
    void SetTextMode(int mode);
    float GetFlatness();
    void SetFlatness(float flatness);
    void SetTextRise(int rise);
    PointF GetCurrentPoint();
    void SetCurrentPoint(PointF point);
    PointF GetStartPoint();
    void SetStartPoint(PointF point);
    PointF GetEndPoint();
    void SetEndPoint(PointF point);
    vff GetBrush();
    void SetBrush(vff brush);
    bool TryClip(ksk path, bool evenOdd);
    ive GetFont();
    void SetFont(ive font);
}
internal interface IResourceWriter
{
    void WriteResource(int id, kcm resource);
    void WriteResource(string name, kcm resource);
}
internal interface IBytesTransform
{
    byte[] Transform(byte[] data);
}
/// <summary>
/// Visit returns an IPredicateVisitor, so a traversal can continue with the visitor returned for
/// each node.
/// </summary>
internal interface IPredicateVisitor
{
    bool Matches(ast node, lzy<object> context);
    IPredicateVisitor Visit(ast node, object state);
}
/// <summary>
/// GetMatrix is internal abstract, so only types in this assembly can derive from TransformSource
/// and override it. The returned System.Drawing.Drawing2D.Matrix implements IDisposable.
/// </summary>
internal abstract class TransformSource
{
    internal abstract System.Drawing.Drawing2D.Matrix GetMatrix();
}
/// <summary>
/// Same member list as ITextBuffer; see the note there on the differing base interface.
/// </summary>
internal interface IBufferWindow : pra
{
    int GetCapacity();
    void SetCapacity(int capacity);
    int GetOffset();
    void SetOffset(int offset);
    int IndexOf(int value);
    string Substring(int start, int length);
}
/// <summary>
/// Load is overloaded on Stream and string path. A bare null first argument converts to both, so
/// the call is ambiguous and needs a cast to pick one.
/// </summary>
internal interface IDocumentLoader
{
    way Load(Stream stream, string format, ycd options);
    way Load(string path, string format, ycd options);
}
internal interface IObjectSink
{
    void Write(object value);
}
/// <summary>
/// Mutable record of public fields with no checks. A new instance has Target null and both indices
/// at 0, and nothing keeps StartIndex at or below EndIndex. Being a class, it is shared by
/// reference, so a change made through one holder is seen by all.
/// </summary>
internal sealed class RangeMarker
{
    public poj Target;
    public int StartIndex;
    public int EndIndex;
}
internal interface IItemStore
{
    System.Collections.Generic.List<ucv> GetItems();
    void AddItem(ucv item);
}
internal interface IStyleResolver
{
    uaj ResolveStyle(hiy element);
}
/// <summary>
/// Numeric values run one below the names: casting 1 gives Level2, and (int)ContrastLevel.Level3 is
/// 2.
/// </summary>
internal enum ContrastLevel
{
    Level1 = 0,
    Level2 = 1,
    Level3 = 2
}
/// <summary>
/// Takes a short directly, whereas passing the same value to IObjectSink.Write would box it into an
/// object.
/// </summary>
internal interface IShortSink
{
    void Write(short value);
}
internal interface IValueProvider
{
    object GetValue();
    System.Type GetValueType();
    System.Type GetDeclaredType();
    csc GetSource();
}
internal interface IFieldFactory
{
    wes CreateField(string name, string value);
    jla CreateBinding(hrc source, wes field);
}
/// <summary>
/// No is 0, so a field of this type left at its default reads as No.
/// </summary>
internal enum LineSpacingMode
{
    No = 0,
    Single = 1,
    Double = 2
}
/// <summary>
/// Any is 0, so an unset field of this type reads as Any.
/// </summary>
internal enum TextFlowMode
{
    Any = 0,
    Block = 1,
    Flow = 2
}
internal interface IFontCatalog
{
    mlc FindFont(bsc request);
}
internal interface IFlushable
{
    void Flush();
}
/// <summary>
/// Clone and GetParent return ITreeNode rather than the base jul, so callers keep the full contract
/// without casting.
/// </summary>
internal interface ITreeNode : jul
{
    ITreeNode Clone();
    ITreeNode GetParent();
    void Attach(ITreeNode node);
    bool GetIsRed();
    void SetIsRed(bool isRed);
}
internal interface IFontMetrics
{
    bool HasKerning();
    upg GetGlyph(int code);
    /// <summary>
    /// Returns a Tuple pairing an int in Item1 with the glyph in Item2 for a float position.
    /// </summary>
    System.Tuple<int, upg> FindGlyph(float position);
    float GetAdvance(int code);
    float Scale(float value);
}
/// <summary>
/// Combines five base interfaces and adds only the image accessor.
/// </summary>
internal interface IImageHolder : wbm, epd, rou, gmr, vkz
{
    XImage GetImage();
}
[System.Runtime.InteropServices.ComVisible(true)]
[Validation((ValidationMode)3)]
internal interface ISessionBuffer
{
    oyb GetBuffer();
    void SetBuffer(oyb buffer);
    ifv Snapshot();
}
internal interface IRecordLabel
{
    string GetLabel();
    void SetLabel(string label);
    short GetCode();
    void SetCode(short code);
}
/// <summary>
/// Type parameters are ordered result first and source second, the reverse of Func&lt;T,
/// TResult&gt;. So ValueSelector&lt;string, int&gt; maps an int to a string.
/// </summary>
internal delegate TResult ValueSelector<TResult, TSource>(TSource source);
/// <summary>
/// Window, Self, Top, Opener and Parent all return IBrowserWindow. A walk that follows these
/// properties can therefore reach the same instance again unless the implementation rules it out.
/// XmlName strings match the browser window member names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[nhy]
[Validation((ValidationMode)3)]
internal interface IBrowserWindow : teh, ajk, rgi, ehd, jhb, sd, System.IDisposable
{
    [XmlName("window")]
    IBrowserWindow Window { get; }
    [XmlName("self")]
    IBrowserWindow Self { get; }
    [XmlName("document")]
    OwnerContext2 Document { get; }
    [XmlName("name")]
    string Name { get; set; }
    [XmlName("location")]
    ptr Location { get; }
    [XmlName("top")]
    IBrowserWindow Top { get; }
    [XmlName("opener")]
    IBrowserWindow Opener { get; }
    [XmlName("parent")]
    IBrowserWindow Parent { get; }
    [XmlName("frameElement")]
    Annotation FrameElement { get; }
    [XmlName("alert")]
    void Alert(string message);
    [XmlName("confirm")]
    bool Confirm(string message);
    [XmlName("prompt")]
    string Prompt(string message, string defaultValue);
    [XmlName("btoa")]
    string Btoa(string data);
    [XmlName("atob")]
    string Atob(string data);
    [XmlName("localStorage")]
    jsx LocalStorage { get; }
    [XmlName("matchMedia")]
    uui MatchMedia(string query);
}
internal interface IStyleTransformer
{
    und Transform(und style);
}
internal abstract class NamedResource : lvo
{
    internal abstract string GetName();
}
internal interface IPropertySetter
{
    void SetProperty(wki target, object value, System.Type type);
}
/// <summary>
/// Disposable cursor whose Substring has the same signature as the buffer interfaces. SetIndex
/// returns an int rather than void.
/// </summary>
internal interface ITextCursor : IDisposable, psc
{
    int GetLength();
    int GetOffset();
    int GetStart();
    int GetEnd();
    void Reset();
    int GetIndex();
    int SetIndex(int index);
    string Substring(int start, int length);
}
[System.Runtime.InteropServices.ComVisible(true)]
[Validation((ValidationMode)3)]
internal interface IColorProvider : gev
{
    System.Drawing.Color GetColor();
}
/// <summary>
/// SetValue has six overloads, and the argument's static type picks one. SetValue(id, 5) binds to
/// int, 5u to uint, 'a' to char and 5L to long. A bare null is ambiguous between the
/// List&lt;int&gt; and int[] forms. Decode likewise splits on List&lt;int&gt; versus int.
/// </summary>
internal interface IIdentifierMap : pkd
{
    string GetName(uint id);
    System.Collections.Generic.List<int> GetChildren(uint id);
    int GetCount(uint id);
    uint Pack(System.Collections.Generic.List<int> values);
    uint Encode(int value);
    System.Collections.Generic.List<uint> Decode(System.Collections.Generic.List<int> values);
    System.Collections.Generic.List<uint> Decode(int value);
    void SetValue(uint id, int value);
    void SetValue(uint id, uint value);
    void SetValue(uint id, char value);
    void SetValue(uint id, long value);
    void SetValue(uint id, System.Collections.Generic.List<int> value);
    void SetValue(uint id, int[] value);
    void SetEntry(uint id, int value);
    void SetEntry(uint id, System.Collections.Generic.List<int> value);
}
internal interface IObjectBinder : wij
{
    suj Bind(ReaderSettings settings);
}
internal interface IMetadataMerger
{
    void Merge(yoi target, System.Collections.IDictionary source, System.Collections.IDictionary overrides);
}
/// <summary>
/// Enumerable as nqe items and also indexable by string name, with GetFields returning the fields
/// as an array.
/// </summary>
internal interface IXmpMetadata : nqe, car, tis, System.Collections.Generic.IEnumerable<nqe>, System.Collections.IEnumerable
{
    nqe this[string name] { get; }
    XmpField[] GetFields();
    void RemoveField(string name);
}
/// <summary>
/// Dispose is declared here without extending IDisposable. A using statement needs an expression
/// convertible to IDisposable, which a variable typed IBitmapBuffer is not. LockBits returns a
/// System.Drawing.Imaging BitmapData.
/// </summary>
internal interface IBitmapBuffer
{
    int GetWidth();
    int GetHeight();
    PixelFormat GetPixelFormat();
    BitmapData LockBits();
    long GetDataOffset();
    void SetDataOffset(long offset);
    void WritePalette(int index, ushort[] colors);
    void Unlock();
    void SelectFrame(int frame);
    void Flush();
    void Dispose();
}
/// <summary>
/// Items are addressed by uint ids, and Add returns the id for the new item. Find takes a hint id
/// alongside the key.
/// </summary>
internal interface IIndexedSet
{
    uint Add(xsm item);
    void Replace(uint oldId, uint newId);
    xsm Get(uint id);
    xsm Take(uint id);
    xsm Find(isf key, uint hint);
}
internal interface IPrintSettings
{
    nso GetLayout();
    void SetLayout(nso layout);
    tqc GetBorder();
    void SetBorder(tqc border);
    bool IsVisible();
    void SetVisible(bool visible);
    sw GetFormat();
    void SetFormat(sw format);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    ReaderSettings GetTemplate();
    void SetTemplate(ReaderSettings template);
    string GetTitle();
    void SetTitle(string title);
}
internal interface IIndentSettings
{
    int GetIndent();
    void SetIndent(int indent);
    int GetLevel();
    void SetLevel(int level);
}
internal enum TextAlignment
{
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3
}
/// <summary>
/// Same shape as IXmpMetadata, built on pgn and ror instead of nqe and XmpField.
/// </summary>
internal interface IXmpStructure : pgn, kkv, qzk, System.Collections.Generic.IEnumerable<pgn>, System.Collections.IEnumerable
{
    pgn this[string name] { get; }
    ror[] GetFields();
    void RemoveField(string name);
}
internal interface IScriptBinder
{
    qgo CreateBinding(string name, OwnerContext2 owner, kng scope);
    kng ResolveBinding(LeafNode node);
}
internal interface IFormatDecoder
{
    fql Decode(izp source);
}
internal interface ITextFormatter
{
    void Append(ulf item);
    aks Format(fui value);
    aks Format(fui value, char separator);
}
internal interface IMemberBinder
{
    void Bind(aahu member, System.Type type, awb options);
    void BindTo(wki target, ohw binding);
}
internal interface ICountable
{
    int GetCount();
}
/// <summary>
/// Location is X | Y (1 + 2 = 3), Size is Width | Height (4 + 8 = 12), and All is 15, the union of
/// all four bits. Byte storage leaves the upper four bits unused.
/// </summary>
[System.Flags]
internal enum BoundsFlags : byte
{
    None = 0,
    X = 1,
    Y = 2,
    Location = 3,
    Width = 4,
    Height = 8,
    Size = 12,
    All = 15
}
/// <summary>
/// Each array reference is readonly, so only a static initializer or static constructor of this
/// class can assign it. The elements stay writable, though, so any code in the assembly that writes
/// into a table changes it for every reader.
/// </summary>
internal static class CodeTables
{
    public static readonly byte[] Table1;
    public static readonly byte[] Table2;
    public static readonly byte[] Table3;
    public static readonly short[] Table4;
    public static readonly short[] Table5;
    public static readonly byte[][][][] Table6;
    public static readonly sbyte[][] Table7;
    public static readonly byte[][] Table8;
    public static readonly byte[][][][] Table9;
    public static readonly byte[] Table10;
    public static readonly byte[] Table11;
    public static readonly byte[] Table12;
    public static readonly byte[] Table13;
    public static readonly byte[] Table14;
    public static readonly byte[] Table15;
    public static readonly byte[][] Table16;
    public static readonly sbyte[][] Table17;
    public static readonly sbyte[][] Table18;
    public static readonly byte[][][] Table19;
    public static readonly sbyte[][] Table20;
    public static readonly byte[] Table21;
    public static readonly sbyte[][] Table22;
    public static readonly sbyte[][] Table23;
    public static readonly int[][] Table24;
    public static readonly byte[][] Table25;
    public static readonly byte[] Table26;
    public static readonly byte[] Table27;
    public static readonly byte[][] Table28;
    public static readonly byte[][] Table29;
    public static readonly byte[] Table30;
    public static readonly int[] Table31;
    public static readonly byte[] Table32;
    public static readonly byte[] Table33;
    public static readonly byte[] Table34;
    public static readonly byte[] Table35;
    public static readonly byte[] Table36;
    public static readonly byte[] Table37;
    public static readonly byte[][] Table38;
    public static readonly byte[][] Table39;
    public static readonly byte[][] Table40;
    public static readonly int[] Table41;
    public static readonly int[] Table42;
    public static readonly int[] Table43;
    public static readonly byte[] Table44;
    public static readonly byte[] Table45;
    public static readonly short[] Table46;
    public static readonly byte[][] Table47;
    public static readonly byte[] Table48;
    public static readonly byte[] Table49;
    public static readonly short[] Table50;
    public static readonly short[] Table51;
    public static readonly short[] Table52;
    public static readonly short[][][] Table53;
    public static readonly short[] Table54;
    public static readonly byte[] Table55;
    public static readonly byte[] Table56;
    public static readonly byte[] Table57;
    public static readonly byte[] Table58;
    public static readonly byte[] Table59;
    public static readonly byte[] Table60;
    public static readonly short[][] Table61;
    public static readonly byte[][] Table62;
    public static readonly byte[] Table63;
    public static readonly byte[][][] Table64;
    public static readonly int[] Table65;
    public static readonly int[] Table66;
}
internal interface IReadiness
{
    bool IsReady();
}
/// <summary>
/// Values run from 0 to 25 with no gaps, so there are 26 members and any int in that range casts to
/// a named member.
/// </summary>
internal enum TextRunProperty
{
    AlternativeLanguage = 0,
    Bold = 1,
    Baseline = 2,
    BookmarkLinkTarget = 3,
    Capitalization = 4,
    IsDirty = 5,
    HasSpellingError = 6,
    Italics = 7,
    Kerning = 8,
    Kumimoji = 9,
    Language = 10,
    NoProofing = 11,
    NormalizeHeights = 12,
    SmartTagsClean = 13,
    SmartTagID = 14,
    Spacing = 15,
    Strikethrough = 16,
    FontSize = 17,
    Underline = 18,
    Fill = 19,
    Outline = 20,
    HighlightColor = 21,
    LatinFont = 22,
    EastAsianFont = 23,
    SymbolFont = 24,
    ComplexScriptFont = 25
}
internal interface IStreamProvider
{
    Stream GetStream();
    void SetOption(int option, bool enabled);
}
internal interface IPageLayoutState : ntu, tdy, IDisposable
{
    /// <summary>
    /// Glyph runs are a pair of jagged arrays of the same element type, held in Item1 and Item2 of
    /// the outer Tuple. Each element pairs an (int, float, int) tuple with a (tsb, float, Color)
    /// tuple.
    /// </summary>
    System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<tsb, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<tsb, float, System.Drawing.Color>>[][]> GetGlyphRuns();
    void SetGlyphRuns(System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<tsb, float, System.Drawing.Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<tsb, float, System.Drawing.Color>>[][]> glyphRuns);
    System.Collections.Generic.List<tdy> GetChildren();
    void SetChildren(System.Collections.Generic.List<tdy> children);
    float[] GetWidths();
    void SetWidths(float[] widths);
    float[] GetHeights();
    void SetHeights(float[] heights);
    float[] GetOffsets();
    void SetOffsets(float[] offsets);
    int GetLineCount();
    void SetLineCount(int count);
    int GetDepth();
    void SetDepth(int depth);
    System.Tuple<int, gii> GetEntry();
    void SetEntry(System.Tuple<int, gii> entry);
}
/// <summary>
/// The indexer reads and writes object, so element values need casting. ConvertTo&lt;T&gt; also
/// returns object.
/// </summary>
internal interface ITextBuilder : pku, xpz
{
    object ConvertTo<T>();
    string Normalize(string text);
    void Clear();
    void SetRange(int start, int length);
    string GetPrefix();
    string GetSuffix();
    void SetLength(int length);
    object this[int index] { get; set; }
}
/// <summary>
/// Clone returns IRenderState directly, unlike IGraphicsState, whose Clone comes from ICloneable as
/// object.
/// </summary>
internal interface IRenderState : rmi
{
    jfd GetPen();
    void SetPen(jfd pen);
    wrj GetColor();
    kaz GetClipPath();
    void SetClipPath(kaz path);
    bool IsAntialiased();
    void SetAntialiased(bool antialiased);
    nov GetTransform();
    void SetTransform(nov transform);
    IRenderState Clone();
}
/// <summary>
/// Read-only string properties whose XmlName strings match the browser navigator identity fields.
/// </summary>
[ElementMarker]
[nhy]
internal interface INavigatorIdentity
{
    [XmlName("appCodeName")]
    string AppCodeName { get; }
    [XmlName("appName")]
    string AppName { get; }
    [XmlName("appVersion")]
    string AppVersion { get; }
    [XmlName("platform")]
    string Platform { get; }
    [XmlName("product")]
    string Product { get; }
    [XmlName("userAgent")]
    string UserAgent { get; }
    [XmlName("productSub")]
    string ProductSub { get; }
    [XmlName("vendor")]
    string Vendor { get; }
    [XmlName("vendorSub")]
    string VendorSub { get; }
}
/// <summary>
/// Subscribe returns an IDisposable, the only handle the caller receives for the subscription.
/// </summary>
internal interface IScopeProvider<T>
{
    System.IDisposable Subscribe(zuu<T> observer);
}
/// <summary>
/// Disposable loader with a single Load taking a source and options.
/// </summary>
internal interface ISessionLoader : IDisposable
{
    nbz Load(xsi source, yod options);
}
