/// <summary>
/// Declares contracts and plain data shapes with no executable bodies: interfaces, abstract bases,
/// enums, field-only classes, a struct and delegates, so all behavior lives in implementing types.
/// Several contracts refer to each other. IGradientFactory.CreateGradient returns IGradientStop,
/// and IElementStateResolver fills an IPaintState by reference. IPageSet and IPageRange both
/// inherit ISourceEnumerable, whose GetSources yields the same soc sequence that IPageSet.AddRange
/// accepts. No interface member here has a default implementation, so adding a member forces every
/// implementer to supply it.
/// </summary>
internal interface IAutoTaggingApplier
{
    /// <summary>
    /// Returns nothing, so whatever the implementer does can only be observed through side effects
    /// on the passed document, the settings or other state, never through a return value.
    /// </summary>
    void ApplyAutoTagging(global::DraneZo.Document document, global::DraneZo.AutoTaggingSettings settings);
}

/// <summary>
/// Combines ComVisible(true) from System.Runtime.InteropServices with the custom DispId and
/// ComAttributeTag attributes. The tag is written as a cast integer, 3. IFloatBuffers,
/// IBrowserWindow, ICryptoBase and ISvgPathData use the same value, while ITextMetrics,
/// IGradientStop and ITransformable2 use 1.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DispId]
[global::ComAttributeTag((global::AttributeTag)3)]
internal interface IEventFactory
{
    /// <summary>
    /// The JsName attribute attaches the string createEvent to this member; eventType arrives as an
    /// unconstrained string, so any validation of its value is left to the implementer.
    /// </summary>
    [global::JsName("createEvent")]
    global::seo CreateEvent(global::System.String eventType);
}

internal interface IGradientFactory
{
    /// <summary>
    /// Takes the four coordinates as doubles plus a parser from string to System.Drawing.Color, and
    /// returns an IGradientStop whose AddColorStop also receives colors as strings, so the parser's
    /// input type matches the color argument that stops take.
    /// </summary>
    global::IGradientStop CreateGradient(global::System.Double x0, global::System.Double y0, global::System.Double x1, global::System.Double y1, global::System.Func<global::System.String, global::System.Drawing.Color> colorParser);
}
/// <summary>
/// Both members are bound to the same T, so one implementation compares and measures values of a
/// single element type.
/// </summary>
internal interface IRangeComparer<T>
{
    global::tui<T> GetComparer();
    /// <summary>
    /// Returns a double rather than an integer, so fractional distances can be expressed; nothing
    /// in the signature requires Distance(a, b) to equal Distance(b, a).
    /// </summary>
    global::System.Double Distance(global::IHmsIn<T> first, global::IHmsIn<T> second);
}

internal interface ITextSource
{
    global::System.String GetText();
}
/// <summary>
/// Values are explicit and contiguous from 0 to 4; default(BrushKind) is 0, so an unassigned field
/// of this type reads as Solid, and casting an int outside 0..4 still compiles to an unnamed value.
/// </summary>
internal enum BrushKind : int
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    PathGradient = 4,
}
/// <summary>
/// Mutable holder with public fields and no constructor: a new instance has Id 0 and Payload null
/// until assigned, so readers must allow for a null payload.
/// </summary>
internal sealed class DataBlock
{
    /// <summary>
    /// UInt16 limits the value to 0..65535; assigning an int such as 65536 needs an explicit cast,
    /// which wraps to 0 in an unchecked context.
    /// </summary>
    public global::System.UInt16 Id;
    /// <summary>
    /// Arrays are reference types, so copying Payload from one block to another shares the same
    /// bytes rather than duplicating them.
    /// </summary>
    public global::System.Byte[] Payload;
}

internal interface INameSource
{
    global::System.String GetName();
}

