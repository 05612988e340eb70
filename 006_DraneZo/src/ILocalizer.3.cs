/// <summary>
/// A culture-aware lookup that turns a key and IResourceNames into a HostObject by localizing,
/// translating or formatting.
/// </summary>
internal interface ILocalizer {
    void SetCulture(System.Globalization.CultureInfo culture);
    HostObject Localize(string key, IResourceNames names);
    void SetKey(string key);
    HostObject Translate(string key, IResourceNames names);
    HostObject Format(string key, IResourceNames names);
    void Reset();
}
