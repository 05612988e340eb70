/// <summary>
/// Plain holder of three strings, key, value and description, with no behaviour.
/// </summary>
internal sealed class ResourceEntry2
{
  internal string key;
  internal string value;
  internal string description;
}
