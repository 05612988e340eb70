/// <summary>
/// An eight-byte record: a 16-bit code followed by six bytes. Reading skips those six bytes and
/// writing fills them with zeros, so their content is not kept.
/// </summary>
internal sealed class ReservedHeader : BinaryRecord10
{
    private short code;

    internal short GetCode()
    {
        return code;
    }

    internal void SetCode(short value)
    {
        code = value;
    }

    protected override void ReadContent(global::System.IO.BinaryReader br)
    {
        SetCode(br.ReadInt16());
        // At the end of the stream, ReadBytes returns fewer bytes instead of throwing.
        br.ReadBytes(6);
    }

    protected override void WriteContent(global::System.IO.BinaryWriter bw)
    {
        bw.Write(GetCode());
        bw.Write(new byte[6]);
    }
}
