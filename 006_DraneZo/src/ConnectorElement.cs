/// <summary>
/// Describes a connector element: its caption, icon and key names come from StringTable5, and Reset
/// and SetOwner hand off to base members. CreateSegment reads a count from the cqmi map and returns
/// a descriptor that is count tall, with its top at y - height + count and a new hgu style applied.
/// CreateAdjustedSegment trims the indents first unless orientation is 120. For example, x 10,
/// width 100 and indents 5 and 15 give x 15 and width 80.
/// </summary>
internal sealed class ConnectorElement : ProcessOptions {
    private int orientation;
    public override void Reset() {
        cqmx(this);
    }
    public override void SetOwner(ChangeArgs owner) {
        cqmt = owner;
    }
    public override string GetCaption() {
        return StringTable5.Lookup(-844677130);
    }
    public int GetCountValue() {
        return System.Convert.ToInt32(cqmi[StringTable5.Lookup(-844729875)]);
    }
    public override string GetIconName() {
        return StringTable5.Lookup(-844729968);
    }
    public bool IsMirrored() {
        return orientation == 120;
    }
    public override string GetKeyName() {
        return StringTable5.Lookup(-844729775);
    }
    public override GeometryDescriptor CreateSegment(int x, int y, int width, int height) {
        hgu style = new hgu();
        int count = System.Convert.ToInt32(cqmi[StringTable5.Lookup(-844729875)]);
        GeometryDescriptor descriptor = new GeometryDescriptor(x, y - height + count, width, count);
        descriptor.__n802eb43f00facb8f18a29b79(style);
        return descriptor;
    }
    public GeometryDescriptor CreateAdjustedSegment(int x, int y, int width, int height, int leftIndent, int rightIndent) {
        if (!IsMirrored()) {
            x += leftIndent;
            width -= leftIndent + rightIndent;
        }
        return CreateSegment(x, y, width, height);
    }
}