/// <summary>
/// GetChildNames hands back a delegate instead of a list: the caller invokes it with an object to
/// obtain that object's names, so names are produced per argument at call time.
/// </summary>
internal interface IPathResolver2
{
    global::ralvavex GetResolver();
    global::System.Func<global::System.Object, global::System.Collections.Generic.IEnumerable<global::System.String>> GetChildNames();
}
/// <summary>
/// Every method takes the target as object first and a jab listener last; the named, indexed and
/// typed forms add a string, and the indexed forms also an Int32, between them. Each Remove method
/// takes the same arguments as its Add counterpart.
/// </summary>
internal interface IEventListenerSink: global::wmc
{
    void AddListener(global::System.Object target, global::jab listener);
    void RemoveListener(global::System.Object target, global::jab listener);
    void AddNamedListener(global::System.Object target, global::System.String name, global::jab listener);
    void RemoveNamedListener(global::System.Object target, global::System.String name, global::jab listener);
    void AddCaptureListener(global::System.Object target, global::jab listener);
    void RemoveCaptureListener(global::System.Object target, global::jab listener);
    void AddIndexedListener(global::System.Object target, global::System.String name, global::System.Int32 index, global::jab listener);
    void AddBubbleListener(global::System.Object target, global::jab listener);
    void AddTypedListener(global::System.Object target, global::System.String type, global::jab listener);
    void RemoveIndexedListener(global::System.Object target, global::System.String name, global::System.Int32 index, global::jab listener);
    /// <summary>
    /// eventData is untyped and flags is a raw Int32; the meaning of individual flag bits is not
    /// defined at this level.
    /// </summary>
    void DispatchEvent(global::System.Object target, global::System.String type, global::System.Object eventData, global::System.Int32 flags, global::jab listener);
    void SetListenerFlag(global::System.Object target, global::System.String name, global::System.Boolean value, global::jab listener);
}
/// <summary>
/// Shares its full base list with IPageRange; because it includes IDisposable, holders can scope it
/// with a using statement.
/// </summary>
internal interface IPageSet: global::lrs, global::tvq, global::System.IDisposable, global::ISourceEnumerable
{
    /// <summary>
    /// First and last index are set independently, and the contract itself does not require the
    /// first to be at most the last.
    /// </summary>
    global::System.Int32 GetFirstIndex();
    void SetFirstIndex(global::System.Int32 index);
    global::System.Int32 GetLastIndex();
    void SetLastIndex(global::System.Int32 index);
    /// <summary>
    /// Accepts IEnumerable&lt;soc&gt;, the same type GetSources returns, so the sources of one set
    /// can be passed straight into AddRange of another.
    /// </summary>
    void AddRange(global::System.Collections.Generic.IEnumerable<global::soc> sources);
}
internal interface IResettable
{
    void Reset();
}
/// <summary>
/// Decode and DecodeWith both turn bytes into a string for a named encoding; only Decode also takes
/// wlk options.
/// </summary>
internal interface ITextEncoder
{
    global::System.String Decode(global::System.Byte[] data, global::wlk options, global::System.String encodingName);
    global::System.String DecodeWith(global::System.Byte[] data, global::System.String encodingName);
    /// <summary>
    /// Encode is overloaded on byte[] and string with the same second parameter, so the compiler
    /// picks by the first argument's static type; a bare null literal there is ambiguous and fails
    /// to compile.
    /// </summary>
    global::System.String Encode(global::System.Byte[] data, global::System.String encodingName);
    global::System.String Encode(global::System.String text, global::System.String encodingName);
}
/// <summary>
/// Every concrete subclass must override both members: Apply combines two doubles into one, and
/// Assign writes a double into a uta at an Int32 index.
/// </summary>
internal abstract class NumericOperation
{
    public abstract global::System.Double Apply(global::System.Double left, global::System.Double right);
    public abstract void Assign(global::uta target, global::System.Int32 index, global::System.Double value);
}

/// <summary>
/// Clone and Merge both return the interface type, so calls chain, as in a.Clone().Merge(b); the
/// signature does not say whether Merge changes the receiver.
/// </summary>
internal interface INodeTransform
{
    global::INodeTransform Clone();
    global::INodeTransform Merge(global::INodeTransform other);
    /// <summary>
    /// Reads a System.Xml.XmlNode and maps it to an XmpFieldType value.
    /// </summary>
    global::DraneZo.XmpFieldType ParseFieldType(global::System.Xml.XmlNode node);
}
internal interface IIndexedCollection
{
    global::System.Int32 GetCount();
    /// <summary>
    /// IndexerName("Element") compiles the indexer as a property named Element, accessor
    /// get_Element, instead of the default Item; reflection or languages without indexer syntax
    /// must use that name.
    /// </summary>
    [global::System.Runtime.CompilerServices.IndexerName("Element")]
    global::swz this[global::System.Int64 index] { get; }
    global::System.Int32[] GetIndices();
    global::swz GetCurrent();
    void SetCurrent(global::swz item);
    void SetCount(global::System.Int32 count);
    void Clear();
}
/// <summary>
/// Extends trv, yvq and IDisposable and exposes three parallel array pairs: items, single-precision
/// values and weights.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ComAttributeTag((global::AttributeTag)3)]
internal interface IFloatBuffers: global::trv, global::yvq, global::System.IDisposable
{
    global::lwv[] GetItems();
    /// <summary>
    /// Arrays are passed by reference, so whether a setter keeps the caller's array or a copy is up
    /// to each implementation.
    /// </summary>
    void SetItems(global::lwv[] items);
    global::System.Single[] GetValues();
    void SetValues(global::System.Single[] values);
    global::System.Single[] GetWeights();
    void SetWeights(global::System.Single[] weights);
}
/// <summary>
/// Jagged array: each row is a separate byte[] whose length may differ; Rows is null until
/// assigned, and after new byte[n][] each of the n rows is still null.
/// </summary>
internal sealed class ByteTable
{
    internal global::System.Byte[][] Rows;
}

