/// <summary>
/// Single-method source that returns a wol provider.
/// </summary>
internal interface IProviderSource {
    wol GetProvider();
}
