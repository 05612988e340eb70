/// <summary>
/// A graphics command with opcode 108 that keeps one Point attribute. When applied, it passes the
/// point's first value to SetX and its second to SetRotation on the table model.
/// </summary>
internal sealed class PointMarker : GraphicsObjectBase
{
    private NodeBinding2 point;

    public override void Accept(IGraphicsContext3 context)
    {
        ITableModel model = (ITableModel)context;
        if (point != null)
        {
            float[] values = GraphicsObjectBase.GetPointValues(point);
            model.SetX(values[0], false);
            model.SetRotation(values[1], false);
        }
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(108);
    }

    public override void WriteCompact(CompactBinaryWriter writer)
    {
        // The attribute is written before the opcode byte.
        GraphicsObjectBase.WriteAttribute(point, writer);
        writer.WriteByte(108);
    }

    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        // Bindings for any other parameter are ignored, leaving the current point unchanged.
        if (binding.GetLink() == PclParameter.Point)
        {
            point = binding;
        }
    }

    public NodeBinding2 GetPoint()
    {
        return point;
    }

    public void SetPoint(NodeBinding2 binding)
    {
        point = binding;
    }
}
