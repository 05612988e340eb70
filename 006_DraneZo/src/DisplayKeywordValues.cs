/// <summary>
/// Keyword table for the Display property. The static constructor builds one lookup from five table
/// strings to CSS values, and every instance returns it. The initial value ayiy is also the first
/// keyword's value.
/// </summary>
internal sealed class DisplayKeywordValues : EntryProvider
{
  private static Lookup<CssValue> keywords;

  static DisplayKeywordValues()
  {
    DisplayKeywordValues.keywords = new Lookup<CssValue>();
    // Four of these key and value pairs appear again in PositionKeywordValues' table.
    DisplayKeywordValues.keywords.anpj(StringTable2.ezih(936656256), CssValues.czi.ayiy);
    DisplayKeywordValues.keywords.anpj(StringTable2.ezih(936656284), CssValues.czi.ayiz);
    DisplayKeywordValues.keywords.anpj(StringTable2.ezih(936656378), CssValues.czi.ayiw);
    DisplayKeywordValues.keywords.anpj(StringTable2.ezih(936656373), CssValues.czi.ayix);
    DisplayKeywordValues.keywords.anpj(StringTable2.ezih(936380967), CssValues.czi.aylz);
  }

  public override string __ndda0a601cb8170c7a91cad7a() => StringTable2.ezih(936475267);

  public override CssValueType GetValueKind() => CssValueType.Display;

  public override bool __n1bd404801538898e3acda441() => false;

  public override CssValue GetInitialValue() => CssValues.czi.ayiy;

  public override Lookup<CssValue> __n1a22037df339b2befde8cd7e() => DisplayKeywordValues.keywords;
}
