/// <summary>
/// Supplies its base with a fixed label read from the string table.
/// </summary>
internal sealed class TypeLabelProvider : NamedBase2
{
    public override string __n270eb30bcb0837befd50d2f1()
    {
        return StringTable2.GetString2(2120948120);
    }
}
