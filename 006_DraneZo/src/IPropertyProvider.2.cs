/// <summary>
/// Supplies a key's name, value and label as strings, plus an IDocumentRule with its details.
/// </summary>
internal interface IPropertyProvider
{
  string GetKeyName();

  string GetKeyValue();

  string GetKeyLabel();

  IDocumentRule GetKeyInfo();
}
