/// <summary>
/// Registry contract that returns its providers as a List and adds one IDescriptorProvider per
/// call.
/// </summary>
internal interface IDescriptorRegistry
{
    System.Collections.Generic.List<IDescriptorProvider> GetProviders();
    void AddProvider(IDescriptorProvider p0);
}
