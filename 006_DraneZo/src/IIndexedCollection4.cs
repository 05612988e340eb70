/*
 * Enumerable collection of IXmlNodeInfo items with a count, an int indexer and lookup by name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IIndexedCollection4 : System.Collections.Generic.IEnumerable<IXmlNodeInfo>, System.Collections.IEnumerable
{
int GetCount();
IXmlNodeInfo this[int index] { get; }
IXmlNodeInfo Find(string name);
}
