/// <summary>
/// Named resource with a string-to-string property dictionary; both are public fields that stay
/// null until assigned.
/// </summary>
internal sealed class ResourceEntry2 {
    public string Name;
    public System.Collections.Generic.Dictionary<string, string> Properties;
}
