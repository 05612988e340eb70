/*
 * Defines a keyword-only named value whose static constructor builds one shared registry of two
 * keyword-to-value pairs. Its initial value is the same palette entry as the first keyword.
 */
using System.Runtime.CompilerServices;

internal sealed class AliasCommandSet : NamedValueParser
{
  private static Registry2<CssValue3> keywords;

  static AliasCommandSet()
  {
    // Built once per type, so every call to GetKeywords returns this same registry instance.
    keywords = new Registry2<CssValue3>();
    keywords.Add(StringDecoder2.GetString(1580697989), ValueCatalog.Palette.AliasDefault);
    keywords.Add(StringDecoder2.GetString(1580674161), ValueCatalog.Palette.AliasOption);
  }

  [SpecialName]
  public override string GetKeyName() => StringDecoder2.GetString(1580726219);

  [SpecialName]
  public override ValueKind2 GetValueType() => ValueKind2.AliasKeyword;

  [SpecialName]
  public override bool IsKeywordOnly() => true;

  public override CssValue3 GetInitialValue() => ValueCatalog.Palette.AliasDefault;

  public override Registry2<CssValue3> GetKeywords() => keywords;
}
