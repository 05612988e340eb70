/*
 * Enumerable collection of tree nodes with a settable cursor position, an array of ChildItem
 * children and removal by name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface INodeList2 : ITreeNode3, ITraversable, INodeCollection, IEnumerable<ITreeNode3>, IEnumerable
{
	CursorPosition GetCursor();

	void SetCursor(CursorPosition cursor);

	ChildItem[] GetChildren2();

	void Remove(string name);
}
