/// <summary>
/// Disposable layout node contract that forms a tree through Parent, Children, Items, Owner,
/// Parent2 and Next links and carries many visual, state and transform properties. Most properties
/// are a getter method paired with a same-named single-argument setter overload. Some, such as
/// Fill, Margin, Padding, Legend and Source, have only a getter, so callers cannot change them
/// through this contract. Transform-style members return szq, afy or rek values, and Reset accepts
/// from zero to four arguments.
/// </summary>
internal interface IElementNode3 : System.IDisposable
{
    /// <summary>
    /// Kind and its setter overload use LayoutKit.ElementKind, just as Alignment further down uses
    /// LayoutKit.AlignmentKind.
    /// </summary>
    LayoutKit.ElementKind Kind();
    void Kind(LayoutKit.ElementKind value);
    IElementNode3 Parent();
    void Parent(IElementNode3 value);
    /// <summary>
    /// Children is read-only as an IEnumerable, whereas Items below exposes an IList whose setter
    /// takes a whole list in one call.
    /// </summary>
    System.Collections.Generic.IEnumerable<IElementNode3> Children();
    /// <summary>
    /// Opacity is nullable, so a node can report no opacity at all instead of a number.
    /// </summary>
    System.Nullable<float> Opacity();
    void Opacity(System.Nullable<float> value);
    LayoutLength Stroke();
    void Stroke(LayoutLength value);
    LayoutLength Fill();
    LayoutLength Shadow();
    LayoutLength Border();
    void Border(LayoutLength value);
    LayoutLength Header();
    void Header(LayoutLength value);
    LayoutLength Footer();
    void Footer(LayoutLength value);
    LayoutLength Margin();
    LayoutLength Padding();
    LayoutLength Content();
    void Content(LayoutLength value);
    LayoutKit.AlignmentKind Alignment();
    void Alignment(LayoutKit.AlignmentKind value);
    System.Collections.Generic.IList<IElementNode3> Items();
    void Items(System.Collections.Generic.IList<IElementNode3> value);
    LayoutLength Title();
    void Title(LayoutLength value);
    LayoutLength Caption();
    LayoutLength Note();
    /// <summary>
    /// Layout and Transform use CssStyleDeclaration, unlike the LayoutLength type used by most
    /// visual members.
    /// </summary>
    CssStyleDeclaration Layout();
    void Layout(CssStyleDeclaration value);
    CssStyleDeclaration Transform();
    void Transform(CssStyleDeclaration value);
    LayoutLength Clip();
    void Clip(LayoutLength value);
    int Level();
    void Level(int value);
    int Order();
    void Order(int value);
    /// <summary>
    /// Only some boolean flags have setters: for example IsBold has one, but IsItalic, IsHidden and
    /// IsVisible can only be read here.
    /// </summary>
    bool IsBold();
    void IsBold(bool value);
    bool IsItalic();
    bool IsUnderlined();
    bool IsStrikethrough();
    void IsStrikethrough(bool value);
    bool IsHidden();
    bool IsLocked();
    bool IsSelected();
    bool IsExpanded();
    void IsExpanded(bool value);
    bool IsRequired();
    void IsRequired(bool value);
    bool IsReadOnly();
    void IsReadOnly(bool value);
    bool IsVisible();
    bool IsEnabled();
    bool IsFocused();
    void IsFocused(bool value);
    bool IsDirty();
    bool IsSaved();
    bool IsPrinted();
    void IsPrinted(bool value);
    bool IsEmpty();
    bool IsValid();
    void IsValid(bool value);
    LayoutLength Shape();
    void Shape(LayoutLength value);
    LayoutLength Image();
    void Image(LayoutLength value);
    ItemMargins Tooltip();
    void Tooltip(ItemMargins value);
    gcj Cursor();
    void Cursor(gcj value);
    vul Theme();
    void Theme(vul value);
    vwk Scheme();
    void Scheme(vwk value);
    sgf Animation();
    void Animation(sgf value);
    LayoutLength Legend();
    LayoutLength Axis();
    void Axis(LayoutLength value);
    LayoutLength Grid();
    void Grid(LayoutLength value);
    LayoutLength Ticks();
    void Ticks(LayoutLength value);
    LayoutLength Labels();
    LayoutLength Series();
    void Series(LayoutLength value);
    LayoutLength Points();
    void Points(LayoutLength value);
    LayoutLength Markers();
    void Markers(LayoutLength value);
    LayoutLength Lines();
    void Lines(LayoutLength value);
    LayoutLength Bars();
    void Bars(LayoutLength value);
    LayoutLength Areas();
    LayoutLength Slices();
    LayoutLength Arrows();
    LayoutLength Labels2();
    void Labels2(LayoutLength value);
    LayoutLength Callout();
    void Callout(LayoutLength value);
    LayoutLength Tail();
    void Tail(LayoutLength value);
    LayoutLength Range();
    /// <summary>
    /// Extent returns a pair of strings, unlike the neighbouring Range, which returns a
    /// LayoutLength.
    /// </summary>
    System.Tuple<string, string> Extent();
    LayoutLength Step();
    void Step(LayoutLength value);
    LayoutLength Sequence();
    void Sequence(LayoutLength value);
    ILayoutContext Route();
    void Route(ILayoutContext value);
    LayoutLength Snap();
    void Snap(LayoutLength value);
    aamb Anchor();
    void Anchor(aamb value);
    string Description();
    void Description(string value);
    LayoutLength Badge();
    void Badge(LayoutLength value);
    bool IsCollapsed();
    void IsCollapsed(bool value);
    OverflowMode Start();
    void Start(OverflowMode value);
    OverflowMode End();
    void End(OverflowMode value);
    LayoutLength Background();
    void Background(LayoutLength value);
    LengthUnit Source();
    bool IsCached();
    void IsCached(bool value);
    /// <summary>
    /// Clone returns its result typed as the same IElementNode3 interface.
    /// </summary>
    IElementNode3 Clone();
    System.Type[] ChildTypes();
    void Reset();
    /// <summary>
    /// The Reset overloads build on one another: x first, then y, then two booleans, so each
    /// overload adds one argument to the previous one.
    /// </summary>
    void Reset(float x);
    void Reset(float x, float y);
    void Reset(float x, float y, bool first);
    void Reset(float x, float y, bool first, bool second);
    /// <summary>
    /// Scale, Translate, Skew and Rotate all use the szq type, while Matrix uses afy.
    /// </summary>
    szq Scale();
    void Scale(szq value);
    szq Translate();
    void Translate(szq value);
    szq Skew();
    void Skew(szq value);
    szq Rotate();
    void Rotate(szq value);
    afy Matrix();
    void Matrix(afy value);
    rek Compose(LayoutLength first, LayoutLength second, LayoutLength third, LayoutLength fourth);
    /// <summary>
    /// This Scale overload is separate from the szq getter above: it takes a float factor and
    /// returns rek, like Compose, Invert, Normalize and Identity.
    /// </summary>
    rek Scale(float factor);
    rek Invert();
    rek Normalize();
    rek Identity();
    /// <summary>
    /// Outline uses IMatrix2D, the same type used by the Outline members of IShapeStyle2.
    /// </summary>
    IMatrix2D Outline();
    void Outline(IMatrix2D value);
    LayoutLength Glow();
    void Glow(LayoutLength value);
    LayoutLength Reflection();
    void Reflection(LayoutLength value);
    LayoutLength Blur();
    void Blur(LayoutLength value);
    LayoutLength Emboss();
    void Emboss(LayoutLength value);
    LayoutLength Soften();
    void Soften(LayoutLength value);
    LayoutLength Sharpen();
    void Sharpen(LayoutLength value);
    LayoutLength Tint();
    void Tint(LayoutLength value);
    bool IsTransparent();
    void IsTransparent(bool value);
    /// <summary>
    /// Brightness, Saturation and Gamma are plain floats, while Contrast, which sits between them,
    /// is a LayoutLength.
    /// </summary>
    float Brightness();
    void Brightness(float value);
    LayoutLength Contrast();
    void Contrast(LayoutLength value);
    float Saturation();
    void Saturation(float value);
    float Gamma();
    void Gamma(float value);
    /// <summary>
    /// Groups maps string keys to lists of ints, and its setter takes a whole dictionary rather
    /// than single entries.
    /// </summary>
    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> Groups();
    void Groups(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> value);
    IElementNode3 Parent2();
    void Parent2(IElementNode3 value);
    IElementNode3 Owner();
    void Owner(IElementNode3 value);
    /// <summary>
    /// Bounds is a nullable RectangleF, so a node may have no bounds; Span below is a pair of
    /// floats.
    /// </summary>
    System.Nullable<System.Drawing.RectangleF> Bounds();
    void Bounds(System.Nullable<System.Drawing.RectangleF> value);
    System.Tuple<float, float> Span();
    void Span(System.Tuple<float, float> value);
    /// <summary>
    /// Next and its setter link a node to another IElementNode3, separately from the Parent,
    /// Parent2 and Owner links.
    /// </summary>
    IElementNode3 Next();
    void Next(IElementNode3 value);
}
