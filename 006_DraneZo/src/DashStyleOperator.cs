/// <summary>
/// Operator that sets or clears the dash pattern of the current row; the dash array takes
/// precedence over the solid-line flag.
/// </summary>
internal sealed class DashStyleOperator : GraphicsObjectBase
{
    private NodeBinding2 dashStyle;
    private NodeBinding2 dashOffset;
    private NodeBinding2 solidLine;

    public override void Accept(IGraphicsContext3 context)
    {
        ITableModel model = (ITableModel)context;
        if (dashStyle != null)
        {
            // An offset is applied only when a dash array is present; an offset alone is ignored.
            KernelSettings pattern = new KernelSettings(GraphicsObjectBase.GetFloatValues(dashStyle));
            if (dashOffset != null)
            {
                int offset = GraphicsObjectBase.GetIntScalar(dashOffset);
                pattern.SetTag(offset);
            }
            model.CurrentRow().SetDashPattern(pattern);
            return;
        }
        // Solid line clears the pattern only when no dash array was given.
        if (solidLine != null)
        {
            model.CurrentRow().SetDashPattern(null);
        }
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(112);
    }

    public override void Write(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(dashStyle, writer);
        GraphicsObjectBase.WriteAttribute(dashOffset, writer);
        GraphicsObjectBase.WriteAttribute(solidLine, writer);
        // Attributes are written before the operator byte, so a reader collects them before the
        // operator; keep this byte in step with GetKey.
        writer.WriteByte(112);
    }

    /// <summary>
    /// A later attribute with the same link replaces an earlier one.
    /// </summary>
    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        if (attribute.GetLink() == PclParameter.LineDashStyle)
        {
            dashStyle = attribute;
        }
        if (attribute.GetLink() == PclParameter.DashOffset)
        {
            dashOffset = attribute;
        }
        if (attribute.GetLink() == PclParameter.SolidLine)
        {
            solidLine = attribute;
        }
    }

    public NodeBinding2 GetDashStyle()
    {
        return dashStyle;
    }

    public void SetDashStyle(NodeBinding2 value)
    {
        dashStyle = value;
    }

    public NodeBinding2 GetDashOffset()
    {
        return dashOffset;
    }

    public void SetDashOffset(NodeBinding2 value)
    {
        dashOffset = value;
    }

    public NodeBinding2 GetSolidLine()
    {
        return solidLine;
    }

    public void SetSolidLine(NodeBinding2 value)
    {
        solidLine = value;
    }
}
