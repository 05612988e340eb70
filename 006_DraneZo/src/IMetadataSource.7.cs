/// <summary>
/// Read-only source of a name, key, label and style information.
/// </summary>
internal interface IMetadataSource
{
  string GetName();

  string GetKey();

  string GetLabel();

  StyleInfo GetInfo();
}
