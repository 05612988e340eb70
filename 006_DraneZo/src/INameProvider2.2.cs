/// <summary>
/// Supplies a single provider name string.
/// </summary>
internal interface INameProvider2 {
    string GetProviderName();
}
