/// <summary>
/// Stores three points, passed with the fixed values 4 and 18 to the base constructor, along with
/// four doubles: start, end, offset and weight. The constructor sends each double through its
/// setter. Every getter and setter reads or writes its field directly with no range check, so any
/// value is kept, including NaN or a negative.
/// </summary>
internal sealed class BezierCurve : CurveBase {
    private double start;
    private double end;
    private double offset;
    private double weight;

    public BezierCurve(System.Drawing.PointF first, System.Drawing.PointF second, System.Drawing.PointF third, double start, double end, double offset, double weight) : base(4, 18, first, second, third) {
        SetStart(start);
        SetEnd(end);
        SetOffset(offset);
        SetWeight(weight);
    }

    public double GetStart() {
        return start;
    }

    public void SetStart(double value) {
        start = value;
    }

    public double GetEnd() {
        return end;
    }

    public void SetEnd(double value) {
        end = value;
    }

    public double GetOffset() {
        return offset;
    }

    public void SetOffset(double value) {
        offset = value;
    }

    public double GetWeight() {
        return weight;
    }

    public void SetWeight(double value) {
        weight = value;
    }
}
