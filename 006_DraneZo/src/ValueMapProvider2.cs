/*
 * Resolves an inherited property whose values come from a fixed keyword table. The static
 * constructor fills the table once with five decoded keywords, each mapped to a
 * ValueCatalog.Palette value, and GetKeywordMap hands back that shared table. The initial value is
 * DefaultMappedValue, the same object stored under the third keyword.
 */
#nullable disable

internal sealed class ValueMapProvider2 : ResolverBase3
{
  private static Registry2<CssValue3> keywordMap;

  /// <summary>
  /// Runs once per type before first use, so every instance shares one registry filled in this
  /// order.
  /// </summary>
  static ValueMapProvider2()
  {
    ValueMapProvider2.keywordMap = new Registry2<CssValue3>();
    ValueMapProvider2.keywordMap.Add(StringDecoder2.GetString(1580456316), ValueCatalog.Palette.MappedValue1);
    ValueMapProvider2.keywordMap.Add(StringDecoder2.GetString(1580456304), ValueCatalog.Palette.MappedValue2);
    ValueMapProvider2.keywordMap.Add(StringDecoder2.GetString(1580679283), ValueCatalog.Palette.DefaultMappedValue);
    ValueMapProvider2.keywordMap.Add(StringDecoder2.GetString(1580456202), ValueCatalog.Palette.MappedValue3);
    ValueMapProvider2.keywordMap.Add(StringDecoder2.GetString(1580456223), ValueCatalog.Palette.MappedValue4);
  }

  public override string GetKeyName() => StringDecoder2.GetString(1580719682);

  public override ValueKind2 GetValueType() => ValueKind2.MappedKeyword;

  public override bool IsInherited() => true;

  public override CssValue3 GetInitialValue() => ValueCatalog.Palette.DefaultMappedValue;

  public override Registry2<CssValue3> GetKeywordMap() => ValueMapProvider2.keywordMap;
}
