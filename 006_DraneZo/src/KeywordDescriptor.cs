/*
 * Describes a keyword property that is not inherited, accepts two keywords mapped to the Auto and
 * Fixed palette values, and defaults to Auto.
 */
using System.Runtime.CompilerServices;

internal sealed class KeywordDescriptor : ResolverBase4
{
  /// <summary>
  /// Built once in the static constructor and returned by GetKeywords to every instance, so a
  /// change to it affects them all.
  /// </summary>
  private static Registry2<CssValue3> keywords;

  static KeywordDescriptor()
  {
    KeywordDescriptor.keywords = new Registry2<CssValue3>();
    KeywordDescriptor.keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Auto);
    KeywordDescriptor.keywords.Add(StringDecoder2.GetString(1580408862), ValueCatalog.Palette.Fixed);
  }

  [SpecialName]
  public override string Name() => StringDecoder2.GetString(1580378811);

  [SpecialName]
  public override ValueKind2 Kind()
  {
    return ValueKind2.KeywordProperty;
  }

  [SpecialName]
  public override bool IsInherited() => false;

  public override CssValue3 DefaultValue()
  {
    return ValueCatalog.Palette.Auto;
  }

  public override Registry2<CssValue3> GetKeywords()
  {
    return KeywordDescriptor.keywords;
  }
}
