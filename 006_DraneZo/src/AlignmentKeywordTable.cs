/// <summary>
/// Declares a non-inherited property of alignment type that starts as Alignment5. The static
/// constructor fills one shared Registry2 with six keyword strings, each mapped to an alignment
/// value from ValueCatalog.Palette. GetKeywords returns that same static instance on every call, so
/// any change made to it through one caller is seen by all others.
/// </summary>
internal sealed class AlignmentKeywordTable : ResolverBase4 {
  private static Registry2<CssValue3> keywords;

  static AlignmentKeywordTable() {
    keywords = new Registry2<CssValue3>();
    keywords.Add(StringDecoder2.GetString(1580691576), ValueCatalog.Palette.Alignment4);
    keywords.Add(StringDecoder2.GetString(1580691466), ValueCatalog.Palette.Alignment5);
    keywords.Add(StringDecoder2.GetString(1580457523), ValueCatalog.Palette.Alignment1);
    keywords.Add(StringDecoder2.GetString(1580691475), ValueCatalog.Palette.Alignment2);
    keywords.Add(StringDecoder2.GetString(1580718132), ValueCatalog.Palette.Alignment6);
    keywords.Add(StringDecoder2.GetString(1580691494), ValueCatalog.Palette.Alignment3);
  }

  public override string GetKeyName() {
    return StringDecoder2.GetString(1580376651);
  }

  public override ValueKind2 GetValueType() {
    return ValueKind2.Alignment;
  }

  public override bool IsInherited() {
    return false;
  }

  public override CssValue3 GetInitialValue() {
    return ValueCatalog.Palette.Alignment5;
  }

  public override Registry2<CssValue3> GetKeywords() {
    return keywords;
  }
}
