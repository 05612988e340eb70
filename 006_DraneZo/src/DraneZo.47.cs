/// <summary>
/// The WriteElement and ReadElement overloads match one to one, seven each. A reader takes the same
/// leading arguments as its writer, minus format, so keep the two sets paired when adding an
/// overload.
/// </summary>
internal interface IElementWriter
{
    Binding WriteElement(xlx @element, hfr @context, bbs @settings, string @format);
    Binding WriteElement(Operand @operand, hfr @context, bbs @settings, string @format);
    Binding WriteElement(Operand @operand, bab @scope, hfr @context, bbs @settings, string @format);
    Binding WriteElement(string @name, hfr @context, bbs @settings, string @format);
    Binding WriteElement(string @name, bab @scope, hfr @context, bbs @settings, string @format);
    Binding WriteElement(string @name, string @prefix, hfr @context, bbs @settings, string @format);
    Binding WriteElement(string @name, string @prefix, bab @scope, hfr @context, bbs @settings, string @format);
    jrb<xlx> ReadElement(xlx @element, hfr @context, bbs @settings);
    jrb<xlx> ReadElement(Operand @operand, hfr @context, bbs @settings);
    jrb<xlx> ReadElement(Operand @operand, bab @scope, hfr @context, bbs @settings);
    jrb<xlx> ReadElement(string @name, hfr @context, bbs @settings);
    jrb<xlx> ReadElement(string @name, bab @scope, hfr @context, bbs @settings);
    jrb<xlx> ReadElement(string @name, string @prefix, hfr @context, bbs @settings);
    jrb<xlx> ReadElement(string @name, string @prefix, bab @scope, hfr @context, bbs @settings);
}
internal interface IMetadataSource2
{
    IPageSettings GetSettings();
    string GetLabel();
}
internal interface ISubscriptionSource
{
    /// <summary>
    /// Delegate equality compares target and method, so RemoveHandler must get the same delegate
    /// that was given to AddHandler. A second, identically written lambda is a different delegate
    /// and will not match.
    /// </summary>
    void AddHandler(System.Action<object> @handler);
    void RemoveHandler(System.Action<object> @handler);
}
internal interface IStateNode
{
    void SetFlag(bool @value);
    bool GetFlag();
    IStateNode GetParent();
    void Attach(IStateNode @node);
}
internal interface ILayoutBox : tzs
{
    void SetBounds(int @index, int @x, int @width, int @height);
    void SetSpacing(int @index, int @horizontal, int @vertical);
}
/// <summary>
/// A session is IDisposable, so a using block ends it even when parsing throws.
/// </summary>
internal interface IParserSession : System.IDisposable
{
    RenderOptions GetContext();
    hue GetState();
    void SetState(hue @state);
    bool IsActive();
    System.Collections.Generic.Stack<IFrameMetrics> GetStack();
}
/// <summary>
/// This is a mutable struct, so assigning X, Y or Flag through a List&lt;ContourPoint&gt; indexer
/// does not compile, because the indexer returns a copy. Change points through an array element or
/// a ref instead.
/// </summary>
internal struct ContourPoint
{
    public int @X;
    public int @Y;
    public byte @Flag;
}
internal delegate bool RangeFilter(float[] @values);
internal interface IDrawSurface
{
    void Draw(IDocumentSettings @settings, uint @glyphId);
    void Draw(IDocumentSettings @settings, uint @glyphId, osl @options);
    void Draw(IDocumentSettings @settings, GlyphInfo @glyph);
    void Draw(IDocumentSettings @settings, GlyphInfo @glyph, osl @options);
    void Draw(IDocumentSettings @settings, GlyphInfo @glyph, SelectedItem @item, osl @options);
    void DrawBatch(IDocumentSettings @settings, GlyphInfo @glyph, SelectedItem @item, osl @options);
}
internal interface IFontResolver
{
    bool IsReady();
    rsx Resolve(rsx @font, string @family, string @style);
    rsx ResolveMapped(rsx @font, int[][] @ranges, string @family, string @style);
}
internal sealed class IndexBuffer : TimingSample
{
    public int @Start;
    public int @Count2;
    public int[] @Indices;
}
internal interface IFontCollection
{
    IFontProgram[] GetSubsets();
    DraneZo.Text.Font[] GetFonts();
}
internal interface IFontSubsetConfig
{
    void SetSubsetStrategy(DraneZo.FontSubsetStrategy @strategy);
}
internal delegate ScriptValue ElementMerger(string @name, ScriptValue @target, ScriptValue[] @arguments);
internal interface IIndexMap : IIdentifierMap
{
    int LookupIndex(uint @key);
    uint LookupKey(int @value);
    /// <summary>
    /// Several keys can share one value, which is why this returns a list. LookupKey returns a
    /// single key for a value.
    /// </summary>
    System.Collections.Generic.List<uint> GetKeys(int @index);
    /// <summary>
    /// Overload resolution picks by the argument's static type. An int or byte binds to the int
    /// overload, a char to the char overload, and 65u to the uint one, so cast deliberately when
    /// the stored kind matters.
    /// </summary>
    void SetMapping(uint @key, int @value);
    void SetMapping(uint @key, uint @value);
    void SetMapping(uint @key, char @value);
    void SetMapping(uint @key, long @value);
}
internal interface IDictionaryConsumer
{
    void SetDictionary(System.Collections.Generic.Dictionary<int, hqd> @dictionary);
    void SetDictionary(System.Collections.Generic.Dictionary<int, IIntArrayProvider> @dictionary);
}
/// <summary>
/// Every method returns IPathBuilder5, so calls chain, as in b.MoveTo(0, 0).LineTo(10,
/// 0).ClosePath(). The interface does not say whether the same builder comes back.
/// </summary>
internal interface IPathBuilder5 : IGraphicsContext2
{
    IPathBuilder5 QuadraticTo(double @x1, double @y1, double @x2, double @y2);
    IPathBuilder5 LineTo(double @x, double @y);
    IPathBuilder5 MoveTo(double @x, double @y);
    IPathBuilder5 CubicTo(double @x1, double @y1, double @x2, double @y2, double @x, double @y);
    /// <summary>
    /// Unlike ICanvasPathContext.ArcTo, this takes no radius, only two coordinate pairs.
    /// </summary>
    IPathBuilder5 ArcTo(double @x2, double @y2, double @x, double @y);
    IPathBuilder5 RectTo(double @x1, double @y1, double @x, double @y);
    IPathBuilder5 ClosePath();
    IPathBuilder5 BeginPath();
    IPathBuilder5 EndPath();
    IPathBuilder5 FillAndStrokePath();
    IPathBuilder5 RestoreState();
    IPathBuilder5 OpenPath();
    IPathBuilder5 StrokePath();
    IPathBuilder5 ClipPath();
    IPathBuilder5 ResetPath();
    IPathBuilder5 FlushPath();
    IPathBuilder5 TransformPath();
    IPathBuilder5 CommitPath();

}
internal sealed class GlyphRecord
{
    public int @Index;
    public string @Name;
    public string @Label;
    public int @Left;
    public int @Top;
    public int @Right;
    public int @Bottom;
    public int @Width;
    public int @Height;
    public int @OffsetX;
    public int @OffsetY;
    public int @AdvanceX;
    public int @AdvanceY;
    public int @Ascent;
    public int @Descent;
    public int @Leading;
    public int @Flags;
    public int @Style;
}
internal interface IDocumentContext
{
    IResourceRegistry2 GetResources();
    ObjectCollection GetObjects();
    void AddOperator(IOutlineNode @node);
    IOutlineNode Duplicate(IOutlineNode @source);
    /// <summary>
    /// The node comes first and the position second here, while the int-only InsertAt below takes
    /// the index first.
    /// </summary>
    void InsertAt(IOutlineNode @source, int @position);
    void Remove(IOutlineNode @source);
    void AddMarker(IIndexedCollection2 @marker);
    void Clear();
    IOutlineNode CreateOperand(int @row, int @column);
    IOutlineNode CreateOperand(int @row, int @column, bool @force);
    IIndexedCollection2 GetMarker(int @row);
    void Reset();
    void Truncate(int @index);
    bool Contains(IOutlineNode @item);
    int GetCount();
    int GetLength();
    void Optimize();
    DraneZo.Document GetDocument();
    int GetIndex(int @index);
    FieldItem GetItem(int @row, int @column);
    FieldItem GetItem(IOutlineNode @source);
    IOutlineNode CreateOperand(FieldItem @item);
    void InsertAt(int @index, int @row, int @column);
    void Remove(FieldItem @item);
    bool IsMarked(IOutlineNode @node);
    void SetMarked(IOutlineNode @node, bool @empty);
    FieldItem[] GetItems();
    bool IsEnabled();
    void SetEnabled(bool @enabled);
    bool IsVisible();
    void SetVisible(bool @value);
    bool IsLocked();
    void SetLocked(bool @value);
    ObjectCollection GetTextState();
    void Push(FieldItem @item);
    void Flush();
    INode3 GetRange(int @start, int @end);
    void SetRange(int @start, int @end, INode3 @value);
}
internal interface IValueHolder<T0> : hc
{
    T0 GetValue();
    void SetValue(T0 @value);
}
/// <summary>
/// The values are explicit, so numbers already stored or cast from integers keep their meaning if
/// members are reordered. A new member needs an unused number.
/// </summary>
internal enum FontFormat
{
    /// <summary>TrueType file.</summary>
    TTF = 0,
    /// <summary>Type1 font file.</summary>
    Type1 = 1,
    /// <summary>Compact Font Format.</summary>
    CFF = 2,
    /// <summary>OpenType font file.</summary>
    OTF = 3,
}
internal interface ICompletable
{
    bool IsComplete();
}
/// <summary>
/// Copying this struct copies the reference in Node, so every copy points at the same
/// GraphicsState. Weight and Depth are copied by value and change only in the copy that is written
/// to.
/// </summary>
internal struct WeightedNode
{
    internal GraphicsState @Node;
    internal float @Weight;
    internal int @Depth;
}
internal interface IBoundingBox
{
    float GetLeft();
    float GetTop();
    float GetRight();
    float GetBottom();
}
internal interface IContextVisitor
{
    /// <summary>
    /// TContext is inferred from both the checker and the context, so the two must agree on one
    /// type or the call does not compile.
    /// </summary>
    void Visit<TContext>(IValueConverter4 @value, IPairChecker<TContext> @checker, TContext @context);
}
internal interface IViewerAttachable
{
    void Attach(DraneZo.Facades.PdfViewer @viewer);
}
internal interface IResourceProvider
{
    von GetProvider();
}
/// <summary>The CSSStyleSheet object represents a Cascading Style Sheet (CSS).</summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[DomInterfaceAttribute]
[JsNameAttribute("CSSStyleSheet")]
[ComInterfaceKindAttribute(VersionLevel.Level3)]
internal interface CSSStyleSheet : quh
{
    /// <summary>The read-only ownerRule property returns the @-rule that created this style sheet, or null in case there is no @-rule.</summary>
    [JsNameAttribute("ownerRule")]
    [jxj]
    ICssRule OwnerRule
    {
        get;
    }

