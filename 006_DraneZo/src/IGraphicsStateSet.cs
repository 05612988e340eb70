/// <summary>
/// Holds a graphics state that can be cloned and disposed. Its parts are the transform matrix, clip
/// path, paint, line width, stroke and fill color, dash array and phase, miter limit, flatness,
/// smoothness, blend, path, soft and alpha masks, text and line matrices, text state and an enabled
/// flag. The transform matrix can only be read; every other part has a matching getter and setter,
/// and Reset applies to the whole set.
/// </summary>
internal interface IGraphicsStateSet : IMatrixTransform2, IFilterRegistry, System.ICloneable, System.IDisposable
{
    IMatrix2 GetTransformMatrix();

    ayp GetClipPath();

    void SetClipPath(ayp clipPath);

    BlendMode GetPaint();

    void SetPaint(BlendMode paint);

    double GetLineWidth();

    void SetLineWidth(double width);

    LineCapCode GetStrokeColor();

    void SetStrokeColor(LineCapCode color);

    LineJoinCode GetFillColor();

    void SetFillColor(LineJoinCode color);

    float[] GetDashArray();

    void SetDashArray(float[] dashArray);

    float GetDashPhase();

    void SetDashPhase(float phase);

    float GetMiterLimit();

    void SetMiterLimit(float limit);

    float GetFlatness();

    void SetFlatness(float flatness);

    float GetSmoothness();

    void SetSmoothness(float smoothness);

    IMergeable GetBlend();

    void SetBlend(IMergeable blend);

    IPathCanvas GetPath();

    void SetPath(IPathCanvas path);

    IByteCursor GetSoftMask();

    void SetSoftMask(IByteCursor mask);

    IByteCursor GetAlphaMask();

    void SetAlphaMask(IByteCursor mask);

    IImageDecoder GetTextMatrix();

    void SetTextMatrix(IImageDecoder matrix);

    IImageDecoder GetLineMatrix();

    void SetLineMatrix(IImageDecoder matrix);

    IRange GetTextState();

    void SetTextState(IRange state);

    bool IsEnabled();

    void SetEnabled(bool value);

    void Reset();
}
