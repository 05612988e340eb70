/// <summary>
/// Node that keeps a FilePath and writes itself as a marker, then '=', then that path; Clone copies
/// the kind and shares the same path object.
/// </summary>
internal sealed class AssignmentNode2 : MarkedItem
{
    private FilePath logicalObject;

    internal AssignmentNode2(byte binId, FilePath logicalObj) : base(binId, default(NodeKind10))
    {
        logicalObject = logicalObj;
    }

    internal FilePath GetExpression()
    {
        FilePath result = logicalObject;
        return result;
    }

    internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter stream)
    {
        WriteMarker(stream, StringDecoder2.GetString(1579596451));
        stream.cgvy('=').cgxq(logicalObject);
    }

    public override void Dispose()
    {
        // After this, GetExpression returns null and a later write passes null to the writer.
        logicalObject = null;
    }

    internal override ResourceBase2 Clone()
    {
        AssignmentNode2 res = new AssignmentNode2(GetKind2(), logicalObject);
        return res;
    }
}
