/*
 * Declares an enumerable map of named IDictionaryItem values. It also links to a parent map, a
 * child map, an owning element and a string table.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAttributeMap : IAttributeTable, IDictionaryItem, ISceneNode, IEnumerable<KeyValuePair<string, IDictionaryItem>>, IEnumerable
{
	IDescriptor GetAttributes();

	IAttributeDictionary GetOwnerElement2();

	IAttributeMap GetParentMap();

	IAttributeMap GetChildMap();

	IElementNode GetOwnerElement();

	IBoxSpacing GetStringTable();
}
