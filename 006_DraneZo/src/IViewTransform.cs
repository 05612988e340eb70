/// <summary>
/// View mapping contract: maps points and measures, holds scale, origin and lock state, reports
/// zoom and rotation, and returns a canvas, a selection and overlays.
/// </summary>
internal interface IViewTransform
{
    global::System.Drawing.PointF MapPoint(global::ahj point);
    double MapMeasure(global::pqo measure, bool horizontal);
    void SetScale(double scaleX, double scaleY);
    global::System.Drawing.PointF GetOrigin();
    void SetOrigin(global::System.Drawing.PointF origin);
    global::IDurationParser GetCanvas();
    [global::Localizable(true)]
    global::StrokeDrawable GetSelection();
    [global::Localizable(true)]
    global::Geometry2 CreateOverlay(global::IChainable chain, SourceEntry source);
    double GetZoom();
    double GetRotation();
    bool IsLocked();
    void SetLocked(bool locked);
}
