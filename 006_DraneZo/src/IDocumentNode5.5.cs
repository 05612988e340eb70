/// <summary>
/// Disposable node contract that joins tree structure to a large set of appearance settings. The
/// structure is exposed through a zlv.zlw kind, a parent, a sequence and a list of children, first
/// and last child, next sibling and root, all typed as IDocumentNode5. The appearance side covers
/// many QuadPoint colors, style flags, font and style declarations, sizes, padding, a matrix,
/// clipping, and stroke settings such as caps, joins, dashes, miter limit and fill rule. Settings
/// are written as Get/Is and Set method pairs, and some have only a getter.
/// </summary>
internal interface IDocumentNode5 : global::System.IDisposable
{
    zlv.zlw GetKind();

    void SetKind(zlv.zlw value);

    /// <summary>
    /// The parent, first-child, last-child and next-sibling links each have their own setter, so
    /// relinking a node means setting every link that changes.
    /// </summary>
    IDocumentNode5 GetParent();

    void SetParent(IDocumentNode5 value);

    /// <summary>
    /// GetNodes gives callers only an enumerable sequence, while GetChildren further down returns
    /// an IList that SetChildren can replace as a whole.
    /// </summary>
    global::System.Collections.Generic.IEnumerable<IDocumentNode5> GetNodes();

    /// <summary>
    /// Nullable, so a node can report no opacity at all, which is distinct from any float value,
    /// including 0.
    /// </summary>
    global::System.Nullable<float> GetOpacity();

    void SetOpacity(global::System.Nullable<float> value);

    /// <summary>
    /// Some colors are readable only because no setter is declared, such as stroke, text, active,
    /// focus, grid, axis, cell, left, inner, outer and mid.
    /// </summary>
    QuadPoint GetFillColor();

    void SetFillColor(QuadPoint value);

    QuadPoint GetStrokeColor();

    QuadPoint GetTextColor();

    QuadPoint GetBackColor();

    void SetBackColor(QuadPoint value);

    QuadPoint GetBorderColor();

    void SetBorderColor(QuadPoint value);

    QuadPoint GetShadowColor();

    void SetShadowColor(QuadPoint value);

    QuadPoint GetActiveColor();

    QuadPoint GetFocusColor();

    QuadPoint GetSelectionColor();

    void SetSelectionColor(QuadPoint value);

    zlv.zly GetAlignment();

    void SetAlignment(zlv.zly value);

    global::System.Collections.Generic.IList<IDocumentNode5> GetChildren();

    void SetChildren(global::System.Collections.Generic.IList<IDocumentNode5> value);

    QuadPoint GetLineColor();

    void SetLineColor(QuadPoint value);

    QuadPoint GetGridColor();

    QuadPoint GetAxisColor();

    CssStyleDeclaration GetFont();

    void SetFont(CssStyleDeclaration value);

    CssStyleDeclaration GetStyle();

    void SetStyle(CssStyleDeclaration value);

    QuadPoint GetMarkerColor();

    void SetMarkerColor(QuadPoint value);

    int GetWidth();

    void SetWidth(int value);

    int GetHeight();

    void SetHeight(int value);

    /// <summary>
    /// Some flags are readable only: locked, selected, italic, underlined, strikethrough, dashed,
    /// filled, shadowed, highlighted and read-only. The others pair with a setter.
    /// </summary>
    bool IsVisible();

    void SetVisible(bool value);

    bool IsLocked();

    bool IsSelected();

    bool IsExpanded();

    void SetExpanded(bool value);

    bool IsBold();

    bool IsItalic();

    bool IsUnderlined();

    bool IsStrikethrough();

    void SetBold(bool value);

    bool IsRounded();

    void SetRounded(bool value);

    bool IsDashed();

    bool IsFilled();

    bool IsStroked();

    void SetStroked(bool value);

    bool IsShadowed();

    bool IsHighlighted();

    bool IsFocused();

    void SetFocused(bool value);

    bool IsReadOnly();

    bool IsRequired();

    void SetRequired(bool value);

    QuadPoint GetTopColor();

    void SetTopColor(QuadPoint value);

    QuadPoint GetBottomColor();

    void SetBottomColor(QuadPoint value);

    kuh GetBorderStyle();
    void SetBorderStyle(kuh value);
    net GetPageSize();
    void SetPageSize(net value);
    eht GetTransform();
    void SetTransform(eht value);
    iul GetClip();
    void SetClip(iul value);
    QuadPoint GetLeftColor();

    QuadPoint GetRightColor();

    void SetRightColor(QuadPoint value);

    QuadPoint GetHeaderColor();

    void SetHeaderColor(QuadPoint value);

    QuadPoint GetFooterColor();

    void SetFooterColor(QuadPoint value);

    QuadPoint GetCellColor();

    QuadPoint GetRowColor();

    void SetRowColor(QuadPoint value);

    QuadPoint GetColumnColor();

    void SetColumnColor(QuadPoint value);

    QuadPoint GetSeparatorColor();

    void SetSeparatorColor(QuadPoint value);

    QuadPoint GetGlowColor();

    void SetGlowColor(QuadPoint value);

