/// <summary>
/// Supplies its name from the shared string table through GetName.
/// </summary>
internal sealed class FactoryProduct185 : NameProvider9
{
protected override string GetName() {
return StringTable5.Lookup(-844738491);
}
}
