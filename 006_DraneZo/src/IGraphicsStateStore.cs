/// <summary>
/// Cloneable, disposable, listener-registering store of drawing state. It has getter/setter pairs
/// for path, blend mode, alpha, transform, clip, dash pattern and phase, line width, miter limit,
/// flatness, linked node and graphics context. Stroke and fill each get their own cursor and color
/// space, and flags and overprint are also settable. GetMatrix is read-only here. Restore takes no
/// arguments, so whatever state it reinstates is held inside the implementation.
/// </summary>
internal interface IGraphicsStateStore : IReusableCopy, IListenerRegistry, System.ICloneable, System.IDisposable
{
    IAffineMatrix GetMatrix();
    PathSegment GetPath();
    void SetPath(PathSegment path);
    BlendMode GetBlendMode();
    void SetBlendMode(BlendMode mode);
    double GetAlpha();
    void SetAlpha(double alpha);
    Transform2 GetTransform();
    void SetTransform(Transform2 transform);
    Shape2 GetClip();
    void SetClip(Shape2 clip);
    float[] GetDashPattern();
    void SetDashPattern(float[] pattern);
    float GetDashPhase();
    void SetDashPhase(float phase);
    float GetLineWidth();
    void SetLineWidth(float width);
    float GetMiterLimit();
    void SetMiterLimit(float limit);
    float GetFlatness();
    void SetFlatness(float flatness);
    ILinkedNode GetLink();
    void SetLink(ILinkedNode link);
    IGraphicsContext2 GetContext();
    void SetContext(IGraphicsContext2 context);
    IByteCursor GetStrokeCursor();
    void SetStrokeCursor(IByteCursor cursor);
    IByteCursor GetFillCursor();
    void SetFillCursor(IByteCursor cursor);
    IStateSet GetStrokeColorSpace();
    void SetStrokeColorSpace(IStateSet colorSpace);
    IStateSet GetFillColorSpace();
    void SetFillColorSpace(IStateSet colorSpace);
    IFlagSource GetFlags();
    void SetFlags(IFlagSource flags);
    bool GetOverprint();
    void SetOverprint(bool overprint);
    void Restore();
}
