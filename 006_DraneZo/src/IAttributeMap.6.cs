using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Dictionary-like PDF node enumerable as string-to-IPdfNode pairs, adding accessors for keys,
/// names, emptiness checks and an iterator.
/// </summary>
internal interface IAttributeMap : IMutableDictionary, IPdfNode, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfNode>>, IEnumerable
{
  IStringValue GetNode();
  IPdfNode GetValue();
  IActivatable GetKeys2();
  IActivatable GetNames();
  bool IsEmpty2();
  bool HasItems();
  IVectorMath2 GetIterator();
}
