/*
 * Handler host for a tree of ocq nodes that tracks a root and a current node, with visitor
 * children and a linked list of nodes.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind((VersionLevel)1)]
internal interface ITreeContainer : IHandlerHost2
{
	ocq GetRoot();

	void SetRoot(ocq root);

	ocq GetCurrent();

	void SetCurrent(ocq current);

	List<NodeVisitor2> GetChildren();

	LinkedList<ocq> GetNodes();

	/// <summary>
	/// Contains tests for a node by its string name.
	/// </summary>
	bool Contains(string name);
}
