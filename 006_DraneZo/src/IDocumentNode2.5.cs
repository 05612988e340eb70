/// <summary>
/// Named document node contract. Name, title and alias are read-write, while parent, children,
/// child count, attributes, content and styles are read-only. GetHeader looks up a stream header
/// for each font format.
/// </summary>
internal interface IDocumentNode2
{
  FontFormat GetKind();

  string GetName();

  void SetName(string name);

  DocumentFolder GetParent();

  string GetTitle();

  void SetTitle(string title);

  string GetAlias();

  void SetAlias(string alias);

  DocumentChild GetFirstChild();

  DocumentChild GetLastChild();

  int GetChildCount();

  AttributeSet GetAttributes();

  IObjectTable GetContent();

  IGlyphSource GetStyles();

  PageObject GetPath();

  IDocumentWriter GetEvents();

  StreamHeader GetHeader(FontFormat format);
}
