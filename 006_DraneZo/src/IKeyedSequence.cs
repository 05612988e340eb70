/*
 * An attribute table with first and last MetadataStream access, a dictionary node, and a setter
 * for a MetadataStream value.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IKeyedSequence : IAttributeTable, IDictionaryItem, ISceneNode, IEnumerable<KeyValuePair<string, IDictionaryItem>>, IEnumerable
{
	MetadataStream GetFirst();

	IDictionaryNode GetNode();

	MetadataStream GetLast();

	void SetValue(MetadataStream v);
}