    /// <summary>The cssRules property in the CSSStyleSheet API returns a live CSSRuleList which provides a real-time, up-to-date list of every CSS rule which comprises the stylesheet.</summary>
    [JsNameAttribute("cssRules")]
    CssRuleList CssRules
    {
        get;
    }

    /// <summary>Adds a new rule to the current stylesheet, and returns the index into the stylesheet's rules collection of the newly-added rule.</summary>
    [JsNameAttribute("insertRule")]
    long insertRule(string @rule, int @index);
    /// <summary>Deletes the rule at the specified position in the style sheet.</summary>
    [JsNameAttribute("deleteRule")]
    void deleteRule(int @index);
}
internal interface IMeasurer<T0>
{
    IDistanceMeasure<T0> GetList();
    double Measure(zbc<T0> @source);
}
/// <summary>Declares the service types that are registered instead of a service.</summary>
internal interface IInsteadOfRule<T0>
{
    /// <summary>Declares the service registration is instead of a specified service.</summary>
    void InsteadOf<TRegistrationType>()
    where TRegistrationType : T0;
}
internal interface IIndexedCollection<T0> : ICounter
{
    T0 GetAt(int @index);
    T0 GetCurrent();
    ITextLayout GetOptions();
    INodeOps GetSettings();
    void SetFlag(bool @value);
    T0 GetItemAt(int @index);
    string Compare(T0 @first, T0 @second);
    void Replace(T0 @value, int @x, int @y, T0 @domain);
}
internal interface IServiceHost
{
    eew GetRenderer();
    coe GetLayout();
    iwl GetStyle();
    dmz GetTheme();
    ceu GetConfig();
    ILogger GetLogger();
    void Initialize(jfq @options);
}
/// <summary>
/// The overload is chosen at compile time from the argument's static type, so the caller must hold
/// the exact element type. Adding an element type means adding an Accept here and in every
/// implementer.
/// </summary>
internal interface IElementVisitor
{
    void Accept(ack @element);
    void Accept(qck @element);
    void Accept(doq @element);
    void Accept(hwd @element);
    void Accept(crb @element);
    void Accept(omv @element);
    void Accept(tkh @element);
    void Accept(zxw @element);
    void Accept(bhv @element);
}
internal interface INode : IOutlineNode, INode3, IElementContext
{
    INode[] GetChildren();
    IChildList GetCollection();
    yoh[] GetAttributes();
    bool IsRoot();
    bool IsEmpty();
    bool IsReadOnly();
    INode GetParent();
    INode GetNext2();
    void ReplaceChild(INode3 @value, INode3 @item);
    System.Collections.Generic.List<yoh> FindAll(INode3 @item);
    void Remove(INode3 @item);
}
internal interface IPropertyBag : INodeCollection, INode3, IElementContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, INode3>>, System.Collections.IEnumerable
{
    INamedValue GetName();
    IAttributeMap GetKeys2();
    IAttributeMap GetValues2();
    INumericValue3 GetNumericValue();
}
internal interface ILogger
{
    void Log(string @message);
    void LogException(string @message, System.Exception @exception);
    void LogError(System.Exception @exception);
    void Trace(string @message);
}
internal interface INumericValue
{
    long[] GetOffsets();
    long[] GetSizes();
    int[] GetIndices();
    object GetValue();
    object GetTag();
    void SetAmount(decimal @value);
    void SetCount(long @value);
    void SetCount(long @value, bool @throwOnBitLoss);
    void SetAmount(decimal @value, bool @throwOnLoss);
    decimal GetAmount();
    long GetCountValue();
}
/// <summary>
/// No finalizer is declared, so whatever a derived class holds is released only when Dispose is
/// called. Every derived class must override Dispose.
/// </summary>
internal abstract class DisposableBase : xzd, System.IDisposable
{
    public abstract void Dispose();
}
internal interface IChildList : INode3, System.Collections.Generic.IEnumerable<INode3>, System.Collections.IEnumerable, IElementContext
{
    /// <summary>
    /// Item is also the compiler's default indexer name, so reflection finds this indexer as a
    /// property called Item either way.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    INode3 this[int index]
    {
        get;
        set;
    }

