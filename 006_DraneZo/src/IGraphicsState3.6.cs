/// <summary>
/// A mutable drawing state with Begin, End, Reset, Apply, Clear and Rebuild operations and many
/// get/set pairs for brush, pen, font, clip, mask, matrix, opacity, geometry points and linked
/// states.
/// </summary>
internal interface IGraphicsState3 {
    void Begin();
    void End();
    bool IsEnabled();
    void Reset();
    void Apply();
    void Clear();
    object GetContext();
    /// <summary>
    /// SetContext takes an IGraphicsState3, but GetContext returns a plain object, so callers must
    /// cast what they read back.
    /// </summary>
    void SetContext(IGraphicsState3 context);
    kvv GetBrush();
    void SetBrush(kvv brush);
    kvv GetPen();
    void SetPen(kvv pen);
    wls GetFont();
    void SetFont(wls font);
    byz GetClip();
    void SetClip(byz clip);
    xey GetMatrix();
    void SetMatrix(xey matrix);
    yeg GetStyle();
    void SetStyle(yeg style);
    float GetOpacity();
    void SetOpacity(float opacity);
    btt GetBlendMode();
    void SetBlendMode(btt blendMode);
    float GetLineWidth();
    void SetLineWidth(float lineWidth);
    rkq GetShadow();
    void SetShadow(rkq shadow);
    /// <summary>
    /// Rotation is an int and is separate from Angle, which is a float, so setting one does not go
    /// through the other's type.
    /// </summary>
    int GetRotation();
    void SetRotation(int rotation);
    System.Drawing.PointF GetOrigin();
    void SetOrigin(System.Drawing.PointF origin);
    dej GetDash();
    void SetDash(dej dash);
    edm GetCap();
    void SetCap(edm cap);
    int GetIndex();
    void SetIndex(int index);
    bool GetVisible();
    void SetVisible(bool visible);
    System.Drawing.PointF GetPosition();
    void SetPosition(System.Drawing.PointF position);
    System.Collections.Generic.IDictionary<int, zjg> GetEntries();
    void SetEntries(System.Collections.Generic.IDictionary<int, zjg> entries);
    /// <summary>
    /// GetEntry returns aue, not the zjg value type that the Entries map holds.
    /// </summary>
    aue GetEntry(int index);
    bool GetEnabled();
    void SetEnabled(bool enabled);
    int GetCount();
    void SetCount(int count);
    fqr GetFill();
    void SetFill(fqr fill);
    void Rebuild();
    byz GetMask();
    void SetMask(byz mask);
    FilterResult GetPath();
    void SetPath(FilterResult path);
    float GetScale();
    void SetScale(float scale);
    System.Drawing.PointF GetCenter();
    void SetCenter(System.Drawing.PointF center);
    System.Drawing.PointF GetOffset();
    void SetOffset(System.Drawing.PointF offset);
    qll GetEffect();
    void SetEffect(qll effect);
    float GetAngle();
    void SetAngle(float angle);
    rgm GetLayer();
    void SetLayer(rgm layer);
    ocj GetFlags();
    void SetFlags(ocj flags);
    System.Drawing.PointF GetAnchor();
    /// <summary>
    /// GetDirty has no setter and SetBits has no getter in this interface, while the Anchor getter
    /// and setter sit on either side of them.
    /// </summary>
    bool GetDirty();
    void SetBits(System.Collections.Specialized.BitVector32 bits);
    void SetAnchor(System.Drawing.PointF anchor);
    hmx GetTransformState();
    void SetTransformState(hmx state);
    slz GetCache();
    void SetCache(slz cache);
    /// <summary>
    /// Target, Source and ParentTarget are three separate seh slots, and each has its own getter
    /// and setter.
    /// </summary>
    seh GetTarget();
    void SetTarget(seh target);
    seh GetSource();
    void SetSource(seh source);
    seh GetParentTarget();
    void SetParentTarget(seh target);
}
