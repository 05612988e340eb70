/// <summary>
/// Describes an outline: a bounding box (left, top, right, bottom), spacing, a non-negative
/// thickness, a fill, an ordered list of points and a list of text-style segments, and it accepts
/// visitors through IVisitorTarget. The copy constructor takes the geometry and closed flag from
/// another outline, shares that outline's point list and links back to it through Parent. It also
/// increments the source's version, so each copy made from an instance raises that instance's
/// counter. ToString builds its text only from the segments.
/// </summary>
internal sealed class Outline2 : IVisitorTarget {
    private float left;
    private float top;
    private float right;
    private float bottom;
    private float spacing;
    private float thickness;
    /// <summary>
    /// Set only by the copy constructor, to the outline copied from; null for outlines made with
    /// the parameterless constructor.
    /// </summary>
    internal Outline2 Parent;
    private int version;
    private Alignment3 fill;
    public float Value;
    private System.Collections.Generic.List<TextStyle4> segments = new System.Collections.Generic.List<TextStyle4>();
    private System.Collections.Generic.List<Outline2.OutlinePoint> points = new System.Collections.Generic.List<Outline2.OutlinePoint>();
    /// <summary>
    /// Defaults to true; the copy constructor carries the source's value over.
    /// </summary>
    internal bool IsClosed = true;

    public Outline2() {
    }

    /// <summary>
    /// Segments, fill and Value are not copied, so the new outline starts with an empty segment
    /// list and default fill and Value.
    /// </summary>
    public Outline2(Outline2 other) {
        left = other.left;
        top = other.top;
        right = other.right;
        bottom = other.bottom;
        spacing = other.GetSpacing();
        thickness = other.thickness;
        IsClosed = other.IsClosed;
        // The list is shared by reference: AddPoint on either the copy or the source adds to the
        // same list.
        points = other.points;
        Parent = other;
        // For example, two copies taken from a fresh outline leave its version at 2.
        other.version++;
    }

    public System.Collections.Generic.List<Outline2.OutlinePoint> GetPoints() {
        return points;
    }

    public int GetVersion() {
        return version;
    }

    public void SetVersion(int value) {
        version = value;
    }

    public void AddPoint(float x, float y) {
        Outline2.OutlinePoint point = new Outline2.OutlinePoint(x, y);
        points.Add(point);
    }

    public float GetLeft() {
        return left;
    }

    public void SetLeft(float value) {
        left = value;
    }

    public float GetTop() {
        return top;
    }

    public void SetTop(float value) {
        top = value;
    }

    public float GetRight() {
        return right;
    }

    public void SetRight(float value) {
        right = value;
    }

    public float GetBottom() {
        return bottom;
    }

    public void SetBottom(float value) {
        bottom = value;
    }

    public float GetSpacing() {
        return spacing;
    }

    public void SetSpacing(float value) {
        spacing = value;
    }

    public float GetThickness() {
        return thickness;
    }

    /// <summary>
    /// Negative input clamps to zero, so -1.5 stores 0; NaN fails the comparison and is stored
    /// unchanged.
    /// </summary>
    public void SetThickness(float value) {
        if (value < 0f) {
            thickness = 0f;
            return;
        }
        thickness = value;
    }

    public Alignment3 GetFill() {
        return fill;
    }

    public void SetFill(Alignment3 value) {
        fill = value;
    }

    public System.Collections.Generic.List<TextStyle4> GetSegments() {
        return segments;
    }

    /// <summary>
    /// Double dispatch: hands this outline to the visitor's Visit overload.
    /// </summary>
    public void __n8434553e4cedd6c23429b2a2(IVisitor5 visitor) {
        visitor.Visit(this);
    }

    /// <summary>
    /// Joins each segment's ToString with no separator, so an outline without segments yields an
    /// empty string.
    /// </summary>
    public override string ToString() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (TextStyle4 segment in GetSegments()) {
            builder.Append(segment.ToString());
        }
        return builder.ToString();
    }

    /// <summary>
    /// Coordinate pair that is set only in the constructor and has no setters.
    /// </summary>
    internal sealed class OutlinePoint {
        private float x;
        private float y;

        public OutlinePoint(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public float GetY() {
            return y;
        }

        public float GetX() {
            return x;
        }
    }
}
