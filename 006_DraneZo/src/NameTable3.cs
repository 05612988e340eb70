/*
 * Keyword property whose lookup table registers two decoded names. Its initial value is the second
 * registered entry.
 */
#nullable disable

internal sealed class NameTable3 : NamedValueParser
{
  private static Registry2<CssValue3> values;

  static NameTable3()
  {
    NameTable3.values = new Registry2<CssValue3>();
    NameTable3.values.fauj(StringDecoder2.GetString(1580679383), ValueCatalog.Palette.afrq);
    NameTable3.values.fauj(StringDecoder2.GetString(1580456777), ValueCatalog.Palette.afrr);
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override string GetKeyName()
  {
    return StringDecoder2.GetString(1580725400);
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override ValueKind2 GetValueType() => ValueKind2.Keyword;

  [System.Runtime.CompilerServices.SpecialName]
  public override bool __n9d64a99af659c8417d6daca9() => true;

  /// <summary>
  /// The initial value is the same object as the second entry registered in the static constructor.
  /// </summary>
  public override CssValue3 GetInitialValue() => ValueCatalog.Palette.afrr;

  public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424() => NameTable3.values;
}
