/// <summary>
/// Reads and writes a body made of the code, handled through BinaryHelper, followed by 12 bytes
/// that are discarded on read and written as zeros.
/// </summary>
internal sealed class HeaderRecord2 : BinaryRecord10
{
    private short code;

    internal short GetCode()
    {
        return code;
    }

    internal void SetCode(short a)
    {
        code = a;
    }

    protected override void ReadContent(System.IO.BinaryReader a)
    {
        SetCode(BinaryHelper.ReadUInt8(a));
        a.ReadBytes(12);
    }

    protected override void WriteContent(System.IO.BinaryWriter a)
    {
        BinaryHelper.WriteByte(a, GetCode());
        a.Write(new byte[12]);
    }
}
