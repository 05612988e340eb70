/// <summary>
/// Style setters for font, decoration, state, color, width, alignment and scale. Every setter
/// except SetBold ends with an apply flag. CreateFont returns an IDecoder from a name, size and
/// FontStyle.
/// </summary>
internal interface IStyleSetter2 {
  void SetBold(bool bold);
  void SetFont(string name, bool bold, bool italic, float size, bool underline, bool apply);
  void SetFontName(string name, bool apply);
  void SetUnderline(bool underline, bool strikeout, float thickness, bool apply);
  void SetItalic(bool italic, bool oblique, bool apply);
  void SetItalic(bool italic, bool apply);
  void SetEnabled(bool enabled, bool apply);
  void SetOpacity(float opacity, bool apply);
  void SetColor(ClipShape color, bool apply);
  void SetReadOnly(bool readOnly, bool apply);
  void SetSelected(bool selected, bool apply);
  void SetWidth(float width, bool apply);
  void SetAlignment(int alignment, bool apply);
  void SetScale(float scale, bool apply);
  IDecoder CreateFont(string name, float size, System.Drawing.FontStyle style);
}
