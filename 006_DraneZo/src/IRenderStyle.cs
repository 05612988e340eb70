/// <summary>
/// Disposable rendering style that links into a tree and a chain: parent, children, items, next,
/// previous, owner and root are all IRenderStyle. Most values come as getter and setter pairs. A
/// few have only a getter, such as computed fill, shadow, glow, padding and the enabled, locked,
/// selected and focused flags, and stroke has only a setter. Opacity and clip rectangle are
/// nullable, so they may hold null. Apply has five overloads that add x, y, a relative flag and a
/// force flag in turn. Compose, Uniform, Identity, Invert and Clone all return tqp.
/// </summary>
internal interface IRenderStyle : System.IDisposable
{
    TreeBase.eyn GetLayout();
    void SetLayout(TreeBase.eyn value);
    IRenderStyle GetParent();
    void SetParent(IRenderStyle value);
    System.Collections.Generic.IEnumerable<IRenderStyle> GetChildren();
    System.Nullable<float> GetOpacity();
    void SetOpacity(System.Nullable<float> value);
    Marker2 GetFill();
    void SetFill(Marker2 value);
    Marker2 GetComputedFill();
    Marker2 GetShadow();
    Marker2 GetGlow();
    void SetStroke(Marker2 value);
    Marker2 GetBorder();
    void SetBorder(Marker2 value);
    Marker2 GetMargin();
    void SetMargin(Marker2 value);
    Marker2 GetPadding();
    Marker2 GetOutline();
    Marker2 GetGradient();
    void SetGradient(Marker2 value);
    TreeBase.NodeList GetSpacing();
    void SetSpacing(TreeBase.NodeList value);
    System.Collections.Generic.IList<IRenderStyle> GetItems();
    void SetItems(System.Collections.Generic.IList<IRenderStyle> value);
    Marker2 GetBackground();
    void SetBackground(Marker2 value);
    Marker2 GetForeground();
    Marker2 GetCursor();
    CssStyleDeclaration GetDecoration();
    void SetDecoration(CssStyleDeclaration value);
    CssStyleDeclaration GetOrnament();
    void SetOrnament(CssStyleDeclaration value);
    Marker2 GetHighlight();
    void SetHighlight(Marker2 value);
    int GetRank();
    void SetRank(int value);
    int GetWeight();
    void SetWeight(int value);
    bool GetVisible();
    void SetVisible(bool value);
    bool GetEnabled();
    bool GetLocked();
    bool GetHidden();
    void SetHidden(bool value);
    bool GetSelected();
    bool GetFocused();
    bool GetChecked();
    bool GetExpanded();
    void SetExpanded(bool value);
    bool GetPinned();
    void SetPinned(bool value);
    bool GetDirty();
    void SetDirty(bool value);
    bool GetClosed();
    bool GetOpen();
    bool GetActive();
    void SetActive(bool value);
    bool GetBold();
    bool GetItalic();
    bool GetUnderline();
    void SetUnderline(bool value);
    bool GetStrikethrough();
    bool GetWrapped();
    void SetWrapped(bool value);
    Marker2 GetInset();
    void SetInset(Marker2 value);
    Marker2 GetOffset();
    void SetOffset(Marker2 value);
    ColumnSet GetAnimation();
    void SetAnimation(ColumnSet value);
    qxo GetTransition();
    void SetTransition(qxo value);
    TableOptions2 GetFilter();
    void SetFilter(TableOptions2 value);
    nvb GetEffect();
    void SetEffect(nvb value);
    wob GetMask();
    void SetMask(wob value);
    Marker2 GetClip2();
    Marker2 GetCrop();
    void SetCrop(Marker2 value);
    Marker2 GetScale();
    void SetScale(Marker2 value);
    Marker2 GetRotation();
    void SetRotation(Marker2 value);
    Marker2 GetSkew();
    Marker2 GetTranslation();
    void SetTranslation(Marker2 value);
    Marker2 GetOrigin();
    void SetOrigin(Marker2 value);
    Marker2 GetPivot();
    void SetPivot(Marker2 value);
    Marker2 GetAnchor();
    void SetAnchor(Marker2 value);
    Marker2 GetCorner();
    void SetCorner(Marker2 value);
    Marker2 GetEdge();
    Marker2 GetRidge();
    Marker2 GetGroove();
    Marker2 GetDash();
    void SetDash(Marker2 value);
    Marker2 GetCap();
    void SetCap(Marker2 value);
    Marker2 GetJoin();
    void SetJoin(Marker2 value);
    Marker2 GetTint();
    System.Tuple<string, string> GetQualifiedName();
    Marker2 GetHint();
    void SetHint(Marker2 value);
    Marker2 GetCaption();
    void SetCaption(Marker2 value);
    Locator GetTheme();
    void SetTheme(Locator value);
    Marker2 GetMarker();
    void SetMarker(Marker2 value);
    Worksheet GetScript();
    void SetScript(Worksheet value);
    string GetIdentifier();
    void SetIdentifier(string value);
    Marker2 GetTag();
    void SetTag(Marker2 value);
    bool GetReversed();
    void SetReversed(bool value);
    OverflowMode GetGap();
    void SetGap(OverflowMode value);
    OverflowMode GetLeading();
    void SetLeading(OverflowMode value);
    Marker2 GetTrailing();
    void SetTrailing(Marker2 value);
    ItemKind GetSizing();
    bool GetExpandable();
    void SetExpandable(bool value);
    IRenderStyle GetOwner();
    System.Type[] GetKnownTypes();
    void Apply();
    void Apply(float x);
    void Apply(float x, float y);
    void Apply(float x, float y, bool relative);
    void Apply(float x, float y, bool relative, bool force);
    Dimension GetHeader();
    void SetHeader(Dimension value);
    Dimension GetFooter();
    void SetFooter(Dimension value);
    Dimension GetLeft();
    void SetLeft(Dimension value);
    Dimension GetRight();
    void SetRight(Dimension value);
    pxx GetContent();
    void SetContent(pxx value);
    tqp Compose(Marker2 top, Marker2 right, Marker2 bottom, Marker2 left);
    tqp Uniform(float value);
    tqp Identity();
    tqp Invert();
    tqp Clone();
    IMatrix2 GetPalette();
    void SetPalette(IMatrix2 value);
    Marker2 GetAccent();
    void SetAccent(Marker2 value);
    Marker2 GetShade();
    void SetShade(Marker2 value);
    Marker2 GetBase();
    void SetBase(Marker2 value);
    Marker2 GetSurface();
    void SetSurface(Marker2 value);
    Marker2 GetOverlay();
    void SetOverlay(Marker2 value);
    Marker2 GetDivider();
    void SetDivider(Marker2 value);
    Marker2 GetIndicator();
    void SetIndicator(Marker2 value);
    bool GetClipped();
    void SetClipped(bool value);
    float GetAlpha();
    void SetAlpha(float value);
    Marker2 GetMatte();
    void SetMatte(Marker2 value);
    float GetRatio();
    void SetRatio(float value);
    float GetThreshold();
    void SetThreshold(float value);
    System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> GetLookup();
    void SetLookup(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>> value);
    IRenderStyle GetNext();
    void SetNext(IRenderStyle value);
    IRenderStyle GetPrevious();
    void SetPrevious(IRenderStyle value);
    System.Nullable<System.Drawing.RectangleF> GetClipRect();
    void SetClipRect(System.Nullable<System.Drawing.RectangleF> value);
    System.Tuple<float, float> GetSize();
    void SetSize(System.Tuple<float, float> value);
    IRenderStyle GetRoot();
    void SetRoot(IRenderStyle value);
}
