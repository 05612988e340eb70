/*
 * Creates ITextMeasurer objects from a page context, or from a float, gradient and style, and
 * builds entry catalogs from string arrays.
 */
#nullable disable
internal interface IFactory3
{
  ITextMeasurer Create(
    IPageContext2 p0,
    ITextStyle p1);

  ITextMeasurer Create(
    float p0,
    IGradient p1,
    ITextStyle p2);

  ITextMeasurer Create(
    float p0,
    IGradient p1,
    ITextStyle p2,
    vho p3);

  IBlobDecoder GetDefaults();

  IEntryCatalog Build(
    string[] p0,
    bool p1);
}
