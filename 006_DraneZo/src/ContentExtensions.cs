/*
 * Extension methods on ParagraphStyleBase that yield a content block, its attribute names and its
 * entries. When GetContentElement returns a ContentElement2, each value comes from that element.
 * Otherwise ResolveContent builds a block with ContentBlock.Create, and the two list methods fill
 * a new list from the given key through ContentElement2's static collectors.
 */
using System.Collections.Generic;

internal static class ContentExtensions
{
	internal static ContentBlock ResolveContent(this ParagraphStyleBase _this)
	{
		if (_this.GetContentElement() is ContentElement2)
			return ((ContentElement2)_this.GetContentElement()).GetContentBlock();
		else
			return ContentBlock.Create(_this, false, false);
	}
	
	internal static List<AttributeName2> ResolveItems(this ParagraphStyleBase _this, ContentBlock key)
	{
		List<AttributeName2> lst;
		// The key is ignored on this branch.
		if (_this.GetContentElement() is ContentElement2)
			lst = ((ContentElement2)_this.GetContentElement()).GetAttributeNames();
		else
		{
			lst = new List<AttributeName2>();
			ContentElement2.CollectAttributeNames(key, lst);
		}
		return lst;
	}
	
	internal static List<ContentElement2.ContentEntry> ResolveEntries(this ParagraphStyleBase _this, ContentBlock key)
	{
		List<ContentElement2.ContentEntry> lst;
		if (_this.GetContentElement() is ContentElement2)
			lst = ((ContentElement2)_this.GetContentElement()).GetEntries();
		else
		{
			lst = new List<ContentElement2.ContentEntry>();
			ContentElement2.CollectEntries(key, lst);
		}
		return lst;
	}
}
