/// <summary>
/// Describes a fillable drawing target. A pah fill style can be read, set and tested with HasFill,
/// and a path is bracketed by BeginPath and EndPath. Rectangles, Bézier segments, arcs, ellipses
/// and curves are added by float coordinates, and a uex clip can be set or used when merging.
/// </summary>
[jcd((oad)2)]
internal interface IFillable
{
    pah GetFillStyle();
    void SetFillStyle(pah style);
    bool HasFill();
    object GetTag();
    /// <summary>
    /// The clip passed here has the same uex type that SetClip accepts.
    /// </summary>
    void MergeWith(IFillable other, uex clip);
    void BeginPath();
    void EndPath();
    void SetClip(uex clip);
    void AddRectangle(float x, float y, float width, float height);
    void AddBezier(float x1, float y1, float x2, float y2, float x3, float y3);
    void AddArc(float x, float y, float radius, float startAngle, float endAngle);
    void AddEllipse(float x, float y, float radiusX, float radiusY);
    void AddCurve(float x, float y, float radius, float startAngle, float endAngle);
    /// <summary>
    /// Same arguments as the five-argument AddCurve, plus an explicit counterClockwise direction
    /// flag.
    /// </summary>
    void AddCurve(float x, float y, float radius, float startAngle, float endAngle, bool counterClockwise);
    void AddBezierArc(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle);
    /// <summary>
    /// Adds the counterClockwise direction flag to the seven-argument AddBezierArc.
    /// </summary>
    void AddBezierArc(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle, bool counterClockwise);
}
