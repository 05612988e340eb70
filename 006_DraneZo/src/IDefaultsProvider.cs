/// <summary>
/// Supplies a single IOwnedValueStore holding default values for its implementer.
/// </summary>
internal interface IDefaultsProvider
{
    IOwnedValueStore GetDefaults();
}
