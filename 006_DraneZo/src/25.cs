/*
 * Declares abstract bases, enums and interfaces for styles, matrices, saving, object lookup, CSS
 * and window objects, and chained text drawing. No member has a body, so nothing here holds state
 * or requires an order of calls. The enums give the only fixed values: ComPlatform uses raw uint
 * constants, LineFlags is a bit-flag set, and UnderlineStyle and FillRule2 are plain sequential
 * choices. ITextDrawing returns itself from each method so calls can be chained, and
 * IDocumentSaver2 pairs each synchronous Save with an async form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// GetMatrix is internal abstract, so it can be overridden only by subclasses in the same assembly.
/// </summary>
internal abstract class MatrixSource
{
    internal abstract Matrix GetMatrix();
}

[ElementKind(ApiLevel.Level2)]
internal interface IRangeProvider
{
    IPdfCanvas GetRange(int start, int end);
}

internal interface IItemCollection3
{
    List<ItemData> GetItems();
    void AddItem(ItemData item);
}

internal abstract class BaseStyle : StyleBase
{
    public StyleOwner Owner;
    public StyleData Style;
}

internal abstract class ISerializable
{
    public abstract void WriteTo(TextWriter writer);
}

internal interface IFlagHolder2
{
    bool GetFlag();
    void SetFlag(bool value);
}

/// <summary>
/// The members are fixed uint constants, compared as numbers. Unknown is 0, which is also
/// default(ComPlatform) and the value of any field that has not been set.
/// </summary>
internal enum ComPlatform : uint
{
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u,
    Unknown = 0u,
}

internal interface IObjectLookup
{
    bool TryGet(Descriptor descriptor, ObjectKey key, out Handle handle);
    /// <summary>
    /// TryUpdate takes its handle by ref, unlike TryGet's out, so the caller must assign it first
    /// and the implementation may read the value passed in.
    /// </summary>
    bool TryUpdate(Descriptor descriptor, ObjectKey key, ref Handle handle);
    bool TryGetByObject(Descriptor descriptor, object value, out Handle handle);
    bool Contains(Handle handle);
}

/// <summary>
/// The three Save overloads (path, stream, options only) match the three SaveAsync overloads, which
/// also take a CancellationToken.
/// </summary>
internal interface IDocumentSaver2 : IDisposable
{
    IStreamWrapper GetWriter();
    IPageBuilder GetPageBuilder();
    void Save(string path, DraneZo.SaveOptions options);
    void Save(Stream stream, DraneZo.SaveOptions options);
    void Save(DraneZo.SaveOptions options);
    Task SaveAsync(string path, DraneZo.SaveOptions options, CancellationToken cancellationToken);
    Task SaveAsync(Stream stream, DraneZo.SaveOptions options, CancellationToken cancellationToken);
    Task SaveAsync(DraneZo.SaveOptions options, CancellationToken cancellationToken);
}

/// <summary>
/// Because of [Flags], values combine bitwise. For example, Active | Closer is 3 and Active |
/// Opener is 5. Undefined (0) means no flag is set, so test a bit with (value &amp;
/// LineFlags.Opener) != 0 rather than by equality.
/// </summary>
[Flags]
[ComVisible(true)]
[ElementKind(ApiLevel.Level1)]
internal enum LineFlags
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4,
}

internal interface IDecimalValue
{
    long[] GetInt64Values();
    long[] GetInt64Array();
    int[] GetInt32Array();
    object GetValue();
    object GetRawValue();
    void SetDecimal(decimal value);
    void SetInt64(long value);
    /// <summary>
    /// Each setter has an overload with a notify bool. The overloads without it leave that choice
    /// to the implementation.
    /// </summary>
    void SetInt64(long value, bool notify);
    void SetDecimal(decimal value, bool notify);
    decimal GetDecimal();
    long GetInt64();
}

/// <summary>
/// The values run from 0 to 17 without gaps and are not flags, so OR-ing two of them gives another
/// single style, not a mix. None is 0 and is therefore the default.
/// </summary>
internal enum UnderlineStyle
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

internal interface IStringSink
{
    void WriteString(string text);
    void AppendString(string text);
}

[ComVisible(true)]
[Scriptable]
[Dom]
[ElementKind(ApiLevel.Level3)]
internal interface IStyleHolder
{
    [SvgElement("style")]
    ComputedStyle Style
    {
        get;
    }
}

internal interface IFactory4
{
    Datum Create(bool shared, CreateOptions options);
}

internal interface IDictionaryWriter
{
    void WriteDictionaries(FilterInput input, IDictionary first, IDictionary second);
}

internal interface IFlushable3
{
    void Flush();
}

internal interface IIdentity
{
    string GetName();
}

/// <summary>
/// StyleRule here is inherited as an interface, and the type is enumerable both as
/// IEnumerable&lt;StyleRule&gt; and as plain IEnumerable.
/// </summary>
internal interface IItemSequence2 : StyleRule, IXmlNodeHolder, IMyqList, IEnumerable<StyleRule>, IEnumerable
{
    RuleEntry GetCurrent();
    void SetCurrent(RuleEntry entry);
    RuleItem[] GetEntries();
    void Remove(string name);
}

[ComVisible(true)]
[ElementKind(ApiLevel.Level3)]
internal interface IStrokeSurface : Glyph, IDisposable
{
    IPathBuilder3 GetTransform();
    void SetTransform(IPathBuilder3 transform);
    WrapMode GetClipPath();
    void SetClipPath(WrapMode clipPath);
}

/// <summary>
/// EvenOdd is 0, so an unset FillRule2 field reads as EvenOdd, not NonZero.
/// </summary>
internal enum FillRule2
{
    EvenOdd = 0,
    NonZero = 1,
}

internal interface IShapeSource
{
    ShapeGeometry GetShape();
    Extent GetBounds();
    int GetSegmentCount();
    ShapeStyle GetStyle();
}

internal interface INumericValues
{
    int GetInt();
    double GetDouble();
    float GetSingle();
    string GetString();
}

internal interface IResourceDictionary : IPdfDictionary2, IDocumentNode, IDataSource, IEnumerable<KeyValuePair<string, IDocumentNode>>, IEnumerable
{
    MetadataEntry GetMetadata4();
    ISampleSource GetCatalog();
    IPageContent GetContent2();
    IShearParams GetFonts();
    IFlagged GetXObjects();
}

internal interface IHandlerSink
{
    void Handle(object sender, ObjectArgs args);
}

internal interface IMarkupSource : IHierarchyNode, INodeWalker
{
    MarkupDocument GetMarkup();
    string GetTitle();
    string GetAuthor();
    Dictionary2<string, Dictionary2<string, IDocumentNode>> GetNamedValues();
    string GetSubject();
    string GetKeywords();
    string GetCreator();
    string GetProducer();
    string GetCreationDate();
    string GetModifiedDate();
    string GetVersion();
    string GetLanguage();
    Dictionary2<string, IDocumentNode> GetNamedValue(string name);
}

/// <summary>
/// History has no SvgElement attribute, unlike Navigator, Console and PostMessage.
/// </summary>
internal interface IWindowHost : IBrowserWindow, Context2, EventHost, EventTarget, Timer, IDocumentWindow, IDocumentHost3, IDisposable
{
    IDataHandle History
    {
        get;
    }

    [SvgElement("navigator")]
    INavigator Navigator
    {
        get;
    }

    [SvgElement("console")]
    IConsole Console
    {
        get;
    }

    [SvgElement("postMessage")]
    void PostMessage(object message);
}

[ComVisible(true)]
[Scriptable]
[SvgElement("CSSKeyframesRule")]
[ElementKind(ApiLevel.Level3)]
internal interface ICssKeyframesRule : ICssRule
{
    string Name
    {
        get;
    }

    ICssRuleList CSSRules
    {
        get;
    }

    /// <summary>
    /// Rules are added as raw text, while DeleteRule and FindRule look a rule up by its string key.
    /// </summary>
    void AppendRule(string rule);
    void DeleteRule(string key);
    ICssKeyframeRule FindRule(string key);
}

internal abstract class ColorMath
{
    /// <summary>
    /// Takes four corner points as eight separate floats and returns four edges through out
    /// parameters.
    /// </summary>
    public abstract void ComputeBounds(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, out float left, out float top, out float right, out float bottom);
    public abstract Vector4 Blend(Vector4 source, Vector4 destination);
}

[ElementKind(ApiLevel.Level2)]
internal interface IResourceResolver
{
    /// <summary>
    /// The three overloads differ only in how the second input is given: ProcessOptions, a path
    /// string or a Stream.
    /// </summary>
    Pipeline<ResourceLoader.Result, ResourceUri> Resolve(ResourceUri uri, ProcessOptions options);
    Pipeline<ResourceLoader.Result, ResourceUri> Resolve(ResourceUri uri, string path);
    Pipeline<ResourceLoader.Result, ResourceUri> Resolve(ResourceUri uri, Stream stream);
}

internal interface IKeyedSource
{
    KeyedEntry GetByKey(string key);
}

internal interface IWriterState
{
    WriterState GetState();
    void BeginWrite();
    void EndWrite();
    void SetEnabled(bool enabled);
}

/// <summary>
/// Every method returns ITextDrawing, so state changes and text output can be chained in one
/// expression. ShowTextWithFont has the same parameter list as the ShowText overload that takes a
/// font name and size. C# cannot overload on identical signatures, so it needs a name of its own.
/// </summary>
internal interface ITextDrawing : IGraphicsContext4
{
    ITextDrawing Clone();
    ITextDrawing Reverse();
    ITextDrawing Translate(double x, double y);
    ITextDrawing Scale(double x, double y);
    ITextDrawing Reset();
    ITextDrawing Transform(double a, double b, double c, double d, double e, double f);
    ITextDrawing ShowText(string text, double x, double y, Locator locator);
    ITextDrawing ShowText(string text, double x, double y);
    ITextDrawing ShowText(string text, double x, double y, Locator locator, double size);
    ITextDrawing ShowTextWithFont(string text, double x, double y, string fontName, double size);
    ITextDrawing ShowText(string text, double x, double y, string fontName, double size);
    ITextDrawing ShowText(string text, double x, double y, IPdfPage page, double size);
    ITextDrawing SetCharacterSpacing(double spacing);
    ITextDrawing SetWordSpacing(double spacing);
    ITextDrawing SetLeading(double leading);
    ITextDrawing SetHorizontalScale(double scale);
    ITextDrawing SetFont(string fontName, double size);
    ITextDrawing SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
    ITextDrawing SetRise(double rise);
}
