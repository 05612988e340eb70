/// <summary>
/// Keeps the miter-length binding chosen by ApplyAttribute; Accept writes its integer value to the
/// context's current row, and Serialize writes the binding followed by byte 115, the same code
/// GetKey renders as hex.
/// </summary>
internal sealed class MiterLengthApplier : GraphicsObjectBase {
    private NodeBinding2 miterLength;

    public override void Accept(IGraphicsContext3 context) {
        // With no binding set, Accept leaves the row unchanged.
        if (miterLength != null) {
            int value = GraphicsObjectBase.GetIntScalar(miterLength);
            ((ITableModel)context).CurrentRow().SetMiterLength(value);
        }
    }

    public override string GetKey() {
        return GraphicsObjectBase.ToHexString(115);
    }

    public override void Serialize(CompactBinaryWriter writer) {
        GraphicsObjectBase.WriteAttribute(miterLength, writer);
        writer.WriteByte(115);
    }

    protected internal override void ApplyAttribute(NodeBinding2 binding) {
        // Bindings linked to any other parameter are ignored; a later miter-length binding
        // replaces an earlier one.
        if (binding.GetLink() == PclParameter.MiterLength) {
            miterLength = binding;
        }
    }

    public NodeBinding2 GetMiterLength() {
        return miterLength;
    }

    public void SetMiterLength(NodeBinding2 value) {
        miterLength = value;
    }
}
