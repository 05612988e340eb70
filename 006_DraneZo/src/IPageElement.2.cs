/// <summary>
/// Page element node that adds bounds, borders, state flags, number parsing of text sources, unit
/// conversions and render-tree invalidation, layout and arrange calls to IMutableNode.
/// </summary>
internal interface IPageElement : IMutableNode, IPdfNode, IDocumentNode
{
  IStringValue GetDescriptor();

  IStringValue GetContentBounds();

  IStringValue GetOuterBounds();

  IDocumentElement GetStyleSheet();

  IDocumentNode3 GetBorderLeft();

  FontFileInfo GetBorderStyle();

  IDocumentNode3 GetBorderRight();

  FontFileInfo GetBorderColor();

  bool IsVisible();

  bool IsEditable();

  bool IsFocusable();

  bool IsDisabled();

  void SetDisabled(bool disabled);

  bool IsSelected2();

  bool IsChecked();

  string GetTagName();

  string GetId();

  string GetClassName();

  /// <summary>
  /// Overloads take either a string or an ITextSource, each with or without an out array of svo
  /// parts, plus a defaultValue.
  /// </summary>
  double ReadNumber(string text, double defaultValue);

  double ReadNumber(string text, double defaultValue, out svo[] parts);

  double ReadNumber(ITextSource source, double defaultValue);

  double ReadNumber(ITextSource source, double defaultValue, out svo[] parts);

  /// <summary>
  /// Returns both width and height through out parameters, along with svo parts and an isRelative
  /// flag, and takes a strict switch.
  /// </summary>
  void Measure(
    ITextSource source,
    double defaultValue,
    out double width,
    out double height,
    out svo[] parts,
    out bool isRelative,
    bool strict);

  /// <summary>
  /// Takes an int start and length alongside the source; the third overload adds the same strict
  /// switch.
  /// </summary>
  double ReadRangeValue(ITextSource source, int start, int length, double defaultValue);

  double ReadRangeValue(ITextSource source, int start, int length, double defaultValue, out svo[] parts);

  double ReadRangeValue(ITextSource source, int start, int length, double defaultValue, out svo[] parts, bool strict);

  double ReadCharValue(char value, double defaultValue);

  double GetDefaultNumber();

  string FormatValue(ITextSource source, bool strict);

  string FormatValue(ITextSource source);

  double ToPoints(double value);

  double ToPixels(double value);

  double ToCentimeters(double value);

  double ToInches(double value);

  /// <summary>
  /// Try pattern: returns a bool and passes the parsed ITextSource out, from either rnz or string
  /// input.
  /// </summary>
  bool TryParseNode(rnz input, out ITextSource result, IValidityProvider validity);

  bool TryParseNode(string input, out ITextSource result, IValidityProvider validity);

  ITextLayout GetRenderTree();

  void Invalidate();

  void Relayout();

  void Arrange();

  bool IsInline();

  bool IsBlock();

  bool IsFloating();

  bool IsPositioned();

  xmw GetStateBag();

  void SetStateBag(xmw state);
}
