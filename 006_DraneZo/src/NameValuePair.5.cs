/// <summary>
/// Mutable pair of name and value strings, both null until set.
/// </summary>
internal sealed class NameValuePair
{
    public global::System.String Name;
    public global::System.String Value;
}
