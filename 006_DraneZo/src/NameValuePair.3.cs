/// <summary>
/// Mutable pair of a name string and a value string.
/// </summary>
internal sealed class NameValuePair
{
  public string Name;
  public string Value;
}
