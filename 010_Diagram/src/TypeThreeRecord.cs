/// <summary>
/// Passes 3, a table string and a fixed constant to LabeledIntToken.
/// </summary>
sealed class TypeThreeRecord : LabeledIntToken
{
    public TypeThreeRecord()
        : base(3, StringTable.GetString2(-231434052), 0x400000F2)
    {
    }
}
