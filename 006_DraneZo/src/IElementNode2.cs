/// <summary>
/// Element node contract in which text, label and title each have a getter and a setter overload.
/// The remaining members read parent, style, margin, padding, index, border, ids, children, shape
/// and writer, and Resolve maps a FontType2 to a FontLoader.
/// </summary>
interface IElementNode2 {
  FontType2 Parent();
  string Text();
  void Text(string text);
  StyleSheetRef Style();
  string Label();
  void Label(string label);
  string Title();
  void Title(string title);
  BoxSpacing Margin();
  BoxSpacing Padding();
  int Index();
  IGraphicsState7 Border();
  IIdTable2 Ids();
  IFontCatalog Children();
  FontProgram Shape();
  IWriter Writer();
  FontLoader Resolve(FontType2 type);
}
