/// <summary>
/// Exposes a tree walker to scripts: DefineMembers registers four properties and seven methods
/// under names fetched from the resource table, and each delegate works on the walker instance
/// handed to it. Every node-returning member follows one pattern: a null result from the walker
/// comes back as null, otherwise the node is wrapped through CollectionWrapperFactory with the
/// binding's current context. Only the current node can be written, and the navigation methods
/// ignore their script arguments, so any position they depend on is held by the walker itself.
/// </summary>
internal sealed class NodeIteratorBinding : StylePropertyGroupBase<TreeWalker>
{
	public override string TypeName
	{
		get
		{
			return ResourceStrings.GetString(990705893);
		}
	}
	protected override void DefineMembers(PropertyCollectionBase<TreeWalker>.PropertyRegistrar builder)
	{
		// This is the only property registered with a setter as well as a getter, so scripts can
		// reposition the walker here; the other three pass null as setter.
		builder.AddProperty(ResourceStrings.GetString(990705878), ValueKind.ReadWrite, new PropertyGetter<TreeWalker, CssValue>(GetCurrentNode), new PropertySetter<TreeWalker, CssValue>(SetCurrentNode));
		builder.AddProperty(ResourceStrings.GetString(990392812), ValueKind.Readable, new PropertyGetter<TreeWalker, CssValue>(GetRoot), null);
		builder.AddProperty(ResourceStrings.GetString(990677427), ValueKind.Readable, new PropertyGetter<TreeWalker, CssValue>(GetWhatToShow), null);
		builder.AddProperty(ResourceStrings.GetString(990439232), ValueKind.Readable, new PropertyGetter<TreeWalker, CssValue>(GetFilter), null);
		// Methods receive a CssValue argument array, but none of the seven below reads it, so the
		// number of script arguments passed makes no difference to them.
		builder.AddMethod(ResourceStrings.GetString(990677212), new MethodDelegate<TreeWalker, CssValue[], CssValue>(CallGetNode));
		builder.AddMethod(ResourceStrings.GetString(990676778), new MethodDelegate<TreeWalker, CssValue[], CssValue>(CallFirstChild));
		builder.AddMethod(ResourceStrings.GetString(990676763), new MethodDelegate<TreeWalker, CssValue[], CssValue>(CallLastChild));
		builder.AddMethod(ResourceStrings.GetString(990676747), new MethodDelegate<TreeWalker, CssValue[], CssValue>(CallNextSibling));
		builder.AddMethod(ResourceStrings.GetString(990676833), new MethodDelegate<TreeWalker, CssValue[], CssValue>(CallParentNode));
		builder.AddMethod(ResourceStrings.GetString(990677395), new MethodDelegate<TreeWalker, CssValue[], CssValue>(CallNextNode));
		builder.AddMethod(ResourceStrings.GetString(990677420), new MethodDelegate<TreeWalker, CssValue[], CssValue>(CallPreviousNode));
	}
	private CssValue GetCurrentNode(TreeWalker walker)
	{
		FormInfo currentNode = walker.CurrentNode;
		if (currentNode == null)
		{
			return null;
		}
		// GetContext() is called when the getter runs, so the wrapped result is tied to the
		// context the binding has at that moment.
		return CollectionWrapperFactory.Wrap(currentNode, GetContext()).CreateResult();
	}
	private void SetCurrentNode(TreeWalker walker, CssValue value)
	{
		// The explicit cast throws InvalidCastException if the script value's object is not a
		// DomNode3, and in that case the walker is never assigned.
		walker.CurrentNode = (DomNode3)value.GetObject();
	}
	private CssValue GetRoot(TreeWalker walker)
	{
		FormInfo root = walker.Root;
		if (root == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(root, GetContext()).CreateResult();
	}
	private CssValue GetWhatToShow(TreeWalker walker)
	{
		// WhatToShow is boxed and handed to CreateValue as a plain value rather than wrapped like
		// the node members.
		return CreateValue((object)walker.WhatToShow);
	}
	private CssValue GetFilter(TreeWalker walker)
	{
		// The as-cast turns a filter that is not a FormInfo into null, so the script sees such a
		// filter exactly as it would see no filter.
		FormInfo filter = (object)walker.Filter as FormInfo;
		if (filter == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(filter, GetContext()).CreateResult();
	}
	private CssValue CallGetNode(TreeWalker walker, CssValue[] args)
	{
		FormInfo node = walker.getNode();
		if (node == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(node, GetContext()).CreateResult();
	}
	private CssValue CallFirstChild(TreeWalker walker, CssValue[] args)
	{
		FormInfo node = walker.firstChild();
		if (node == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(node, GetContext()).CreateResult();
	}
	private CssValue CallLastChild(TreeWalker walker, CssValue[] args)
	{
		FormInfo node = walker.lastChild();
		if (node == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(node, GetContext()).CreateResult();
	}
	private CssValue CallNextSibling(TreeWalker walker, CssValue[] args)
	{
		FormInfo node = walker.nextSibling();
		if (node == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(node, GetContext()).CreateResult();
	}
	private CssValue CallParentNode(TreeWalker walker, CssValue[] args)
	{
		FormInfo node = walker.parentNode();
		if (node == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(node, GetContext()).CreateResult();
	}
	private CssValue CallNextNode(TreeWalker walker, CssValue[] args)
	{
		FormInfo node = walker.nextNode();
		if (node == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(node, GetContext()).CreateResult();
	}
	private CssValue CallPreviousNode(TreeWalker walker, CssValue[] args)
	{
		FormInfo node = walker.previousNode();
		if (node == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Wrap(node, GetContext()).CreateResult();
	}
}
