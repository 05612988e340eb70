/// <summary>
/// Document node contract that adds identity, bounds, visibility, lock and edit state, and text
/// measurement to a styled node. MeasureText is overloaded from the simplest form, a string and a
/// font size, up to a slice of a run given by start and length with optional glyph output and
/// wrapping; one void overload hands back width, height, glyphs and a truncation flag through out
/// parameters instead of returning one width. TryCreateRun follows the Try pattern, returning false
/// instead of a run when it cannot build one from a string or a uuz source.
/// </summary>
internal interface IDocumentNode2 : IStyledNode, PdfObject, IObjectNode {
  ILabelledValue GetAttributes();
  ILabelledValue GetIdentifier();
  ILabelledValue GetLabel();
  IDocumentNode GetStyle();
  IDocumentContext2 GetContext();
  FontPair GetBounds();
  IDocumentContext2 GetContainer();
  FontPair GetExtent();
  bool IsVisible();
  bool IsActive();
  bool IsLocked();
  void SetLocked(bool locked);
  bool IsEmpty();
  bool IsDirty();
  string GetDescription();
  string GetTitle();
  string GetText();
  double MeasureText(string text, double fontSize);
  double MeasureText(string text, double fontSize, out uxt[] glyphs);
  double MeasureText(ITextRun run, double fontSize);
  double MeasureText(ITextRun run, double fontSize, out uxt[] glyphs);
  void MeasureText(ITextRun run, double fontSize, out double width, out double height, out uxt[] glyphs, out bool truncated, bool wrap);
  double MeasureText(ITextRun run, int start, int length, double fontSize);
  double MeasureText(ITextRun run, int start, int length, double fontSize, out uxt[] glyphs);
  double MeasureText(ITextRun run, int start, int length, double fontSize, out uxt[] glyphs, bool wrap);
  double MeasureChar(char character, double fontSize);
  double GetWidth();
  string FormatText(ITextRun run, bool trim);
  string FormatText(ITextRun run);
  double ToPoints(double value);
  double ToPixels(double value);
  double Normalize(double value);
  double Denormalize(double value);
  bool TryCreateRun(uuz source, out ITextRun run, IFlagged22 flags);
  bool TryCreateRun(string text, out ITextRun run, IFlagged22 flags);
  ITextDecoder CreateCursor();
  void Reset();
  void Commit();
  void Flush();
  bool IsValid();
  bool IsReadOnly();
  bool CanEdit();
  bool CanRender();
}
