/// <summary>
/// Resolves every lookup, by name or not, to ValueSlot.dhia.
/// </summary>
sealed class DefaultSpec : SpecBase
{
    public override ValueSlot GetDefault() => ValueSlot.dhia;

    public override ValueSlot GetByName(string name) => GetDefault();
}
