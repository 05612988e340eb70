/*
 * List of tree nodes with add, remove, and a filter driven by a visitor.
 */
using System.Collections.Generic;

internal interface IItemList3
{
	List<ITreeNode> GetItems();

	void AddItem(ITreeNode item);

	void RemoveItem(ITreeNode item);

	void ApplyFilter(IVisitor2 visitor);
}
