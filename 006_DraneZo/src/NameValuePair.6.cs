/// <summary>
/// Mutable pair of a string name and a string value, both null until assigned.
/// </summary>
internal sealed class NameValuePair
{
    public string Name;
    public string Value;
}
