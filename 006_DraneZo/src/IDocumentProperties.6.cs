using System;

/// <summary> 
/// This class represent document information dictionary, contains such 
/// information as document's title, author, subject, date of creation and 
/// modification.
/// </summary>
internal interface IDocumentProperties
{
  IMutableDictionary GetParent();

  string GetTitle();

  void SetTitle(string value);

  string GetAuthor();

  void SetAuthor(string value);

  string GetSubject();

  void SetSubject(string value);

  string GetKeywords();

  void SetKeywords(string value);

  string GetCreator();

  void SetCreator(string value);

  /// <summary>
  /// Producer has a getter only; no setter is declared alongside it.
  /// </summary>
  string GetProducer();

  DateTime GetCreationDate();

  void SetCreationDate(DateTime value);

  /// <summary>
  /// Creation time is split into a DateTime plus a separate TimeSpan offset.
  /// </summary>
  TimeSpan GetOffset();

  void SetOffset(TimeSpan value);

  DateTime GetModifiedDate();

  void SetModifiedDate(DateTime value);

  /// <summary>
  /// The modified date keeps its own offset, independent of the creation offset.
  /// </summary>
  TimeSpan GetModifiedOffset();

  void SetModifiedOffset(TimeSpan value);

  bool HasEncryption();

  void SetEncryption(bool value);

  string GetPassword();

  void SetPassword(string value);
}
