/// <summary>
/// Graphics state contract that offers update bracketing, a dirty check, save, restore, reset and
/// copying from another state. These work over a large set of get/set attributes: brush, pen, font,
/// transform, clip, stroke and fill styles, text format, gradient, pattern, effect, geometry, color
/// and layout values.
/// </summary>
internal interface IGraphicsState2
{
    void BeginUpdate();

    void EndUpdate();

    bool IsDirty();

    void Save();

    void Restore();

    void Reset();

    object GetUserData();

    void CopyFrom(IGraphicsState2 source);

    /// <summary>
    /// Brush and pen share the yfj type, and transform and mask share xbw, so the compiler will not
    /// catch a value assigned to the wrong one.
    /// </summary>
    yfj GetBrush();

    void SetBrush(yfj value);

    yfj GetPen();

    void SetPen(yfj value);

    grq GetFont();

    void SetFont(grq value);

    xbw GetTransform();

    void SetTransform(xbw value);

    xxj GetClip();

    void SetClip(xxj value);

    qmz GetStrokeStyle();

    void SetStrokeStyle(qmz value);

    float GetLineWidth();

    void SetLineWidth(float value);

    hnp GetFillStyle();

    void SetFillStyle(hnp value);

    float GetMiterLimit();

    void SetMiterLimit(float value);

    uyu GetTextFormat();

    void SetTextFormat(uyu value);

    int GetAlignment();

    void SetAlignment(int value);

    global::System.Drawing.PointF GetOffset();

    void SetOffset(global::System.Drawing.PointF value);

    mia GetGradient();

    void SetGradient(mia value);

    eyv GetPattern();

    void SetPattern(eyv value);

    int GetLevel();

    void SetLevel(int value);

    bool IsVisible();

    void SetVisible(bool value);

    global::System.Drawing.PointF GetScale();

    void SetScale(global::System.Drawing.PointF value);

    /// <summary>
    /// Resources map int keys to gby values, and as an IDictionary each key appears at most once.
    /// </summary>
    global::System.Collections.Generic.IDictionary<int, gby> GetResources();

    void SetResources(global::System.Collections.Generic.IDictionary<int, gby> value);

    snr GetLayer(int index);

    bool IsEnabled();

    void SetEnabled(bool value);

    int GetPriority();

    void SetPriority(int value);

    maz GetEffect();

    void SetEffect(maz value);

    void Apply();

    xbw GetMask();

    void SetMask(xbw value);

    AlignmentMode GetBorder();

    void SetBorder(AlignmentMode value);

    float GetWidth();

    void SetWidth(float value);

    global::System.Drawing.PointF GetOrigin();

    void SetOrigin(global::System.Drawing.PointF value);

    global::System.Drawing.PointF GetSize();

    void SetSize(global::System.Drawing.PointF value);

    tox GetColor();

    void SetColor(tox value);

    float GetHeight();

    void SetHeight(float value);

    oxa GetMargin();

    void SetMargin(oxa value);

    aju GetPadding();

    void SetPadding(aju value);

    global::System.Drawing.PointF GetCenter();

    /// <summary>
    /// GetCenter and IsClosed are readable only, because no setter is declared for either.
    /// </summary>
    bool IsClosed();

    /// <summary>
    /// SetFlags has no matching getter and takes a BitVector32, which is a struct, so the caller's
    /// value is passed as a copy.
    /// </summary>
    void SetFlags(global::System.Collections.Specialized.BitVector32 flags);

    void Translate(global::System.Drawing.PointF offset);

    wnk GetSpacing();

    void SetSpacing(wnk value);

    pt GetRotation();

    void SetRotation(pt value);

    /// <summary>
    /// Anchor, pivot and skew all use tqc, just as origin, size, scale and offset are all PointF,
    /// so the compiler sees these as interchangeable.
    /// </summary>
    tqc GetAnchor();

    void SetAnchor(tqc value);

    tqc GetPivot();
    void SetPivot(tqc value);
    tqc GetSkew();
    void SetSkew(tqc value);
}
