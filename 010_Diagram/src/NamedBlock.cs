/// <summary>
/// Named string record with a fixed StringTable name and the code 1073741967. It is parsed from
/// data at an offset, or created empty.
/// </summary>
sealed class NamedBlock : NamedStringRecord
{
    public NamedBlock(byte[] data, int offset)
        : base(data, offset, StringTable.GetString2(-231447303), 1073741967U)
    {
    }

    public NamedBlock()
        : base(StringTable.GetString2(-231447303), 1073741967U)
    {
    }
}
