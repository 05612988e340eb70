/// <summary>
/// Named record with tag 0x40000081; the first constructor takes data and a length.
/// </summary>
internal sealed class BinaryResourceEntry : NamedStringRecord
{
    /// <summary>
    /// constructs a new instance.
    /// </summary>
    /// <param name="mData">Data.</param>
    /// <param name="len">Length.</param>
    public BinaryResourceEntry(byte[] mData, int len) : base(mData, len, StringTable.GetString2(-231448246), unchecked((int)0x40000081)) { }

    /// <summary>
    /// constructs a new instance.
    /// </summary>
    public BinaryResourceEntry() : base(StringTable.GetString2(-231448246), unchecked((int)0x40000081))
    {
    }
}
