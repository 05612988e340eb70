/// <summary>
/// Turns a key into a localized string, taking a boolean fallback argument.
/// </summary>
internal interface IResourceResolver {
    string Localize(string key, bool fallback);
}
