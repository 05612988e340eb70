/// <summary>
/// Named string record with a fixed table-string name and constant; one constructor also takes a
/// key and position.
/// </summary>
sealed class NamedRecord6 : NamedStringRecord
{
    public NamedRecord6(byte[] key, int pos)
        : base(key, pos, StringTable.GetString2(-231448017), 0x40000090)
    {
    }

    public NamedRecord6()
        : base(StringTable.GetString2(-231448017), 0x40000090)
    {
    }
}
