/// <summary>
/// Turns a list of handles into a label by chaining one VectorPairFormula per pair of neighbouring
/// handles. The segments are combined in a CompositeTextBuilder built once in the constructor, and
/// GetLabel delegates to it.
/// </summary>
internal sealed class SegmentPath : ILabelProvider
{
    private ILabelProvider builder;
    private UnitValue[] handles;

    public SegmentPath(UnitValue[] handles)
    {
        this.handles = handles;
        builder = new CompositeTextBuilder(BuildSegments());
    }

    private ILabelProvider[] BuildSegments()
    {
        int index;
        float last;
        // n handles give n-1 segments, and an empty array throws at handles[0]. With amounts 0,
        // 0.4 and 1, the segments start at 0 and 0.4 with widths 0.4 and 0.6.
        int len = handles.Length - 1;
        ILabelProvider[] segment = new ILabelProvider[len];
        last = handles[0].Amount();
        ArgbColor prevPt = handles[0].Unit();

        for (index = 0; index < len; index++)
        {
            float xaw = handles[index + 1].Amount();
            ArgbColor cu = handles[index + 1].Unit();
            segment[index] = new VectorPairFormula(new RangeDescriptor(prevPt, cu), new System.Drawing.PointF(last, 0), new System.Drawing.PointF(xaw - last, 0), new System.Drawing.PointF(0, 1));
            last = xaw;
            prevPt = cu;
        }

        return segment;
    }


    public string GetLabel()
    {
        return builder.GetLabel();
    }
}
