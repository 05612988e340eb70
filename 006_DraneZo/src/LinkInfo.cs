/// <summary>
/// Mutable pair of public strings, a Url and a Label.
/// </summary>
internal sealed class LinkInfo {
    public string Url;
    public string Label;
}
