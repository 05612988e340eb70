/// <summary>
/// Graphics operator for byte code 88 that carries one color-treatment attribute. ApplyAttribute
/// keeps an attribute only when its link is the color-treatment parameter. Accept reads that
/// attribute's integer value, maps it through CodeMapper and sets the result on the table model's
/// current row. WriteTo writes the attribute followed by the 88 byte.
/// </summary>
internal sealed class ColorTreatmentWriter : GraphicsObjectBase
{
    private NodeBinding2 colorTreatment;

    public override void Accept(IGraphicsContext3 context)
    {
        ITableModel model = (ITableModel)context;
        // With no stored attribute, Accept leaves the row unchanged. The cast above still requires
        // the context to be an ITableModel.
        if (this.colorTreatment != null)
        {
            int value = GraphicsObjectBase.GetIntScalar(this.colorTreatment);
            model.CurrentRow().SetColorTreatment(CodeMapper.MapCode(value));
        }
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(88);
    }

    public override void WriteTo(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(this.colorTreatment, writer);
        // The operand is written before its operator byte, so a reader meets the value first and
        // the code 88 after it.
        writer.WriteByte(88);
    }

    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        if (attribute.GetLink() == PclParameter.ColorTreatment)
        {
            this.colorTreatment = attribute;
        }
    }

    public NodeBinding2 GetColorTreatment()
    {
        return this.colorTreatment;
    }

    public void SetColorTreatment(NodeBinding2 value)
    {
        colorTreatment = value;
    }
}
