/// <summary>
/// Holds one curve segment as two control points, an end point and a Canvas2 reference, with the
/// base built from the fixed values 4 and 14. The constructor stores each value through its setter,
/// and every getter and setter reads or writes its field directly with no checks.
/// </summary>
internal sealed class BezierSegment2 : Pair6 {
    private System.Drawing.PointF controlPoint1;

    private System.Drawing.PointF controlPoint2;

    private System.Drawing.PointF endPoint;

    private Canvas2 stroke;

    public BezierSegment2(System.Drawing.PointF firstControl, System.Drawing.PointF secondControl, System.Drawing.PointF end, Canvas2 canvas) : base(4, 14) {
        SetControlPoint1(firstControl);
        SetControlPoint2(secondControl);
        SetEndPoint(end);
        SetStroke(canvas);
    }

    /// <summary>
    /// PointF is a struct, so this returns a copy; changing the returned point leaves the segment
    /// unchanged until it is passed back to SetControlPoint1.
    /// </summary>
    public System.Drawing.PointF GetControlPoint1() {
        var self = this;
        System.Drawing.PointF result = self.controlPoint1;
        return result;
    }

    public void SetControlPoint1(System.Drawing.PointF value) {
        controlPoint1 = value;
    }

    public System.Drawing.PointF GetControlPoint2() {
        var self = this;
        System.Drawing.PointF result = self.controlPoint2;
        return result;
    }

    public void SetControlPoint2(System.Drawing.PointF value) {
        controlPoint2 = value;
    }

    public System.Drawing.PointF GetEndPoint() {
        var self = this;
        System.Drawing.PointF result = self.endPoint;
        return result;
    }

    public void SetEndPoint(System.Drawing.PointF value) {
        endPoint = value;
    }

    public Canvas2 GetStroke() {
        var self = this;
        Canvas2 result = self.stroke;
        return result;
    }

    public void SetStroke(Canvas2 value) {
        stroke = value;
    }
}
