/// <summary>
/// Named string record with a fixed name and code, built empty or from data.
/// </summary>
sealed class NamedBlob : NamedStringRecord
{
    public NamedBlob(byte[] data, int offset)
        : base(data, offset, StringTable.GetString2(-231448555), 1073742021)
    {

    }


    public NamedBlob()
        : base(StringTable.GetString2(-231448555), 1073742021)
    {
    }

}
