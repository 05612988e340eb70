/*
 * String-keyed map of INode2 values that is itself a node and a document context, and it
 * enumerates as key–value pairs. Most operations come as two overloads, one taking a string key
 * and one taking an INamedValue key. Select walks a path of keys given as an array or a sequence,
 * and SplitPath breaks a path string into lists of strings.
 */
using System.Collections.Generic;
using System.Collections;

interface INameValueMap : INode2, IDocumentContext, IEnumerable<KeyValuePair<string, INode2>>, IEnumerable {
  ICollection<INode2> Values();
  /// <summary>
  /// Keys is typed as Dictionary&lt;string, INode2&gt;.KeyCollection, so an implementation must
  /// supply that concrete collection type.
  /// </summary>
  Dictionary<string, INode2>.KeyCollection Keys();
  bool IsReadOnly();
  IPdfStreamMap Enumerate();
  INode2 Get(string key);
  INode2 Get(INamedValue key);
  /// <summary>
  /// Replace and its string overload take an overwrite flag that decides whether an existing entry
  /// may be replaced.
  /// </summary>
  INode2 Replace(INamedValue key, INode2 value, bool overwrite);
  INode2 Replace(string key, INode2 value, bool overwrite);
  void Add(string key, INode2 value);
  void Add(INamedValue key, INode2 value);
  bool ContainsKey(string key);
  bool ContainsKey(INamedValue key);
  void Set(INamedValue key, INode2 value);
  void Set(string key, INode2 value);
  void Remove(string key);
  void Remove(INamedValue key);
  INode2 Select(string[] path);
  INode2 Select(IEnumerable<string> path);
  List<List<string>> SplitPath(string path);
}