    QuadPoint GetOutlineColor();

    void SetOutlineColor(QuadPoint value);
    QuadPoint GetInnerColor();
    QuadPoint GetOuterColor();
    QuadPoint GetMidColor();
    QuadPoint GetAccentColor();
    void SetAccentColor(QuadPoint value);

    QuadPoint GetPrimaryColor();
    void SetPrimaryColor(QuadPoint value);

    QuadPoint GetSecondaryColor();

    void SetSecondaryColor(QuadPoint value);

    QuadPoint GetNameAndValue();

    global::System.Tuple<string, string> GetNameValuePair();

    QuadPoint GetDisplayColor();
    void SetDisplayColor(QuadPoint value);

    QuadPoint GetHoverColor();

    void SetHoverColor(QuadPoint value);

    aov GetBorderWidthInfo();

    void SetBorderWidthInfo(aov value);

    QuadPoint GetPressedColor();

    void SetPressedColor(QuadPoint value);

    mhw GetPadding();

    void SetPadding(mhw value);

    string GetName();

    void SetName(string value);

    QuadPoint GetTitleColor();

    void SetTitleColor(QuadPoint value);

    bool IsMultiline();

    void SetMultiline(bool value);

    /// <summary>
    /// Border dash and line dash share the egy type, which is separate from the yhb value returned
    /// by GetDash.
    /// </summary>
    egy GetBorderDash();

    void SetBorderDash(egy value);

    egy GetLineDash();

    void SetLineDash(egy value);

    QuadPoint GetHighlightTextColor();

    void SetHighlightTextColor(QuadPoint value);

    vqq GetLayers();

    bool IsTransparent();

    void SetTransparent(bool value);

    IDocumentNode5 GetRoot();

    global::System.Type[] GetSupportedTypes();

    /// <summary>
    /// Reset has five overloads, each adding one argument to the previous form: a float, then a
    /// second float, then one bool flag, then a second bool flag.
    /// </summary>
    void Reset();

    void Reset(float first);
    void Reset(float first, float second);
    void Reset(float first, float second, bool firstFlag);
    void Reset(float first, float second, bool firstFlag, bool secondFlag);

    /// <summary>
    /// Start cap, end cap, join and dash all share the yhb type, so a value meant for one can be
    /// passed to another without a compile error.
    /// </summary>
    yhb GetStartCap();

    void SetStartCap(yhb value);

    yhb GetEndCap();

    void SetEndCap(yhb value);

    yhb GetJoin();

    void SetJoin(yhb value);

    yhb GetDash();

    void SetDash(yhb value);

    asa GetFillRule();

    void SetFillRule(asa value);

    /// <summary>
    /// Five factories return a ghf: one built from four QuadPoints, one from a scale factor, and
    /// three taking no arguments, named identity, inverse and copy.
    /// </summary>
    ghf CreateGradient(QuadPoint first, QuadPoint second, QuadPoint third, QuadPoint fourth);

    ghf CreateScaled(float factor);

    ghf CreateIdentity();

    ghf CreateInverse();

    ghf CreateCopy();

    IMatrixTransform GetMatrix();

    void SetMatrix(IMatrixTransform value);

    QuadPoint GetShapeColor();

    void SetShapeColor(QuadPoint value);

    QuadPoint GetFormColor();

    void SetFormColor(QuadPoint value);

    QuadPoint GetSelectedColor();

    void SetSelectedColor(QuadPoint value);

    QuadPoint GetDisabledColor();

    void SetDisabledColor(QuadPoint value);

    QuadPoint GetHoverTextColor();

    void SetHoverTextColor(QuadPoint value);

    bool IsAntiAliased();

    void SetAntiAliased(bool value);

    float GetLineSpacing();

    void SetLineSpacing(float value);

    QuadPoint GetBackgroundColor();

    void SetBackgroundColor(QuadPoint value);

    float GetMiterLimit();

    void SetMiterLimit(float value);

    float GetDashOffset();

    void SetDashOffset(float value);

    /// <summary>
    /// Maps each string name to a list of ints. Since the map is a Dictionary, each name can appear
    /// only once as a key.
    /// </summary>
    global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.List<int>> GetNamedGroups();

    void SetNamedGroups(global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.List<int>> value);

    IDocumentNode5 GetFirstChild();

    void SetFirstChild(IDocumentNode5 value);

    IDocumentNode5 GetLastChild();

    void SetLastChild(IDocumentNode5 value);

    /// <summary>
    /// Nullable like opacity, which lets a node carry no clip bounds at all.
    /// </summary>
    global::System.Nullable<global::System.Drawing.RectangleF> GetClipBounds();

    void SetClipBounds(global::System.Nullable<global::System.Drawing.RectangleF> value);

    /// <summary>
    /// The float pair is a System.Tuple, whose items cannot be changed after construction. Changing
    /// the offset therefore means passing a new tuple to SetOffsetPair.
    /// </summary>
    global::System.Tuple<float, float> GetOffsetPair();

    void SetOffsetPair(global::System.Tuple<float, float> value);

    IDocumentNode5 GetNext();

    void SetNext(IDocumentNode5 value);
}
