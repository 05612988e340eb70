/// <summary>
/// Value type for selectors, which also supplies a filtering pass. The pass walks a document with a
/// FilterWalker and copies its nodes into a result tree, skipping a matched node when the walker
/// reports its subtree consumed. The instance Apply returns false; the static overloads run the
/// walk, the second one at any depth.
/// </summary>
internal abstract class SelectorBase : ValueBase, IFilterMatcher
{
	public override int GetKindCode()
	{
		return ValueKinds.Selector;
	}

	public override string GetDisplayName()
	{
		return TextConverter.ToText(GetValue());
	}

	public override bool IsSameKind(ValueBase other)
	{
		return other is SelectorBase;
	}

	public override bool IsSpecialValue()
	{
		return false;
	}

	public virtual bool Apply(FilterWalker walker)
	{
		return false;
	}

	public static DocumentTree Apply(FilterWalker walker, SelectorBase[] selectors, int depth)
	{
		// A negative depth tries the selectors on every element; otherwise only elements exactly
		// depth levels below the start are tried, and none after the first match. Example:
		// starting at depth 2 with depth 1, only depth-3 elements are tried.
		int startDepth = walker.GetDepth();
		bool matchedAtDepth = false;
		while (walker.Read())
		{
			bool matched = false;
			if (!matchedAtDepth && walker.IsElement())
			{
				for (int i = 0; !matched && i < selectors.Length; i++)
				{
					if (depth < 0)
					{
						matched = walker.TryMatch(selectors[i]);
					}
					else if (walker.GetDepth() == startDepth + depth)
					{
						matched = walker.TryMatch(selectors[i]);
						if (matched)
						{
							matchedAtDepth = true;
						}
					}
				}
			}
			// A node is copied unless a selector matched it and the walker reports its subtree
			// consumed.
			if (!matched || !walker.IsSubtreeConsumed())
			{
				walker.CopyCurrent();
			}
			walker.Advance();
		}
		return walker.GetResult();
	}

	public static DocumentTree Apply(DocumentTree source, string name, string namespaceUri, string baseUri, SelectorBase[] selectors, IResourceOpener opener)
	{
		return Apply(new FilterWalker(source, name, namespaceUri, baseUri, opener), selectors, -1);
	}
}
