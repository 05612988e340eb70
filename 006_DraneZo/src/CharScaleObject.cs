/*
 * Sets the character scale on the table model's current row from a two-value attribute, and
 * serializes as that attribute followed by the operator byte 101.
 */
using System.Drawing;

internal sealed class CharScaleObject : GraphicsObjectBase
{
    private NodeBinding2 scaleAttribute;

    public override void Accept(IGraphicsContext3 context)
    {
        // With no scale attribute applied, the row keeps its current scale.
        if (scaleAttribute != null)
        {
            float[] values = GetPointValues(scaleAttribute);
            PointF scale = new PointF(values[0], values[1]);
            ((ITableModel)context).CurrentRow().SetCharScale(scale);
        }
    }

    public override string GetKey()
    {
        // 101 in hex is "65", matching the byte Write emits.
        return ToHexString(101);
    }

    public override void Write(CompactBinaryWriter writer)
    {
        WriteAttribute(scaleAttribute, writer);
        writer.WriteByte(101);
    }

    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        // Attributes with any other link are ignored.
        if (attribute.GetLink() == PclParameter.CharScale)
        {
            scaleAttribute = attribute;
        }
    }

    public NodeBinding2 GetScaleAttribute()
    {
        return scaleAttribute;
    }

    public void SetScaleAttribute(NodeBinding2 attribute)
    {
        scaleAttribute = attribute;
    }
}
