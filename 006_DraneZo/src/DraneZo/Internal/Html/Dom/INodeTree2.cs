/*
 * Tree node contract: children as an array, first and last child, a root collection, qjn items
 * searchable by IDictionaryItem, replace and remove by item, and leaf, empty and dirty checks.
 */
using System.Collections.Generic;

namespace DraneZo.Internal.Html.Dom
{
	internal interface INodeTree2 : IDictionaryNode, IDictionaryItem, ISceneNode
	{
		INodeTree2[] GetChildren();
		IBatchCollection GetRoot();
		qjn[] GetItems();
		bool IsLeaf();
		bool IsEmpty();
		bool IsDirty();
		INodeTree2 GetFirstChild();
		INodeTree2 GetLastChild();
		void ReplaceChild(IDictionaryItem oldChild, IDictionaryItem newChild);

		System.Collections.Generic.List<qjn> FindItems(IDictionaryItem item);
		void RemoveChild(IDictionaryItem child);
	}
}
