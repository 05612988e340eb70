/// <summary>
/// Parses an element attribute as an integer and records a style property when the attribute exists
/// but the formatter yields no value. Elements without the attribute are left unchanged.
/// </summary>
internal sealed class MissingValueValidator : AttributeProcessor
{
  public void CheckRequiredValue(Element6 element, CssStyleDeclaration style)
  {
    if (!Accessors.HasAttributeNode(element, Config2.CatalogKeys.CatalogKey040))
      return;
    Optional2<int> result = FormatterPresets.intFormatter.__ne53474fd0ba227c1a2f6bf25(Accessors.GetAttribute(element, Config2.CatalogKeys.CatalogKey040));
    if (result.HasValue())
      return;
    CssStyleDeclaration declaration = style;
    string name = StringDecoder2.GetString(1580448018);
    string message = StringDecoder2.GetString(1580448060);
    int value = result.GetValue();
    declaration.SetProperty(name, message + value.ToString());
  }
}