/// <summary>
/// Same base list as IPageSet, but exposes start and end bounds and has no AddRange.
/// </summary>
internal interface IPageRange: global::lrs, global::tvq, global::System.IDisposable, global::ISourceEnumerable
{
    global::System.Int32 GetStart();
    void SetStart(global::System.Int32 start);
    global::System.Int32 GetEnd();
    void SetEnd(global::System.Int32 end);
}
internal interface IFieldInfo
{
    global::aabq GetKind();
    global::System.String GetName();
    void SetName(global::System.String name);
    /// <summary>
    /// Offsets are Int64, and SetOffsets takes a whole List&lt;long&gt;.
    /// </summary>
    global::System.Collections.Generic.List<global::System.Int64> GetOffsets();
    void SetOffsets(global::System.Collections.Generic.List<global::System.Int64> offsets);
}
/// <summary>
/// Class with public fields, all zero on a new instance; copying a reference shares one instance,
/// so a change through either reference is seen by both.
/// </summary>
internal sealed class GlyphMetrics
{
    public global::System.Int32 Width;
    /// <summary>
    /// The only 64-bit field; the rest are Int32.
    /// </summary>
    public global::System.Int64 Offset;
    public global::System.Int32 Top;
    public global::System.Int32 Bottom;
    public global::System.Int32 LeftBearing;
    public global::System.Int32 RightBearing;
    public global::System.Int32 Advance;
}
internal interface IResourceWriter
{
    /// <summary>
    /// Receives the System.Type to write alongside the check object and a klf context.
    /// </summary>
    void WriteResource(global::IContentCheck check, global::System.Type type, global::klf context);
    void WriteEntry(global::eus entry, global::bqo target);
}
/// <summary>
/// ReadResource is internal abstract, so a concrete subclass can only be written inside the same
/// assembly, where it can see and override that member.
/// </summary>
internal abstract class ResourceReader
{
    /// <summary>
    /// Takes an ExpressionNode, the same type IExpressionEvaluator&lt;T&gt;.Evaluate accepts.
    /// </summary>
    internal abstract global::bmz ReadResource(global::qgi source, global::nay context, global::ExpressionNode expression);
}
internal interface IDocumentInfo: global::fqv, global::IWcu
{
    global::yxm GetRoot();
    global::System.String GetTitle();
    global::System.String GetAuthor();
    /// <summary>
    /// A two-level table keyed by strings at both levels with IObject values; GetEntries(key)
    /// returns the same type as the inner level.
    /// </summary>
    global::cwv<global::System.String, global::cwv<global::System.String, global::IObject>> GetTable();
    global::System.String GetSubject();
    global::System.String GetKeywords();
    global::System.String GetCreator();
    global::System.String GetProducer();
    /// <summary>
    /// Dates are returned as strings rather than DateTime, so any parsing is left to callers.
    /// </summary>
    global::System.String GetCreationDate();
    global::System.String GetModDate();
    global::System.String GetTrapped();
    global::System.String GetLanguage();
    global::cwv<global::System.String, global::IObject> GetEntries(global::System.String key);
}
/// <summary>
/// GetFirst and GetSecond map an Int32 index to tk, and Join is overloaded for both forms, so it
/// accepts either raw indices or values already fetched through those getters.
/// </summary>
internal interface ITextMetricsSource: global::vid
{
    global::tk GetFirst(global::System.Int32 index);
    global::tk GetSecond(global::System.Int32 index);
    global::mxn GetMetrics();
    global::System.String Join(global::System.Int32 first, global::System.Int32 second);
    global::System.String Join(global::tk first, global::tk second);
}
internal interface IPaintState
{
    global::ukt GetState();
    void SetState(global::ukt state);
}
/// <summary>
/// Eighteen contiguous values from 0 to 17; default(UnderlineStyle) is None.
/// </summary>
internal enum UnderlineStyle : int
{
    None = 0,
    Words = 1,
    Single = 2,
    Double = 3,
    Heavy = 4,
    Dotted = 5,
    HeavyDotted = 6,
    Dashed = 7,
    HeavyDashed = 8,
    LongDashed = 9,
    HeavyLongDashed = 10,
    DotDash = 11,
    HeavyDotDash = 12,
    DotDotDash = 13,
    HeavyDotDotDash = 14,
    Wavy = 15,
    HeavyWavy = 16,
    DoubleWavy = 17,
}

