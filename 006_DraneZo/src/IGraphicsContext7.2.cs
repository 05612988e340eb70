/// <summary>
/// Path and drawing-state contract. A path is built with MoveTo, LineTo, cubic and quadratic
/// curves, ellipses, arcs and other appended contexts, then closed with ClosePath. The contract
/// also exposes fill mode and fill colour, line width, miter limit, clip path and clip presence, a
/// stroking flag, point-in-path hit tests, and Clone.
/// </summary>
internal interface IGraphicsContext7
{
    void SetFillMode(int mode);

    void CurveTo(
        float x1, float y1, float x2, float y2, float x3, float y3);

    void QuadraticCurveTo(float controlX, float controlY, float x, float y);

    void AppendEllipse(float x, float y, float width, float height);

    void AppendArc(float x, float y, float radius, float angle);

    /// <summary>
    /// The parameter is another IGraphicsContext7, so one context's path content is passed into
    /// another rather than a separate path type.
    /// </summary>
    void AppendPath(IGraphicsContext7 path);

    void MoveTo(float x, float y);

    void LineTo(float x, float y);

    /// <summary>
    /// SetFont takes an IMatrixTransform2, not a font object.
    /// </summary>
    void SetFont(IMatrixTransform2 transform);

    void ClosePath();

    IGraphicsContext7 Clone();

    float GetLineWidth();

    float GetMiterLimit();

    IColor GetFillColor();

    void SetFillColor(IColor color);

    IBoundsProvider2 GetClipPath();

    bool IsPointInPath(float x, float y);

    bool HasClip();

    bool IsStroking();
}
