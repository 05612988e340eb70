/// <summary>
/// Builds an IMetadataHeader from a FactorySpec.
/// </summary>
internal interface IFactoryProvider
{
    IMetadataHeader Create(FactorySpec spec);
}
