internal sealed partial class PackedHeader2 : BinaryRecord10 {
    private OperandKind kind;

    private OperandSubKind subKind;

    private int operandValue;

    internal PackedHeader2(OperandKind headerKind, int headerValue) {
        kind = headerKind;
        operandValue = headerValue;
    }

    internal PackedHeader2(OperandKind headerKind, OperandSubKind headerSubKind, int headerValue) {
        kind = headerKind;
        subKind = headerSubKind;
        operandValue = headerValue;
    }

    public OperandKind GetKind() {
        {
            return kind;
        }
    }

    public void SetKind(OperandKind newKind) {
        kind = newKind;
    }

    public OperandSubKind GetSubKind() {
        {
            return subKind;
        }
    }

    public void SetSubKind(OperandSubKind newSubKind) {
        subKind = newSubKind;
    }

    public int GetValue() {
        {
            return operandValue;
        }
    }

    public void SetValue(int newValue) {
        operandValue = newValue;
    }

    /// <summary>
    /// Unpacks one 16-bit word: the top 3 bits give the kind. For ese and exo, bits 8 to 12 give
    /// the sub-kind and the low 8 bits give the value; otherwise the low 13 bits give the value.
    /// For example, 0xA005 yields kind 5, and for a kind other than these two it yields value 5.
    /// </summary>
    protected override void ReadContent(System.IO.BinaryReader reader) {
        int packed = reader.ReadUInt16();
        SetKind((OperandKind)((packed >> 13) & 7));

        if (GetKind() == OperandKind.ese || GetKind() == OperandKind.exo) {
            SetSubKind((OperandSubKind)((packed >> 8) & 31));
            SetValue(packed & 255);
        } else {
            SetValue(packed & 8191);
        }
    }

    /// <summary>
    /// Mirrors ReadContent. Values are OR'd in without masking, so the value must fit in 8 bits for
    /// ese/exo, or 13 bits otherwise, and the sub-kind must fit in 5 bits; larger values spill into
    /// the neighbouring fields.
    /// </summary>
    protected override void WriteContent(System.IO.BinaryWriter writer) {
        ushort val;

        if (GetKind() == OperandKind.ese || GetKind() == OperandKind.exo) {
            val = (ushort)(((int)GetKind() << 13) | ((int)GetSubKind() << 8) | GetValue());
        } else {
            val = (ushort)(((int)GetKind() << 13) | GetValue());
        }

        writer.Write(val);
    }
}
