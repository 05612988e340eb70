/*
 * Attribute table that is also a dictionary item and scene node, enumerable as string-keyed
 * IDictionaryItem pairs, with accessors for metadata, entries, keys and values.
 */
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Internal.Html.Dom
{
	internal interface INameTable : IAttributeTable, IDictionaryItem, ISceneNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDictionaryItem>>, System.Collections.IEnumerable
	{
		IDescriptor GetMetadata();
		IScriptObject GetEntries();
		IScriptObject GetKeys();
		INumericValue GetValues2();
	}
}
