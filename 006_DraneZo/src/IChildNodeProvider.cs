/*
 * Gives a current INode, the list of INode items, and whether any children exist.
 */
using System.Collections.Generic;

internal interface IChildNodeProvider
{
	INode Current();

	List<INode> Items();

	bool HasChildren();
}
