/*
 * A mutable tree node that holds a declaration, text, four position numbers, a parent link and
 * four lists: child scopes, parse items, sheet records and unique names. The constructor fills
 * every list, and the setters can later replace them. Parent and child links are kept separately.
 */
using System.Collections.Generic;

internal sealed class NodeScope {

  private CombinedFragmentType declaration;

  private string text;

  private int ordinal;

  private int level;

  private int column;

  private int offset;

  private List<NodeScope> children;

  private List<ParseItem> entries;

  private List<SheetPartData> records;

  private List<string> names;

  /// <summary>
  /// No list setter updates this link; SetParent must be called on each child on its own.
  /// </summary>
  private NodeScope parent;

  /// <summary>
  /// All four lists start empty, so the getters do not return null unless a setter stores null.
  /// </summary>
  public NodeScope() {
    children = new List<NodeScope>();
    entries = new List<ParseItem>();
    records = new List<SheetPartData>();
    names = new List<string>();
  }

  public NodeScope GetParent() {
    return this.parent;
  }

  public void SetParent(NodeScope value) {
    this.parent = value;
  }

  public List<string> GetNames() {
    return names;
  }

  /// <summary>
  /// Despite the name, this overload replaces the name list. It also bypasses the duplicate check
  /// that AddName performs.
  /// </summary>
  public void SetChildren(List<string> value) {
    this.names = value;
  }

  public CombinedFragmentType GetDeclaration() {
    return declaration;
  }

  public void SetDeclaration(CombinedFragmentType value) {
    this.declaration = value;
  }

  public string GetText() {
    return text;
  }

  public void SetText(string value) {
    this.text = value;
  }

  public int GetOrdinal() {
    return ordinal;
  }

  public void SetOrdinal(int value) {
    this.ordinal = value;
  }

  public int GetLevel() {
    return level;
  }

  public void SetLevel(int value) {
    this.level = value;
  }

  public int GetColumn() {
    return column;
  }

  public void SetColumn(int value) {
    this.column = value;
  }

  public int GetOffset() {
    return offset;
  }

  public void SetOffset(int value) {
    this.offset = value;
  }

  /// <summary>
  /// Returns the live list, so a caller's changes alter this node's children directly.
  /// </summary>
  public List<NodeScope> GetChildren() {
    return children;
  }

  public void SetChildren(List<NodeScope> value) {
    this.children = value;
  }

  public List<ParseItem> GetEntries() {
    return entries;
  }

  /// <summary>
  /// The SetChildren overloads are chosen by the list's element type; this one replaces entries and
  /// the next replaces records.
  /// </summary>
  public void SetChildren(List<ParseItem> value) {
    this.entries = value;
  }

  public List<SheetPartData> GetRecords() {
    return records;
  }

  public void SetChildren(List<SheetPartData> value) {
    this.records = value;
  }

  public void AddName(string name) {
    // A linear Contains keeps names unique; adding the same name twice leaves a single entry.
    if (!this.names.Contains(name)) {
      this.names.Add(name);
    }
  }

  public bool HasName(string name) {
    return names.Contains(name);
  }
}
