/*
 * Declares script-facing DOM contracts for a 2D canvas context, a CSS style declaration, a
 * protocol registry and an anchor. It also declares style, node, lookup and evaluator interfaces
 * and three small enums. Each DomName attribute pairs a C# member with a script-side name. Several
 * overloads share one name, so on the script side there is one function such as drawImage, and the
 * overload is chosen by argument count and types.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface ICharacterMap
{
    uint[] GetCodePoints();

    IDictionary<int, string> GetNames();
}

/// <summary>
/// The framework ComVisible is written out in full because a second attribute called ComVisible,
/// taking a CompatibilityLevel, is applied too.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Level1)]
internal interface ICanvasContext2D : IContextState, ICanvasPath
{
    [DomName("canvas")]
    CanvasElement Canvas2 { get; }

    [DomName("save")]
    void Save();

    [DomName("restore")]
    void Restore();

    [DomName("scale")]
    void Scale(double x, double y);

    [DomName("rotate")]
    void Rotate(double angle);

    [DomName("translate")]
    void Translate(double x, double y);

    /// <summary>
    /// Under the canvas standard this multiplies the current matrix, while SetTransform first
    /// resets it to identity. Example: after Translate(5, 5), Transform(1, 0, 0, 1, 10, 20) yields
    /// a net offset of 15, 25. SetTransform with the same arguments yields 10, 20.
    /// </summary>
    [DomName("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);

    [DomName("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);

    [DomName("resetTransform")]
    void ResetTransform();

    /// <summary>
    /// The canvas standard keeps alpha in 0 to 1 and ignores values outside that range.
    /// </summary>
    [DomName("globalAlpha")]
    double GlobalAlpha2 { get; set; }

    [DomName("globalCompositeOperation")]
    string GlobalCompositeOperation2 { get; set; }

    [DomName("strokeStyle")]
    object StrokeStyle2 { get; set; }

    [DomName("fillStyle")]
    object FillStyle2 { get; set; }

    [DomName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled2 { get; set; }

    [DomName("createLinearGradient")]
    IGradient CreateLinearGradient(double x0, double y0, double x1, double y1);

    /// <summary>
    /// Blends from the circle at (x0, y0) with radius r0 to the circle at (x1, y1) with radius r1.
    /// </summary>
    [DomName("createRadialGradient")]
    IGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

    /// <summary>
    /// Under the canvas standard the repetition string is repeat, repeat-x, repeat-y or no-repeat.
    /// </summary>
    [DomName("createPattern")]
    IContext2D CreatePattern(ImageElement3 image, string repetition);

    [DomName("createPattern")]
    IContext2D CreatePattern(CanvasElement canvas, string repetition);

    [DomName("shadowOffsetX")]
    double ShadowOffsetX2 { get; set; }

    [DomName("shadowOffsetY")]
    double ShadowOffsetY2 { get; set; }

    [DomName("shadowBlur")]
    double ShadowBlur2 { get; set; }

    [DomName("shadowColor")]
    string ShadowColor2 { get; set; }

    [DomName("clearRect")]
    void ClearRect(double x, double y, double width, double height);

    [DomName("fillRect")]
    void FillRect(double x, double y, double width, double height);

    [DomName("strokeRect")]
    void StrokeRect(double x, double y, double width, double height);

    [DomName("beginPath")]
    void BeginPath();

    [DomName("fill")]
    void Fill();

    /// <summary>
    /// With two nested squares drawn in the same direction, the nonzero rule fills both. The
    /// evenodd rule leaves the inner one as a hole.
    /// </summary>
    [DomName("fill")]
    void Fill(FillRule fillRule);

    [DomName("fill")]
    void Fill(Path2D path);

    [DomName("fill")]
    void Fill(Path2D path, FillRule fillRule);

    [DomName("stroke")]
    void Clip();

    [DomName("stroke")]
    void Clip(Path2D path);

    [DomName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(Element2 element);

    [DomName("clip")]
    void Stroke();

    [DomName("clip")]
    void Stroke(FillRule fillRule);

    [DomName("clip")]
    void Stroke(Path2D path, FillRule fillRule);

    [DomName("isPointInPath")]
    bool IsPointInPath(double x, double y);

    [DomName("isPointInPath")]
    bool IsPointInPath(double x, double y, FillRule fillRule);

    [DomName("isPointInPath")]
    bool IsPointInPath(Path2D path, double x, double y);

    [DomName("isPointInPath")]
    bool IsPointInPath(Path2D path, double x, double y, FillRule fillRule);

    [DomName("isPointInStroke")]
    bool IsPointInStroke(double x, double y);

    bool IsPointInStroke(Path2D path, double x, double y);

    [DomName("fillText")]
    void FillText(string text, double x, double y);

    /// <summary>
    /// Under the canvas standard, text wider than maxWidth is squeezed horizontally to fit.
    /// </summary>
    [DomName("fillText")]
    void FillText(string text, double x, double y, double maxWidth);

    [DomName("strokeText")]
    void StrokeText(string text, double x, double y);

    [DomName("strokeText")]
    void StrokeText(string text, double x, double y, double? maxWidth);

    [DomName("measureText")]
    TextMetrics MeasureText(string text);

    [DomName("drawImage")]
    void DrawImage(ImageElement3 image, double dx, double dy);

    [DomName("drawImage")]
    void DrawImage(CanvasElement canvas, double dx, double dy);

    [DomName("drawImage")]
    void DrawImage(ImageElement3 image, double dx, double dy, double dw, double dh);

    [DomName("drawImage")]
    void DrawImage(CanvasElement canvas, double dx, double dy, double dw, double dh);

    /// <summary>
    /// Copies the source rectangle (sx, sy, sw, sh) into the destination rectangle (dx, dy, dw,
    /// dh), scaling as needed. Example: sw 100 and dw 50 halve the width.
    /// </summary>
    [DomName("drawImage")]
    void DrawImage(ImageElement3 image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    [DomName("drawImage")]
    void DrawImage(CanvasElement canvas, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    void SetContextAttributes(Dictionary<string, string> attributes);

    [DomName("removeHitRegion")]
    void RemoveHitRegion(string id);

    [DomName("clearHitRegions")]
    void ClearHitRegions();

    [DomName("createImageData")]
    ImageData CreateImageData(double width, double height);

    [DomName("createImageData")]
    ImageData CreateImageData(ImageData imageData);

    /// <summary>
    /// Canvas image data holds four RGBA bytes per pixel, so a 10 by 5 region is 200 bytes.
    /// </summary>
    [DomName("getImageData")]
    ImageData GetImageData(double x, double y, double width, double height);

    [DomName("putImageData")]
    void PutImageData(ImageData imageData, double dx, double dy);

    /// <summary>
    /// Only the dirty rectangle of imageData is written, placed at dx + dirtyX, dy + dirtyY.
    /// </summary>
    [DomName("putImageData")]
    void PutImageData(ImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}

[Export]
[ObsoleteMarker]
internal interface IProtocolRegistry
{
    [DomName("registerProtocolHandler")]
    void RegisterProtocolHandler(string scheme, string url);

    [DomName("unregisterProtocolHandler")]
    void UnregisterProtocolHandler(string scheme, string url);
}

[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Level3)]
internal interface IAnchorElement
{
    [DomName("href")]
    StyleValue Href2 { get; }
}

/// <summary>
/// Enumeration yields property names. Length2 and the int indexer give positional access that
/// matches item(index) on the script side.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSStyleDeclaration")]
[ComVisible(CompatibilityLevel.Level3)]
internal interface ICssStyleDeclaration : IEnumerable<string>, IEnumerable, IStyleContainer2
{
    [DomName("cssText")]
    string CssText { get; set; }

    [DomName("getPropertyValue")]
    string GetPropertyValue(string propertyName);

    [DomName("getPropertyCSSValue")]
    Element3 GetPropertyCSSValue(string propertyName);

    [DomName("removeProperty")]
    string RemoveProperty(string propertyName);

    [DomName("getPropertyPriority")]
    string GetPropertyPriority(string propertyName);

    [DomName("setProperty")]
    void SetProperty(string propertyName, string value);

    /// <summary>
    /// In CSS the priority string is important or empty.
    /// </summary>
    [DomName("setProperty")]
    void SetProperty(string propertyName, string value, string priority);

    [DomName("length")]
    int Length2 { get; }

    [IndexerName("Item")]
    [DomName("item")]
    string this[int index] { get; }

    /// <summary>
    /// Under CSSOM, a declaration that comes from a style attribute has no parent rule, so this can
    /// be null.
    /// </summary>
    [DomName("parentRule")]
    [NullableHint]
    ICssRule ParentRule2 { get; }
}

internal interface ISerializer
{
    /// <summary>
    /// Each target, whether sheet, rule list, single rule or element, has a pair of overloads: with
    /// and without IFontSettings2.
    /// </summary>
    void Write(ICssStyleSheet styleSheet, System.IO.TextWriter writer);

    void Write(ICssStyleSheet styleSheet, System.IO.TextWriter writer, IFontSettings2 settings);

    void Write(ICssRuleList rules, System.IO.TextWriter writer);

    void Write(ICssRuleList rules, System.IO.TextWriter writer, IFontSettings2 settings);

    void Write(ICssRule rule, System.IO.TextWriter writer);

    void Write(ICssRule rule, System.IO.TextWriter writer, IFontSettings2 settings);

    void WriteElement(Element2 element, NodeFilter filter, System.IO.TextWriter writer);

    void WriteElement(Element2 element, NodeFilter filter, System.IO.TextWriter writer, IFontSettings2 settings);
}

/// <summary>
/// Lookup, set, contains, add and remove each come in a string form and an INamedItem form. Query
/// accepts the path either as an array or as any IEnumerable&lt;string&gt;.
/// </summary>
internal interface IStyleMap : IDomElement, IObjectNode, IEnumerable<KeyValuePair<string, IDomElement>>, IEnumerable
{
    ICollection<IDomElement> GetValues();

    Dictionary<string, IDomElement>.KeyCollection GetKeys();

    bool IsReadOnly();

    INamedItemCollection GetParent();

    IDomElement GetItem(string name);

    IDomElement GetItem(INamedItem name);

    IDomElement GetItem(INamedItem name, IDomElement defaultValue, bool create);

    IDomElement GetItem(string name, IDomElement defaultValue, bool create);

    void SetItem(string name, IDomElement value);

    void SetItem(INamedItem name, IDomElement value);

    bool Contains(string name);

    bool Contains(INamedItem name);

    void Add(INamedItem name, IDomElement value);

    void Add(string name, IDomElement value);

    void Remove(string name);

    void Remove(INamedItem name);

    IDomElement Query(string[] path);

    IDomElement Query(IEnumerable<string> path);

    List<List<string>> GetGroups(string name);
}

internal interface IDocumentNode3 : IActivatable, IDomElement, IObjectNode
{
    AnnotationsDictionary GetLayout();

    SelectionRange GetSelection();

    ViewState GetView();
}

internal interface IBranchNode : IItemList3, IDomElement, IEnumerable<IDomElement>, IEnumerable, IObjectNode
{
    IDocumentNode3 GetNode();

    ContentFragment GetContent();
}

internal interface IStyleStore
{
    void Apply(IStyleSource2 source, bool important);

    void Add(IStyleSource2 source);

    void Remove(IStyleSource2 source);

    void Clear();
}

internal interface IElementLookup
{
    IRuleHandler GetAt(ElementKey key, int index);
}

internal interface IRuleSet
{
    [ReturnsNew(true)]
    void Apply(MetadataWriter writer, IDictionary<string, RuleValue> source, IDictionary<string, RuleValue> target);
}

internal interface IEvaluator : IFrameSource
{
    object GetItem2(int index);

    object GetValue();

    EvaluationContext GetContext();

    IValueAccessor GetCursor();

    void SetVisible(bool visible);

    object GetAt(int index);

    string Format(object value, object format);

    void Fill(object target, int start, int count, object value);
}

/// <summary>
/// Pending is 0, so default(PromiseState) is Pending.
/// </summary>
internal enum PromiseState
{
    Pending = 0,
    Fulfilled = 1,
    Rejected = 2,
}

/// <summary>
/// Not marked [Flags], yet the values line up bitwise: AsyncGenerator (3) equals Async (1) OR
/// Generator (2).
/// </summary>
internal enum FunctionKind
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3,
}

/// <summary>
/// Init is 0, so an unset StackOperation reads as Init.
/// </summary>
internal enum StackOperation
{
    Init = 0,
    Current = 1,
    Set = 2,
    Push = 3,
    Pop = 4,
}

internal delegate Expression ArgumentHandler(string name, Expression target, Expression[] arguments);
