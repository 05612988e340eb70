/// <summary>
/// Passes 2, a table string and a fixed constant to LabeledIntToken.
/// </summary>
sealed class TypeTwoRecord : LabeledIntToken
{
    public TypeTwoRecord()
        : base(2, StringTable.GetString2(-231420984), 0x40000020)
    {
    }
}
