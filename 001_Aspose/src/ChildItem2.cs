/// <summary>
/// Plain holder of a name, value, enabled flag and a string list.
/// </summary>
internal sealed class ChildItem2
{
    public string Name;
    public string Value;
    public bool IsEnabled;
    public System.Collections.Generic.List<string> Items = new System.Collections.Generic.List<string>();
}
