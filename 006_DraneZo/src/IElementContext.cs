/// <summary>
/// Element node view with an owner, an editable namespace, prefix and local name, and first and
/// last child with a count. It also exposes attributes, styles, selection, text and markup. Clone
/// takes a FontFileFormat, the same type GetDocument returns.
/// </summary>
internal interface IElementContext {
  FontFileFormat GetDocument();
  string GetNamespace();
  void SetNamespace(string namespaceUri);
  FontFlags GetScope();
  string GetPrefix();
  void SetPrefix(string prefix);
  string GetLocalName();
  void SetLocalName(string localName);
  fau GetFirstChild();
  fau GetLastChild();
  int GetChildCount();
  IGeometryState2 GetAttributes();
  IObjectIdTable GetStyles();
  zz GetSelection();
  ITextPair GetText();
  ISerializer GetMarkup();
  IComparerBase Clone(FontFileFormat format);
}
