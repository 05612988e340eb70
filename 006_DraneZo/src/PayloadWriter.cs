internal sealed class PayloadWriter : NamedResource3
{
    private OperandWriter2 operandWriter;

    public override void Write(ContentWriter3 writer)
    {
        // Made fresh on each Write, and OnBeforeWrite relies on it, so it must run before
        // base.Write.
        operandWriter = new OperandWriter2(GetContext());
        // The operand holds the buffer length at the moment Write starts.
        operandWriter.SetOperandValue((int)GetBufferStream().Length);
        base.Write(writer);
        operandWriter.Write(writer);
    }

    internal override void OnBeforeWrite(ContentWriter3 writer)
    {
        writer.WriteNamedString(StringDecoder2.GetString(1580294002), operandWriter.FormatIndex());
    }

    internal override string GetName15()
    {
        return StringDecoder2.GetString(1580293891);
    }
}