    int GetCount();
    void Add(INode3 @item);
    void AddRange(INode3[] @array);
    /// <summary>
    /// The item comes before the index, the reverse of List&lt;T&gt;.Insert(index, item), so keep
    /// this order when moving code between the two.
    /// </summary>
    void Insert(INode3 @item, int @index);
    void Remove(INode3 @item);
    void RemoveAt(int @index);
    void Clear();
    int IndexOf(INode3 @item);
    System.Collections.Generic.List<INode3> ToList();
    System.Collections.Generic.List<INode3> GetValue();
    void SetValue(System.Collections.Generic.List<INode3> @list);
}
internal delegate void CompletionCallback();
/// <summary>Defines the position of the character relatively to the typographical baseline.</summary>
internal enum ScriptPosition
{
    /// <summary>Below baseline</summary>
    Subscript = 0,
    /// <summary>Above baseline</summary>
    Superscript = 1,
    /// <summary>Normal</summary>
    Regular = 2,
}
internal interface IExecutable
{
    void Execute();
}
internal interface IHandler
{
    void Handle(object @value);
}
internal interface ISessionHolder : IElementContext, System.IDisposable
{
    zux GetSession();
}
internal enum GradientInterpolation
{
    /// <summary>sRGB linear interpolation, with colors in the sRGB color space.</summary>
    SRgbLinearInterpolation = 0,
    /// <summary>scRGB linear interpolation, with colors in the scRGB color space.</summary>
    ScRgbLinearInterpolation = 1,
}
/// <summary>Represents the list of files returned by a selection made in the file open dialog box.</summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[DomInterfaceAttribute]
[JsNameAttribute("FileList")]
[ComInterfaceKindAttribute(VersionLevel.Level3)]
internal interface FileList:System.Collections.Generic.IEnumerable<her>, System.Collections.IEnumerable
{
    /// <summary>Returns a file object from the file list.</summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [JsNameAttribute("item")]
    her this[int @index]
    {
        get;
    }
}
internal interface IAttributeSource
{
    IObjectHolder GetReader();
}
/// <summary>
/// A new instance has every field 0, including M11, M22 and M33. It is not an identity matrix until
/// those three are set to 1, and with M11 = 0 every x is scaled to 0.
/// </summary>
internal sealed class TransformMatrix
{
    internal float @M11;
    internal float @M12;
    internal float @M13;
    internal float @M21;
    internal float @M22;
    internal float @M23;
    internal float @M31;
    internal float @M32;
    internal float @M33;
    internal float @Left;
    internal float @Top;
    internal float @Width;
    internal float @Height;
    internal float @Rotation;
    internal float @Opacity;
}
internal enum FillStyle
{
    /// <summary>The shape is painted with a solid color that is specified by a Color structure.</summary>
    Solid = 0,
    /// <summary>The shape is painted with a Drawing2D.HatchBrush object.</summary>
    Hatch = 1,
    /// <summary>The shape is painted with a Drawing2D.TextureBrush object.</summary>
    Texture = 2,
    /// <summary>The shape is painted with a Drawing2D.LinearGradientBrush object.</summary>
    LinearGradient = 3,
    /// <summary>The shape is painted with a Drawing2D.PathGradientBrush object.</summary>
    PathGradient = 4,
}
internal interface IPaintable
{
    void Apply(ContextPair @type);
    ContextPair GetPaint();
}
/// <summary>Defines the types of underline formatting.</summary>
internal enum UnderlineStyle
{
    /// <summary>No underline formatting.</summary>
    None = 0,
    /// <summary>Underline words only, not spaces or tabs.</summary>
    Words = 1,
    /// <summary>Single underline.</summary>
    Single = 2,
    /// <summary>Double underline</summary>
    Double = 3,
    /// <summary>Single heavy underline.</summary>
    Heavy = 4,
    /// <summary>Dotted underline</summary>
    Dotted = 5,
    /// <summary>Heavy dotted underline.</summary>
    HeavyDotted = 6,
    /// <summary>Dashed underline</summary>
    Dashed = 7,
    /// <summary>Heavy dashed underline.</summary>
    HeavyDashed = 8,
    /// <summary>Long dashed underline.</summary>
    LongDashed = 9,
    /// <summary>Heavy long dashed underline.</summary>
    HeavyLongDashed = 10,
    /// <summary>Dot-dash underline.</summary>
    DotDash = 11,
    /// <summary>Heavy dot-dash underline.</summary>
    HeavyDotDash = 12,
    /// <summary>A dot-dot-dash underline.</summary>
    DotDotDash = 13,
    /// <summary>Heavy dot-dot-dash underline.</summary>
    HeavyDotDotDash = 14,
    /// <summary>Wavy underline.</summary>
    Wavy = 15,
    /// <summary>Heavy wavy underline.</summary>
    HeavyWavy = 16,
    /// <summary>A double wavy underline.</summary>
    DoubleWavy = 17,
}
internal sealed class ParagraphFormat
{
    public int @Left;
    public int @Right;
    public int @Top;
    public int @Bottom;
    public int @FirstLine;
    public int @SpaceBefore;
    public int @SpaceAfter;
    public int @LineSpacing;
}
/// <summary>The CanvasGradient interface represents an opaque object describing a gradient.</summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[Bindable]
[ComInterfaceKindAttribute(VersionLevel.Level1)]
internal interface ICanvasGradient
{
    /// <summary>A method on the CanvasGradient interface represents a color stop, given by the specified color on the gradient line.</summary>
    [JsNameAttribute("addColorStop")]
    void AddColorStop(double @offset, string @color);
}
/// <summary>Defines the 40-bit or 128-bit cipher modes of standard encryption.</summary>
internal enum EncryptionMode
{
    /// <summary>
    /// RC4 with a 40-bit encryption key.The encryption dictionary specifies the key’s length in bytes.
    /// </summary>
    RC4_40 = 0,
    /// <summary>
    /// RC4 with a 128-bit encryption key.The encryption dictionary specifies the key’s length in bytes.
    /// </summary>
    RC4_128 = 1,
}
internal interface IEntryProvider
{
    ConvertedValue[] GetEntries();
}
/// <summary>Subtable format type</summary>
internal enum CmapFormat
{
    /// <summary>
    /// Each value equals the format number stored in a cmap subtable, so a read uint16 casts
    /// straight to this enum. Values 1, 3, 5, 7, 9 and 11 are not formats, but a cast from them
    /// still succeeds and matches no member, so check Enum.IsDefined before switching on it.
    /// </summary>
    Format0 = 0,
    Format2 = 2,
    /// <summary>
    /// Format 4 holds 16-bit codes only, so nothing above 0xFFFF fits. A character such as U+1F600
    /// needs format 12 or 13.
    /// </summary>
    Format4 = 4,
    Format6 = 6,
    Format8 = 8,
    Format10 = 10,
    /// <summary>
    /// Format 12 stores 32-bit code ranges, which is how characters beyond 0xFFFF get mapped.
    /// </summary>
    Format12 = 12,
    Format13 = 13,
    /// <summary>
    /// Format 14 maps variation sequences, a base character plus a selector, rather than single
    /// code points.
    /// </summary>
    Format14 = 14,
}
internal interface ITransaction
{
    void Start();
    void Suspend();
    void Resume();
    void Finish();
}
internal interface IStreamWriter
{
    byx GetWriter();
    bool CanWrite(sse @value);
    void SetWidth(float @value, bool @overprintApplicationMode);
    void SetHeight(float @value, bool @overprintApplicationMode);
    void Save();
    void Restore();
    void Flush();
    void Close();
    void Open();
    void ResetStream();
    void Rotate();
    void Scale();
    void Translate();
    void Transform();
    void Clip();
    void SetLeft(int @value);
    void SetTop(int @value);
    void SetVisible(bool @value);
    IStyleSetter GetStyle();
    ban GetBrush(bool @value);
    void SetBrush(ban @value, bool @dropSourceFontIfSubsetCreated);
    System.Text.Encoding GetEncoding(bool @value);
    void SetEncoding(System.Text.Encoding @value, bool @dropSourceFontIfSubsetCreated);
    ban GetPen();
    void SetPen(ban @value);
    ban GetFill();
    void SetFill(ban @value);
    bool IsDirty();
    abm GetFont();
    void SetFont(abm @value);
    void SetSize(int @value);
    void SetWeight(int @value);
    void Bold();
    void Italic();
    System.Collections.Generic.IDictionary<int, abm> GetFontTable();
    System.Collections.Generic.Stack<abm> GetFontStack();
    void PushFont(int @value);
    int GetDepth();
    void SetDepth(int @value);
    bool IsOpen();
    void SetOpen(bool @value);
    IAnimationTiming GetMatrix();
    void SetMatrix(IAnimationTiming @value);
    void Draw(xla @value);
    int GetColor();
    void SetColor(int @value);
    ztx GetBorder();
    void SetBorder(ztx @value);
    IPenState GetImage();
    void SetImage(IPenState @value);
    IDrawingContext2 GetShadow();
    void SetShadow(IDrawingContext2 @value);
    void SetOpacity(int @num);
    void WriteBytes(byte[] @value, int @offset, bool @dictionary);
    void SetCompressed(bool @value);
    IGraphicsContext5 GetFilter();
    void SetLevel(int @value);
    void SetFiltered(bool @value);
    void AddFilter(wnk @value);
    zfx GetPath();
    void SetPath(zfx @value);
    mzx GetResources();
    uoa GetColorSpace();
    byte[] GetData();
    void SetData(byte[] @value);
    void SetLength(int @value);
    void SetEmbedded(bool @value);
    bool IsEmbedded();
    skb GetHeader();
    void SetStrict(bool @value);
    void SetLoose(bool @value);
    void SetVersion(int @value);
    void ResetAll();
}
/// <summary>Encapsulates a set of Independent logical decisions.</summary>
internal interface IToggleState
{
    bool IsEnabled();
    void SetEnabled(bool @value);
    bool IsVisible();
    void SetVisible(bool @value);
    bool IsLocked();
    void SetLocked(bool @value);
}
/// <summary>
/// Auto layout lets the runtime arrange the struct, so it cannot be marshalled to unmanaged code.
/// The element count is fixed at 5 by the attribute, not by the field list.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[System.Runtime.CompilerServices.InlineArray(5)]
internal struct InlineBuffer<T0>
{
    /// <summary>
    /// InlineArray needs exactly one instance field, and it becomes element 0 of five laid end to
    /// end. Adding a second field fails to compile, and only indexes 0 to 4 are accepted.
    /// </summary>
    private T0 element;
}
internal interface IMergeable
{
    ScriptValue Combine(ScriptValue @left, ScriptValue @right);
    void Merge(ScriptValue @left, ScriptValue @right, ScriptValue @result);
}
internal interface IResolver<T0> : pwb
{
    T0 Lookup(ProviderFactory2 @value, string @language);
}
internal abstract class TextBuffer : IByteSource
{
    public abstract void Write(string @item);
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetCount();
    public abstract byte[] GetBytes();
    public abstract string GetText(int @index);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract string this[int @index]
    {
        get;
        set;
    }

