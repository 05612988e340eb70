/*
 * Filters a document subtree in place. A tree walker visits each node, the resolvers' flags are
 * OR-combined before and after the node's children are visited, and any node whose combined result
 * is Remove is detached from its parent.
 */
using System.Collections.Generic;

internal static class NodeFilterExtensions
{
	private static bool FilterSubtree(ITreeWalker walker, IEnumerable<IBindingResolver> resolvers)
	{
		Node4 node = walker.CurrentNode2;
		if (node == null)
		{
			return true;
		}
		FilterResult result = default(FilterResult);
		foreach (IBindingResolver resolver in resolvers)
		{
			// Flags accumulate across resolvers, and the loop stops early once the combined value
			// equals Remove.
			result |= resolver.Resolve(node);
			if (result == FilterResult.Remove)
			{
				break;
			}
		}
		if (result != FilterResult.Remove)
		{
			if (walker.FirstChild() != null)
			{
				bool completed = true;
				// A false return means the child was removed and the walker already sits on its
				// next sibling, so the loop repeats without calling NextSibling.
				do
				{
					completed = FilterSubtree(walker, resolvers);
				}
				while (!completed || walker.NextSibling() != null);
			}
			foreach (IBindingResolver resolver in resolvers)
			{
				result |= resolver.Resolve2(node);
				if (result == FilterResult.Remove)
				{
					break;
				}
			}
		}
		if (result == FilterResult.Remove)
		{
			Node4 parent = node.ParentNode;
			if (parent != null)
			{
				Node4 next = node.NextSibling;
				parent.RemoveChild(node);
				if (next != null)
				{
					// The caller's loop resumes from this sibling, because the removed node is no
					// longer linked to it.
					walker.CurrentNode2 = next;
					return false;
				}
			}
		}
		else
		{
			walker.CurrentNode2 = node;
		}
		return true;
	}

	public static void ApplyToNode(this Node4 node, IEnumerable<IBindingResolver> resolvers)
	{
		if (node.OwnerDocument == null)
		{
			return;
		}
		DomDocument document = node.OwnerDocument;
		// The mask passed here has all 32 bits set.
		FilterSubtree(document.CreateTreeWalker(node, 4294967295L, null), resolvers);
	}
}
