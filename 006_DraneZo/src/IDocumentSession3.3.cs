/*
 * Session node contract built on the tree, document-node and child contracts. It has paired
 * getters and setters for style, state, format and border, plus owner access. Update takes either
 * border data or raw bytes, each with a replace flag.
 */
using DraneZo;

internal interface IDocumentSession3 : ITreeNode2, IDocumentNode3, IChildCollection
{
  IPdfDictionary GetDictionary();

  INamedText GetStyle();

  void SetStyle(INamedText style);

  IItemIndex GetSettings();

  SessionState GetState();

  void SetState(SessionState state);

  IPdfDictionary GetName();

  IItemList2 GetItems();

  /// <summary>
  /// The owner is read through GetOwner2 but written through SetOwner, so the two names do not
  /// match.
  /// </summary>
  IDocumentNode3 GetOwner2();

  void SetOwner(IDocumentNode3 owner);

  IPdfDictionary GetTitle();

  INamedNodeSet GetAnchors();

  IEntryMap GetCursor();

  IPdfDictionary GetLabel();

  ITreeNode2 GetChild();

  IAttributeMap GetFormat();

  void SetFormat(IAttributeMap format);

  BorderData GetBorder();

  void SetBorder(BorderData border);

  FillData GetFill();

  IPdfDictionary GetCaption();

  void Update(BorderData border, bool replace);

  void Update(byte[] data, bool replace);

  object GetTag();

  void Refresh();

  void SetProperty(string name, IDocumentNode3 value);

  INamedNodeSet GetAnchorSource(bool create);
}
