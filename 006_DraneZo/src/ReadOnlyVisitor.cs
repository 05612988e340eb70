/// <summary>
/// This module registers the hashing transform
/// </summary>
internal struct ReadOnlyVisitor : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
        // The same Sha1Hasher instance is passed at registration and is returned for every
        // resolution.
        ServiceCollectionExtensions.AddTransient<IByteTransform>(services, new Sha1Hasher());
    }

    /// <summary>
    /// This module sets no options.
    /// </summary>
    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}
