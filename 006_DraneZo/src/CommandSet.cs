/*
 * Defines a keyword-only resolver whose static constructor fills one shared registry with five
 * keyword-to-value pairs. GetKeywords hands back that registry, and the initial value matches the
 * first keyword's palette entry.
 */
using System.Runtime.CompilerServices;

internal sealed class CommandSet : ResolverBase4
{
  private static Registry2<CssValue3> keywords;

  static CommandSet()
  {
    // Filled once per type, so every instance and call shares these five entries; the first one
    // doubles as the initial value.
    keywords = new Registry2<CssValue3>();
    keywords.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.CommandDefault);
    keywords.Add(StringDecoder2.GetString(1580410503), ValueCatalog.Palette.CommandOption1);
    keywords.Add(StringDecoder2.GetString(1580410392), ValueCatalog.Palette.CommandOption2);
    keywords.Add(StringDecoder2.GetString(1580409663), ValueCatalog.Palette.CommandOption3);
    keywords.Add(StringDecoder2.GetString(1580409793), ValueCatalog.Palette.CommandOption4);
  }

  [SpecialName]
  public override string GetKeyName() => StringDecoder2.GetString(1580379001);

  [SpecialName]
  public override ValueKind2 GetValueType() => ValueKind2.CommandKeyword;

  [SpecialName]
  public override bool IsKeywordOnly() => true;

  public override CssValue3 GetInitialValue() => ValueCatalog.Palette.CommandDefault;

  public override Registry2<CssValue3> GetKeywords() => keywords;
}