internal interface IObjectFactory: global::akc, global::yvv
{
    /// <summary>
    /// CreateList&lt;T&gt; and CreateMap&lt;TKey, TValue&gt; return object, so the type arguments
    /// chosen at the call site are absent from the static return type and callers must cast the
    /// result.
    /// </summary>
    global::System.Object CreateList<T>();
    global::System.Object CreateMap<TKey, TValue>();
    /// <summary>
    /// Names are looked up with IndexOf or Contains, but removal goes through RemoveAt, which takes
    /// the index.
    /// </summary>
    global::System.Int32 IndexOf(global::System.String name);
    void RemoveAt(global::System.Int32 index);
    global::System.Boolean Contains(global::System.String name);
    global::System.Object CreateObject();
}
internal interface IValueHolder
{
    global::aep Values { get; }
}

internal interface IGlyphPathSource
{
    /// <summary>
    /// GraphicsPath and Matrix from System.Drawing.Drawing2D implement IDisposable, so callers and
    /// implementers of the methods that return or accept them must agree on who disposes each
    /// instance.
    /// </summary>
    global::System.Drawing.Drawing2D.GraphicsPath GetPath(global::System.Int32 index);
    global::System.Drawing.Drawing2D.GraphicsPath GetOutline(global::System.Int32 index);
    global::System.Drawing.RectangleF GetBounds(global::System.Int32 index);
    global::yjj GetSource();
    global::System.Int32 GetCode(global::System.Int32 index);
    /// <summary>
    /// GetCodes and GetWidths each take a start, a count and a caller-supplied buffer, and also
    /// return an array of the buffer's element type.
    /// </summary>
    global::System.Int32[] GetCodes(global::System.Int32 start, global::System.Int32 count, global::System.Int32[] buffer);
    global::System.Drawing.PointF GetOrigin(global::System.Int32 index);
    global::System.Single[] GetWidths(global::System.Int32 start, global::System.Int32 count, global::System.Single[] buffer);
    global::System.Drawing.Drawing2D.Matrix GetTransform(global::System.Int32 index);
    global::System.Drawing.Drawing2D.GraphicsPath GetClipPath(global::System.Int32 index);
    global::System.Drawing.RectangleF GetTotalBounds();
    void SetOrigin(global::System.Int32 index, global::System.Drawing.PointF origin);
    void SetTransform(global::System.Int32 index, global::System.Drawing.Drawing2D.Matrix transform);
    /// <summary>
    /// Visibility is set and read per index through this pair.
    /// </summary>
    void SetVisible(global::System.Int32 index, global::System.Boolean visible);
    global::System.Boolean IsVisible(global::System.Int32 index);
    global::System.Int32 GetCount();
    global::System.Drawing.Drawing2D.GraphicsPath GetCombinedPath();
    global::System.Drawing.Drawing2D.GraphicsPath GetOffsetPath(global::System.Single dx, global::System.Single dy);
    global::System.Drawing.RectangleF GetVisibleBounds();
    /// <summary>
    /// Bounds can be asked for all glyphs, only the visible ones, one index, or a jac range.
    /// </summary>
    global::System.Drawing.RectangleF GetBoundsFor(global::jac range);
}
internal interface IExpressionEvaluator<T>: global::aaqm
{
    /// <summary>
    /// Returns T directly, so the evaluator's type argument fixes the result type, and the text is
    /// passed alongside the parsed expression.
    /// </summary>
    T Evaluate(global::ExpressionNode expression, global::System.String text);
}
internal interface IDrawOperation
{
    /// <summary>
    /// Source and target share the iig type; placement uses float-based PointF and SizeF.
    /// </summary>
    void Draw(global::iig source, global::iig target, global::skb options, global::System.Drawing.PointF location, global::System.Drawing.SizeF size);
}
internal interface IElementStateResolver
{
    /// <summary>
    /// Both state arguments are ref, not out: the caller must initialise the variable before the
    /// call, for example IPaintState s = null; the implementer may read it or replace it, and the
    /// bool return reports the outcome separately.
    /// </summary>
    global::System.Boolean TryGetPaintState(global::IElement element, ref global::IPaintState state);
    global::System.Boolean TryGetState(global::IElement element, ref global::gdk state);
}
/// <summary>
/// Fifteen contiguous values from 0 to 14; default(CacheEntryKind) is ColorSpaces.
/// </summary>
internal enum CacheEntryKind : int
{
    ColorSpaces = 0,
    Caches = 1,
    PredefinedCMaps = 2,
    NewTtfFonts = 3,
    SavedNewTtfFonts = 4,
    PreSavedNewTtfFonts = 5,
    Encoding = 6,
    XObject = 7,
    FontEncodedStreams = 8,
    Ifonts = 9,
    StandardIFont = 10,
    Ipdffonts = 11,
    ParsedContents = 12,
    CommandParameter = 13,
    NotResolvedNewTtfFonts = 14,
}
/// <summary>
/// The contract declares Begin, Add and End but does not itself enforce calling Add only between
/// Begin and End.
/// </summary>
internal interface IFormBuilder
{
    void Begin();
    void Add(global::nel item);
    void End();
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ComAttributeTag((global::AttributeTag)3)]
internal interface IBrowserWindow: global::System.IServiceProvider, global::System.IDisposable
{
    global::awk Security { get; }
    /// <summary>
    /// Returns another IBrowserWindow, which is itself IDisposable.
    /// </summary>
    global::IBrowserWindow Open();
    global::IOptions ActiveDocument { get; }
    global::cao Window { get; }
    global::nyb Network { get; }
    global::EvaluationResult DOMImplementation { get; }
}
internal interface IGraphicsPath
{
    /// <summary>
    /// Fill mode and style are raw Int32 values rather than an enum.
    /// </summary>
    void SetFillMode(global::System.Int32 mode);
    global::System.Int32 GetFillMode();
    void SetStyle(global::System.Int32 style);
    /// <summary>
    /// Declares paired calls: StartFigure and CloseFigure, StartPath and EndPath, BeginGroup and
    /// EndGroup, BeginClip and EndClip, BeginShadow and EndShadow; the interface does not check
    /// that they balance.
    /// </summary>
    void StartFigure();
    void AddLine(global::System.Single x, global::System.Single y);
    void AddLine(global::System.Single x, global::System.Single y, global::rmm pen);
    void CloseFigure();
    void AddRectangle(global::System.Single x, global::System.Single y, global::System.Single width, global::System.Single height);
    void AddRectangle(global::rmm pen);
    void StartPath();
    void AddBounds(global::System.Drawing.RectangleF bounds);
    void EndPath();
    void AddText(global::gyt text, global::System.String value);
    void BeginGroup();
    void AddPath(global::rmm pen);
    void EndGroup();
    void AddArc(global::System.Single angle, global::rmm pen);
    void BeginClip();
    void AddClip(global::vkt clip);
    void EndClip();
    void AddImage(global::bhh image);
    void BeginShadow();
    void AddShadow(global::System.Single offset, global::rmm pen, global::System.Boolean inner);
    void EndShadow();
    void AddIndexed(global::System.Int32 index, global::rmm pen);
    void AddNamed(global::System.String name, global::rmm pen);
    /// <summary>
    /// Takes raw bitmap bytes with three independent flags for flipping on each axis and
    /// interpolation.
    /// </summary>
    void AddBitmap(global::System.Drawing.PointF location, global::System.Drawing.SizeF size, global::System.Byte[] data, global::System.Boolean flipX, global::System.Boolean flipY, global::System.Boolean interpolate, global::rmm pen);
    void AddTable(global::iig table, global::System.Collections.Generic.Dictionary<global::jlf, global::System.Int32> indices);
    void AddFill(global::rmm pen);
    void Flush();
    /// <summary>
    /// SetRegions maps Int32 keys to lists of rectangles; SetNestedRegions maps Int32 keys to
    /// dictionaries from vkt, the type AddClip takes, to one rectangle each.
    /// </summary>
    void SetRegions(global::System.Collections.Generic.IDictionary<global::System.Int32, global::System.Collections.Generic.List<global::System.Drawing.RectangleF>> regions);
    void SetNestedRegions(global::System.Collections.Generic.IDictionary<global::System.Int32, global::System.Collections.Generic.IDictionary<global::vkt, global::System.Drawing.RectangleF>> regions);
}
internal interface IContentVisitor
{
    /// <summary>
    /// One method per content kind, each receiving a different type.
    /// </summary>
    void VisitText(global::plb text);
    void VisitImage(global::dha image);
    void VisitShape(global::rve shape);
    void VisitForm(global::gpb form);
}
internal interface IImageDrawer: global::zkb
{
    /// <summary>
    /// TryDraw reports through its bool, whereas DrawInRect returns nothing and takes integer
    /// Rectangle bounds rather than the float types used elsewhere here.
    /// </summary>
    global::System.Boolean TryDraw(global::bdr context, global::System.Drawing.Image image);
    void DrawInRect(global::bdr context, global::System.Drawing.Image image, global::System.Drawing.Rectangle bounds);
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ComAttributeTag((global::AttributeTag)3)]
internal abstract class ICryptoBase
{
    /// <summary>
    /// Takes the requested length as an Int32; the abstract signature itself places no bound on it.
    /// </summary>
    public abstract global::System.Byte[] Derive(global::sf source, global::System.Int32 length);
}
/// <summary>
/// Carries both the InteropServices ComVisible(true) and a separate global ComVisible attribute,
/// plus JsName with the string TextMetrics.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ComVisible]
[global::JsName("TextMetrics")]
[global::ComAttributeTag((global::AttributeTag)1)]
internal interface ITextMetrics
{
    [global::JsName("width")]
    global::System.Double Width { get; }
}
/// <summary>
/// EOF is -1 and the rest run from 1 to 32, so no member equals 0: default(TokenType) has no name,
/// and an unassigned field reads as 0, not EOF.
/// </summary>
internal enum TokenType : int
{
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

internal interface IDocumentVisitor: global::ehm
{
    /// <summary>
    /// VisitStart, VisitEnd, VisitBefore, VisitAfter and VisitChild all take the same oso type;
    /// attributes and values share ctm.
    /// </summary>
    void VisitRoot(global::lni root);
    void VisitStart(global::oso node);
    void VisitEnd(global::oso node);
    void VisitBefore(global::oso node);
    void VisitAfter(global::oso node);
    void VisitChild(global::oso node);
    void VisitAttribute(global::ctm attribute);
    void VisitValue(global::ctm value);
}
internal interface IDisposeHook
{
    void OnDispose();
}
/// <summary>
/// Explicit values 0 to 2; default(AccessorKind) is Data.
/// </summary>
internal enum AccessorKind : int
{
    Data = 0,
    Get = 1,
    Set = 2,
}
internal interface IStateHolder
{
    global::aare GetValue();
    /// <summary>
    /// Returns IStateHolder, so calls can be chained; the signature does not say whether the same
    /// instance comes back.
    /// </summary>
    global::IStateHolder SetValue(global::aare value);
}
internal interface INodeTree: global::swz, global::IObject, global::IDisposableHost
{
    /// <summary>
    /// Children come back as an array, and GetFirstChild and GetLastChild give the ends
    /// individually.
    /// </summary>
    global::INodeTree[] GetChildren();
    global::ISpfList GetParent();
    global::spj[] GetAttributes();
    global::System.Boolean IsLeaf();
    global::System.Boolean IsRoot();
    global::System.Boolean HasChildren();
    global::INodeTree GetFirstChild();
    global::INodeTree GetLastChild();
    /// <summary>
    /// Takes the new item and the existing item it goes before, both as IObject.
    /// </summary>
    void Insert(global::IObject item, global::IObject before);
    global::System.Collections.Generic.List<global::spj> Find(global::IObject item);
    void Remove(global::IObject item);
}
internal interface IRenderSink
{
    void Render(global::gfm item);
    void Flush(global::voe target);
}
internal interface ISourceEnumerable
{
    global::System.Collections.Generic.IEnumerable<global::soc> GetSources();
}
internal interface IConstructorResolver
{
    /// <summary>
    /// Returns reflection ConstructorInfo, which a caller can run with Invoke(object[]) using the
    /// same argument array.
    /// </summary>
    global::System.Reflection.ConstructorInfo GetConstructor(global::System.Type type, global::System.Object[] arguments);
}
internal delegate global::lgs ItemCallback(global::IServiceLocator locator, global::vie item, global::System.Collections.Generic.IEnumerable<global::fqq> items, global::System.Int32 index);

[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DispId]
[global::ComAttributeTag((global::AttributeTag)1)]
internal interface IGradientStop
{
    [global::JsName("addColorStop")]
    void AddColorStop(global::System.Double offset, global::System.String color);
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DispId]
[global::ComAttributeTag((global::AttributeTag)1)]
internal interface ITransformable2
{
    [global::JsName("setTransform")]
    void SetTransform(global::qhg transform);
}
internal sealed class TextRun
{
    public global::abtj Font;
    public global::System.Int32 Start;
    public global::System.Int32 Length;
    public global::System.Double Size;
    public global::System.Boolean IsBold;
}
internal abstract class ResourceName: global::jsi
{
    internal abstract global::System.String GetName();
}
internal interface ITextCodec
{
    global::System.String Normalize(global::System.String text);
    global::System.Byte[] GetBytes(global::System.String text);
    /// <summary>
    /// Differs from GetBytes in its signature only by the fca(true) attribute.
    /// </summary>
    [global::fca(true)]
    global::System.Byte[] GetBytesRaw(global::System.String text);
    /// <summary>
    /// System.Drawing.FontStyle is a flags enum, so style may combine values such as Bold | Italic.
    /// </summary>
    global::pvp CreateFont(global::System.String familyName, global::System.Single size, global::System.Drawing.FontStyle style);
}
internal interface IStringTable
{
    global::System.Int32 GetCount();
    global::System.String GetKey(global::System.Int32 index);
    global::System.String GetValue(global::System.Int32 index);
    global::System.String GetName(global::System.Int32 index);
    /// <summary>
    /// GetIndex is overloaded on an Int32 position and a string key, both returning a string.
    /// </summary>
    global::System.String GetIndex(global::System.Int32 index);
    global::System.String GetIndex(global::System.String key);
}

internal interface IOperatorInfo: global::IUtpBase
{
    global::DraneZo.Operator GetOperator();
    global::System.Boolean IsInline();
    global::System.Boolean IsBlock();
    global::System.Boolean IsEmpty();
    global::System.Boolean IsValid();
    global::System.String GetText();
    global::System.String GetName();
}
/// <summary>
/// Follows the .NET event handler shape, an object sender followed by an argument object.
/// </summary>
internal delegate void ProgressHandler(global::System.Object sender, global::wbk args);
internal interface IStringRangeReader: global::System.IDisposable, global::ghk
{
    global::System.Int32 GetPosition();
    global::System.Int32 GetLength();
    global::System.Int32 GetMarker();
    global::System.Int32 GetCapacity();
    void Rewind();
    global::System.Int32 GetOffset();
    /// <summary>
    /// Named as a setter but returns an Int32.
    /// </summary>
    global::System.Int32 SetOffset(global::System.Int32 offset);
    global::System.String Substring(global::System.Int32 start, global::System.Int32 length);
}
internal interface IStyleHolder: global::jqg
{
    global::wuf GetStyle();
    void SetStyle(global::wuf style);
}

internal delegate global::System.Int32 IntComparer(global::System.Int32 value, global::System.Int32[] values, global::System.Int32 count);
internal interface IPayloadWriter
{
    void Write(global::lus payload);
}
internal interface IMeasurable2
{
    global::System.Double Measure(global::xgh item);
}

internal interface IDigestSigner
{
    global::DraneZo.DigestHashAlgorithm GetHashAlgorithm();
    void SetHashAlgorithm(global::DraneZo.DigestHashAlgorithm algorithm);
    global::System.String GetSignerName();
    global::System.String GetKind();
    global::System.Boolean IsValid();
    global::DraneZo.Forms.SignHash GetSignHash();
    void SetSignHash(global::DraneZo.Forms.SignHash signHash);
    /// <summary>
    /// Returns a list of lists of byte arrays, read from the given stream under the given name and
    /// settings.
    /// </summary>
    global::System.Collections.Generic.IList<global::System.Collections.Generic.List<global::System.Byte[]>> FetchOcspResponses(global::System.IO.Stream stream, global::System.String name, global::DraneZo.OcspSettings settings);
    /// <summary>
    /// The result is an out parameter, so every implementation must assign it before returning,
    /// including when it returns false.
    /// </summary>
    global::System.Boolean Validate(global::System.Byte[] data, global::DraneZo.Security.ValidationOptions options, out global::DraneZo.Security.ValidationResult result);
    global::System.Boolean Validate(global::System.Byte[] data, global::System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, global::DraneZo.Security.ValidationOptions options, out global::DraneZo.Security.ValidationResult result);
    global::DraneZo.Security.SignatureAlgorithmInfo GetAlgorithmInfo();
}
/// <summary>
/// Value type: assigning a TextSpan copies all five string references, and default(TextSpan) has
/// every field null.
/// </summary>
internal struct TextSpan
{
    public global::System.String Text;
    public global::System.String Language;
    public global::System.String Family;
    public global::System.String Weight;
    public global::System.String Style;
}
internal interface IDataSource
{
    global::IEasing GetData();
}
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ComVisible]
[global::JsName("SVGAnimatedPathData")]
[global::ComAttributeTag((global::AttributeTag)3)]
internal interface ISvgPathData
{
    /// <summary>
    /// Both properties are read-only and return the same jcz type, each with its own JsName.
    /// </summary>
    [global::JsName("pathSegList")]
    global::jcz PathSegList { get; }
    [global::JsName("animatedPathSegList")]
    global::jcz AnimatedPathSegList { get; }
}
internal interface IAnnotationSettings: global::bmz
{
    global::System.String GetTitle();
    /// <summary>
    /// SpecialName marks the getter as having a special name in metadata; in this interface only
    /// getters carry it, never setters.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    global::abrx GetAction();
    void SetAction(global::abrx action);
    global::System.Collections.Generic.IEnumerable<global::fva.fvb> GetEntries();
    [global::System.Runtime.CompilerServices.SpecialName]
    global::vku GetBorder();
    void SetBorder(global::vku border);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetFlags();
    void SetFlags(global::System.Int32 flags);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::kcv GetColor();
    void SetColor(global::kcv color);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::mgo GetFont();
    void SetFont(global::mgo font);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetFontSize();
    void SetFontSize(global::System.Int32 size);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetPageIndex();
    void SetPageIndex(global::System.Int32 index);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetLeft();
    void SetLeft(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetTop();
    void SetTop(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetRight();
    void SetRight(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetBottom();
    void SetBottom(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetWidth();
    void SetWidth(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetHeight();
    void SetHeight(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetX();
    void SetX(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetY();
    void SetY(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetRotation();
    void SetRotation(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetOpacity();
    void SetOpacity(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetZOrder();
    void SetZOrder(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetPriority();
    void SetPriority(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int32 GetStride();
    void SetStride(global::System.Int32 value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Single GetScale();
    void SetScale(global::System.Single value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Boolean GetIsHidden();
    void SetIsHidden(global::System.Boolean value);
    global::rf GetHighlight();
    void SetHighlight(global::rf highlight);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Boolean GetIsLocked();
    void SetIsLocked(global::System.Boolean value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Boolean GetIsPrintable();
    void SetIsPrintable(global::System.Boolean value);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::gyz GetAppearance();
    void SetAppearance(global::gyz appearance);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Byte[] GetData();
    void SetData(global::System.Byte[] data);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Int16 GetShortCode();
    void SetShortCode(global::System.Int16 code);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Nullable<global::System.Int16> GetOptionalShortCode();
    void SetOptionalShortCode(global::System.Nullable<global::System.Int16> code);
    [global::System.Runtime.CompilerServices.SpecialName]
    global::System.Nullable<global::System.Int16> GetOptionalCode();
    void SetOptionalCode(global::System.Nullable<global::System.Int16> code);
    global::asy GetStyle();
    void SetStyle(global::asy style);
    /// <summary>
    /// Takes an index and returns a double, while GetScale returns a single-precision float.
    /// </summary>
    global::System.Double GetScaleFor(global::System.Int32 index);
}
internal interface IFontProvider
{
    global::qco GetFont();
}
