/// <summary>
/// Packs three fields into one little-endian 16-bit word: bits 0–4 hold the low value, bits 5–9 the
/// mid value and bits 10–15 the opcode. ReadContent splits the word, and WriteContent rebuilds it
/// with the same shifts, so low 3, mid 2 and kind 1 give 3 | 64 | 1024 = 1091. IsValid is true only
/// when both five-bit fields are 31 and the opcode byte is 63, which is the all-ones word.
/// BuildInstruction copies the three parts into a new TableRecord through each setting's
/// BuildFlags.
/// </summary>
internal sealed class InstructionDecoder : BinaryRecord10
{
    private Opcode kindCode;
    private ModeSetting2 lowBits = new ModeSetting2();
    private ModeSetting2 midBits = new ModeSetting2();

    public InstructionDecoder() { }

    internal ModeSetting2 GetLowBits()
    {
        return lowBits;
    }

    internal void SetLowBits(ModeSetting2 value)
    {
        lowBits = value;
    }

    internal ModeSetting2 GetMidBits()
    {
        return midBits;
    }

    internal void SetMidBits(ModeSetting2 value)
    {
        midBits = value;
    }

    internal Opcode GetKindCode()
    {
        return kindCode;
    }

    internal void SetKindCode(Opcode value)
    {
        kindCode = value;
    }

    internal bool IsValid()
    {
        if (lowBits.GetValue() != 31)
        {
            return false;
        }

        if (midBits.GetValue() != 31)
        {
            return false;
        }

        return (byte)kindCode == 63;
    }

    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        ushort value = reader.ReadUInt16();
        GetLowBits().SetValue((byte)(value & 31));
        GetMidBits().SetValue((byte)(value >> 5 & 31));
        SetKindCode((Opcode)(value >> 10));
    }

    internal TableRecord BuildInstruction()
    {
        TableRecord record = new TableRecord();
        record.SetSecondaryRange(GetMidBits().BuildFlags());
        record.SetPrimaryRange(GetLowBits().BuildFlags());
        record.SetFlags(GetKindCode());
        return record;
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        ushort value = (ushort)(GetLowBits().GetValue() | GetMidBits().GetValue() << 5 | (byte)GetKindCode() << 10);
        writer.Write(value);
    }
}
