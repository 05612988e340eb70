/// <summary>
/// Stores one flag byte. ReadFields keeps only the low five bits read (&amp; 0x1F), while SetFlags
/// and WriteFields use the full byte.
/// </summary>
internal sealed class FlagsRecord : RecordBase
{
    byte flags;

    public byte GetFlags()
    {
        return flags;
    }

    public void SetFlags(byte color)
    {
        flags = color;
    }

    protected override void ReadFields(System.IO.BinaryReader reader)
    {
        byte bits = reader.ReadByte();
        flags = (byte)(bits & 0x1F);
    }

    protected override void WriteFields(System.IO.BinaryWriter writer)
    {
        writer.Write(flags);
    }
}
