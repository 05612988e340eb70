/// <summary>
/// A named string record with one fixed name and code, built either from a buffer and length or
/// empty.
/// </summary>
internal sealed class BinaryRecord5 : NamedStringRecord
{
    public BinaryRecord5(byte[] buffer, int length)
        : base(buffer, length, StringTable.GetString2(-231453884), 1073741854)
    {
    }

    public BinaryRecord5()
        : base(StringTable.GetString2(-231453884), 1073741854)
    {
    }
}
