/// <summary>
/// Record that keeps the ChannelContext it is given and returns it from GetProvider.
/// </summary>
internal sealed class ProviderBox : RecordBase3 {
    public ProviderBox(RandomSource3 writer, ChannelContext loader) : base(writer, 256) {
        provider = loader;
    }

    public ChannelContext GetProvider() {
        return provider;
    }

    private readonly ChannelContext provider;
}
