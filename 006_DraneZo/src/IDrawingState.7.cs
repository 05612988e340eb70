/// <summary>
/// Graphics state contract, cloneable and disposable, made mostly of get/set pairs covering
/// transform matrix, line width, miter limit, flatness, dash pattern, opacity and gamma, fill and
/// stroke styles and color spaces, blend objects, shadow, clip and text regions, pattern and
/// knockout flag. GetClipPath has no setter, and Restore takes no arguments. Clone comes from
/// ICloneable and returns object, so callers must cast the copy back to IDrawingState.
/// </summary>
internal interface IDrawingState : IStreamCopy, IPathVisitor, System.ICloneable, System.IDisposable
{
    IMatrix GetClipPath();

    TransformMatrix GetMatrix();

    void SetMatrix(TransformMatrix matrix);

    BlendMode GetPen();

    void SetPen(BlendMode pen);

    double GetLineWidth();

    void SetLineWidth(double width);

    FillStyle GetFill();

    void SetFill(FillStyle fill);

    StrokeStyle GetStroke();

    void SetStroke(StrokeStyle stroke);

    float[] GetDashPattern();

    void SetDashPattern(float[] pattern);

    float GetOpacity();

    void SetOpacity(float opacity);

    float GetGamma();

    void SetGamma(float gamma);

    float GetMiterLimit();

    void SetMiterLimit(float limit);

    float GetFlatness();

    void SetFlatness(float flatness);

    IChainable2 GetBlendMode();

    void SetBlendMode(IChainable2 mode);

    ShadowStyle GetShadow();

    void SetShadow(ShadowStyle shadow);

    IByteValue GetClipRegion();

    void SetClipRegion(IByteValue region);

    IByteValue GetTextRegion();

    void SetTextRegion(IByteValue region);

    IPixelBuffer GetFillColorSpace();

    void SetFillColorSpace(IPixelBuffer colorSpace);

    IPixelBuffer GetStrokeColorSpace();

    void SetStrokeColorSpace(IPixelBuffer colorSpace);

    IFlagProbe GetPattern();

    void SetPattern(IFlagProbe pattern);

    bool IsKnockout();

    void SetKnockout(bool knockout);

    void Restore();
}
