/*
 * Structure item that has a child collection and a list of nested items.
 */
using System.Collections.Generic;

internal interface IStructNode : IStructItem
{
	INodeCollection GetChildren();

	List<IStructItem> GetItems();
}
