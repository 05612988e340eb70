/// <summary>
/// String-keyed dictionary of PdfObject values that can also be enumerated as key-value pairs. Most
/// operations come in pairs, one taking a plain string key and one an ILabelledValue key. The
/// GetValue overloads with a default value and a resolve flag give callers a fallback and a choice
/// about resolving, and GetByPath takes a sequence of keys rather than one. GetKeys returns the
/// Dictionary key collection type itself, so implementations must hand back that concrete type.
/// </summary>
internal interface IDocumentCollection : PdfObject, IObjectNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable {
  System.Collections.Generic.ICollection<PdfObject> GetValues();
  System.Collections.Generic.Dictionary<string, PdfObject>.KeyCollection GetKeys();
  bool IsEmpty();
  blq GetRootNode();
  PdfObject GetValue(string key);
  PdfObject GetValue(ILabelledValue key);
  PdfObject GetValue(ILabelledValue key, PdfObject defaultValue, bool resolve);
  PdfObject GetValue(string key, PdfObject defaultValue, bool resolve);
  void SetValue(string key, PdfObject value);
  void SetValue(ILabelledValue key, PdfObject value);
  bool ContainsKey(string key);
  bool ContainsKey(ILabelledValue key);
  void Add(ILabelledValue key, PdfObject value);
  void Add(string key, PdfObject value);
  void Remove(string key);
  void Remove(ILabelledValue key);
  PdfObject GetByPath(string[] path);
  PdfObject GetByPath(System.Collections.Generic.IEnumerable<string> path);
  System.Collections.Generic.List<System.Collections.Generic.List<string>> SplitRows(string text);
}
