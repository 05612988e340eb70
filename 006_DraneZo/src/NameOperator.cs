/// <summary>
/// Overrides the base name member with a fixed string-table entry.
/// </summary>
internal sealed class NameOperator : Alignment6
{
    public override string __n47adfeac4d6adc477d076756()
    {
        return StringTable5.Lookup(-844175305);
    }
}
