/*
 * String-keyed map of IStreamObject children, also addressable through INamedValue keys, with add,
 * set, remove, lock check, nested lookup along a key path, and a search that returns matching
 * paths as lists of keys.
 */
using System.Collections;
using System.Collections.Generic;

#nullable disable
internal interface INamedValueMap : IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
  ICollection<IStreamObject> GetValues();

  Dictionary<string, IStreamObject>.KeyCollection Keys();

  bool IsLocked();

  PdfStream GetLayout();

  IStreamObject GetChild(string p0);

  IStreamObject GetChild(INamedValue p0);

  /// <summary>
  /// Each key kind has an overload taking an extra IStreamObject and a bool besides the key.
  /// </summary>
  IStreamObject GetChild(INamedValue p0, IStreamObject p1, bool p2);

  IStreamObject GetChild(string p0, IStreamObject p1, bool p2);

  void AddChild(string p0, IStreamObject p1);

  void AddChild(INamedValue p0, IStreamObject p1);

  bool ContainsKey(string p0);

  bool ContainsKey(INamedValue p0);

  void SetChild(INamedValue p0, IStreamObject p1);

  void SetChild(string p0, IStreamObject p1);

  void RemoveChild(string p0);

  void RemoveChild(INamedValue p0);

  IStreamObject GetNodeByPath(string[] p0);

  IStreamObject GetNodeByPath(IEnumerable<string> p0);

  List<List<string>> FindPaths(string p0);
}
