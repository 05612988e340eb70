/// <summary>
/// Holds at most one TxMode attribute and exposes it as a single integer operand with the value
/// inverted: 1 yields 0 and any other value yields 1. WriteTo writes the attribute followed by byte
/// 124, the same value that GetKey formats as hex.
/// </summary>
internal sealed class ControlRecordProvider : GraphicsObjectBase
{
    private NodeBinding2 txModeEntry;

    public override System.Collections.Generic.IList<IBinaryData> CollectObjects()
    {
        // With no TxMode attribute applied, CollectObjects returns null rather than an empty list.
        if (txModeEntry != null)
        {
            int intValue = GetIntScalar(txModeEntry);
            IntegerOperand operand = new IntegerOperand();

            if (intValue == 1)
            {
                operand.SetValue(0);
            }
            else
            {
                operand.SetValue(1);
            }

            System.Collections.Generic.List<IBinaryData> list = new System.Collections.Generic.List<IBinaryData>();

            list.Add(operand);
            return list;
        }

        return null;
    }

    public override string GetKey()
    {
        return ToHexString(124);
    }

    public override void WriteTo(CompactBinaryWriter writer)
    {
        WriteAttribute(txModeEntry, writer);
        writer.WriteByte(124);
    }

    protected internal override void ApplyAttribute(NodeBinding2 attribute)
    {
        // Attributes with other links are ignored, and a later TxMode attribute replaces an
        // earlier one.
        if (attribute.GetLink() == PclParameter.TxMode)
        {
            txModeEntry = attribute;
        }
    }

    public NodeBinding2 GetTxModeEntry()
    {
        return txModeEntry;
    }

    public void SetTxModeEntry(NodeBinding2 entry)
    {
        txModeEntry = entry;
    }
}
