/// <summary>
/// Sets a style sheet source and creates text measurers for a font, optionally tied to one
/// character.
/// </summary>
internal interface IParserHost {
  void SetSource(IStyleSheetHost source);
  ITextMeasurer CreateMeasurer(ns font);
  ITextMeasurer CreateMeasurer(ns font, char character);
}
