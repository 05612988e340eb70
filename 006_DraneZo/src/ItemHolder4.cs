/*
 * Holds a list of text nodes whose setter is private, reachable only through Clone and the nested
 * ItemHolderExtensions.AssignItems.
 */
using System.Collections.Generic;
using System.Linq;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Type | ElementKind.Member)]
internal sealed class ItemHolder4
{
	private System.Collections.Generic.IList<TextNode> items;
	public System.Collections.Generic.IList<TextNode> GetItems()
	{
		return items;
	}
	private void SetItems(System.Collections.Generic.IList<TextNode> ilist)
	{
		items = ilist;
	}
	///
	/// Clone of the object
	///
	internal ItemHolder4 Clone()
	{
		// A memberwise clone shares the list, so it is replaced with an array copy; the clone's
		// list is then fixed-size, and Add or Remove on it throws NotSupportedException.
		ItemHolder4 category = (ItemHolder4)this.MemberwiseClone();
		if (GetItems() != null)
		{
			category.SetItems(GetItems().ToArray());
		}
		return category;
	}
	internal static class ItemHolderExtensions
	{
		public static void AssignItems(ItemHolder4 thiz, System.Collections.Generic.IList<TextNode> filters)
		{
			thiz.SetItems(filters);
		}
	}
}
