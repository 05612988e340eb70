/// <summary>
/// Keyword table for the Position property. The static constructor builds one lookup mapping ten
/// table strings to CSS values, and every instance returns it. The initial value ayew is the first
/// entry. ayew and ayiv are the two values that make CssDefaultValue.Resolve return aydr. Four
/// entries share keys and values with DisplayKeywordValues' table.
/// </summary>
internal sealed class PositionKeywordValues : EntryProvider
{
  private static Lookup<CssValue> keywords;

  static PositionKeywordValues()
  {
    PositionKeywordValues.keywords = new Lookup<CssValue>();
    PositionKeywordValues.keywords.anpj(StringTable2.ezih(936663617), CssValues.czi.ayew);
    PositionKeywordValues.keywords.anpj(StringTable2.ezih(936694592), CssValues.czi.ayiv);
    PositionKeywordValues.keywords.anpj(StringTable2.ezih(936656378), CssValues.czi.ayiw);
    PositionKeywordValues.keywords.anpj(StringTable2.ezih(936656373), CssValues.czi.ayix);
    PositionKeywordValues.keywords.anpj(StringTable2.ezih(936656256), CssValues.czi.ayiy);
    PositionKeywordValues.keywords.anpj(StringTable2.ezih(936656284), CssValues.czi.ayiz);
    PositionKeywordValues.keywords.anpj(StringTable2.ezih(936656303), CssValues.czi.ayja);
    PositionKeywordValues.keywords.anpj(StringTable2.ezih(936656193), CssValues.czi.ayjb);
    PositionKeywordValues.keywords.anpj(StringTable2.ezih(936656314), CssValues.czi.ayjc);
    PositionKeywordValues.keywords.anpj(StringTable2.ezih(936656310), CssValues.czi.ayjd);
  }

  public override string __ndda0a601cb8170c7a91cad7a() => StringTable2.ezih(936473033);

  public override CssValueType GetValueKind() => CssValueType.Position;

  public override bool __n1bd404801538898e3acda441() => false;

  public override CssValue GetInitialValue() => CssValues.czi.ayew;

  public override Lookup<CssValue> __n1a22037df339b2befde8cd7e() => PositionKeywordValues.keywords;
}
