/*
 * Extends IXmpNode, enumerates IXmpNode children and indexes them by string name, with parts and
 * removal by name.
 */
using System.Collections.Generic;

internal interface INamedNodeList : IXmpNode, gqa, IIndexedCollection4, IEnumerable<IXmpNode>
{
	IXmpNode this[string name] { get; }

	sp[] GetParts();

	void RemoveByName(string aliasName);
}