    /// <summary>
    /// The string comes first and the index second, matching IChildList.Insert and reversing
    /// List&lt;T&gt;.Insert.
    /// </summary>
    public abstract void WriteAt(string @item, int @index);
    public abstract void Truncate(int @index);
}
internal interface IListProcessor : IDocumentNode, IStyleRoot
{
    System.Collections.Generic.List<INodeSlot> Filter(System.Collections.Generic.List<INodeSlot> @items);
    System.Collections.Generic.List<INodeSlot> Filter(System.Collections.Generic.List<INodeSlot> @items, int @subType);
    string Format(Element2 @element);
    void Emit(Element2 @element, drh @mediaBox);
    bool Validate(System.Collections.Generic.List<INodeSlot> @items);
    bool Validate(System.Collections.Generic.List<INodeSlot> @items, int @subType);
    System.Collections.Generic.List<INodeSlot> Slice(System.Collections.Generic.List<INodeSlot> @items, int @subType, int @count);
}
internal interface INamed
{
    string GetName();
}
internal interface IConfigurable
{
    Operand GetSource();
    void SetSource(Operand @value);
    zwo GetTarget();
    void SetTarget(zwo @value);
    bool IsEnabled();
    void SetEnabled(bool @value);
    IFormatWriter GetPolicy();
    void SetPolicy(IFormatWriter @value);
    bool IsActive();
    void SetActive(bool @value);
    ProviderFactory2 GetResolver();
    void SetResolver(ProviderFactory2 @value);
    string GetLabel();
    void SetLabel(string @value);
}
internal interface IGeometry
{
    IGeometry GetParent();
    string GetName();
    int GetIndex();
    bool IsFlagged();
    IDocumentSettings GetOwner();
    double GetWidth();
    bool IsClosed();
    System.Collections.Generic.Dictionary<int, djo> GetItems();
    double GetX();
    double GetY();
    ITransformMatrix GetStart();
    ITransformMatrix GetEnd();
    xiz GetShape();
    double GetScaleX();
    double GetScaleY();
    zsq GetTransform();
    abiz GetSegment(int @dpi);
}
internal interface IEncryptorFactory
{
    INodeCollection CreateEncryptor(string @pdfPassword, string @altowner, ResourceFlags @permissions, DraneZo.CryptoAlgorithm @object);
}
/// <summary>Describes quadrant of layout and style rectangle.</summary>
internal enum Corner
{
    /// <summary>Positive region of X and Positive region of Y - first quadrant</summary>
    BottomLeft = 0,
    /// <summary>Positive region of X and Negative region of Y - second quadrant</summary>
    TopLeft = 1,
    /// <summary>Negative region of X and Positive region of Y - third quadrant</summary>
    BottomRight = 2,
    /// <summary>Negative region of X and Negative region of Y - fourth quadrant</summary>
    TopRight = 3,
}
internal interface IConverter
{
    LayoutItem Convert(npm @visitor);
}
internal interface IValueConverter
{
    IEnvelopeSource ConvertTo(npm @visitor);
    IEnvelopeSource Convert(npm @visitor);
}
/// <summary>
/// Method names map to the canvas path API through JsName, so that API's rules apply. Angles are in
/// radians, so Arc(x, y, r, 0, 2 * Math.PI) draws a full circle, and a negative radius is an error
/// there.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[DomInterfaceAttribute]
[Bindable]
[ComInterfaceKindAttribute(VersionLevel.Level1)]
internal interface ICanvasPathContext
{
    /// <summary>A method on the Path2D interface causes the path to move back to the start of the current sub-path. It tries to draw a straight line from the current point to the start. </summary>
    [JsNameAttribute("closePath")]
    void ClosePath();
    /// <summary>A method on the Path2D interface causes the point of the path to move to the position specified by the given X and Y coordinates, creating a new sub-path.</summary>
    [JsNameAttribute("moveTo")]
    void MoveTo(double @x, double @y);
    /// <summary>A method on the Path2D interface adds a given point to the current path, connected to the previous one by a straight line.</summary>
    [JsNameAttribute("lineTo")]
    void LineTo(double @x, double @y);
    /// <summary>A method on the Path2D interface adds a given point to the current path, connected to the previous one by a quadratic Bézier curve with a given control point.</summary>
    [JsNameAttribute("quadraticCurveTo")]
    void QuadraticCurveTo(double @cpx, double @cpy, double @x, double @y);
    /// <summary>A method on the Path2D interface adds a given point to the current path, connected to the previous one by a cubic Bézier curve with the given control points.</summary>
    [JsNameAttribute("bezierCurveTo")]
    void BezierCurveTo(double @cp1x, double @cp1y, double @cp2x, double @cp2y, double @x, double @y);
    /// <summary>A method on the Path2D interface adds a circular arc to the current sub-path, using the given control points and radius.</summary>
    [JsNameAttribute("arcTo")]
    void ArcTo(double @x1, double @y1, double @x2, double @y2, double @radius);
    /// <summary>A method on the Path2D interface creates a path for a rectangle at the position specified by the given X and Y coordinates and the given width and height.</summary>
    [JsNameAttribute("rect")]
    void Rect(double @x, double @y, double @width, double @height);
    /// <summary>A method on the Path2D interface adds a circular arc to the current sub-path.</summary>
    [JsNameAttribute("arc")]
    void Arc(double @x, double @y, double @radius, double @startAngle, double @endAngle);
    /// <summary>
    /// This shares the script name arc with the overload above, and the two differ only by
    /// anticlockwise. The canvas API treats a missing anticlockwise as false, so this overload with
    /// false must draw what the shorter one draws.
    /// </summary>
    [JsNameAttribute("arc")]
    void Arc(double @x, double @y, double @radius, double @startAngle, double @endAngle, bool @anticlockwise);
    /// <summary>A method on the Path2D interface adds an elliptical arc to the current sub-path.</summary>
    [JsNameAttribute("ellipse")]
    void Ellipse(double @x, double @y, double @radiusX, double @radiusY, double @rotation, double @startAngle, double @endAngle);
    /// <summary>
    /// As with arc, a missing anticlockwise means false, so both ellipse overloads must agree for
    /// false.
    /// </summary>
    [JsNameAttribute("ellipse")]
    void Ellipse(double @x, double @y, double @radiusX, double @radiusY, double @rotation, double @startAngle, double @endAngle, bool @anticlockwise);
}
internal interface IFilter
{
    string GetTag();
    bool Matches(IExtendedNode @context);
}
internal interface IPathRenderer
{
    ucl GetBrush();
    void SetBrush(ucl @value);
    bool IsEmpty();
    object GetState();
    void Merge(IPathRenderer @memento, AffineMatrix @tag);
    void BeginSegment();
    void EndSegment();
    void Apply(AffineMatrix @tag);
    /// <summary>
    /// These take float where ICanvasPathContext takes double. Narrowing a double keeps about seven
    /// significant digits, so 16777217.0 becomes 16777216.
    /// </summary>
    void QuadraticCurveTo(float x1, float y1, float x3, float y3);
    void BezierCurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
    void ArcTo(float x1, float y1, float x3, float y3, float r);
    void Rect(float x, float y, float width, float height);
    void Arc(float x, float y, float r, float startAngle, float endAngle);
    void Arc(float x, float y, float r, float startAngle, float endAngle, bool ccw);
    void Ellipse(float x, float y, float rx, float ry, float phi, float startAngle, float endAngle);
    void Ellipse(float x, float y, float rx, float ry, float phi, float startAngle, float endAngle, bool ccw);
}
