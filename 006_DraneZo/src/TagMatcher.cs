/*
 * Tests whether an element matches a selector chain. MatchNode and MatchNodes load an
 * ElementCursor with a ChainWriter and its node, building the writer's context through pathBuilder
 * first when the Image flag is set. MatchCursor requires the cursor's category to equal the
 * schema's. MatchesChain checks the simple selector at Brush, then moves Brush to Previous and
 * lets the combinator decide whether the rest must match the same element, its parent, any
 * ancestor, the previous sibling or any earlier sibling. Each step rents a cursor from
 * ElementCursor.Pool and returns it on both the match and no-match exits.
 */
using System;
using System.Runtime.CompilerServices;

sealed class TagMatcher
{
	private readonly Context8 flags;
	private readonly PathBuilder16 pathBuilder;
	internal TagMatcher(Context8 filterFlag, PathBuilder16 resources)
	{
		flags = filterFlag;
		pathBuilder = resources;
	}
	public bool MatchNode(ChainWriter srcDocPartElement, ElementCursor set)
	{
		if ((flags & Context8.Image) != 0)
		{
			set.Theme = srcDocPartElement;
			set.Brush = srcDocPartElement.node;
			// The context is built once per writer and kept on it, so later calls reuse it.
			if (null == srcDocPartElement.context)
				srcDocPartElement.context = pathBuilder.Build(srcDocPartElement);
			return MatchCursor(set);
		}
		else
		{
			set.Theme = srcDocPartElement;
			set.Brush = srcDocPartElement.node;
			return MatchCursor(set);
		}
	}
	public bool MatchNodes(ElementList2 srcs, ElementCursor set)
	{
		// Stops at the first matching writer, and an empty list gives false. The one cursor is
		// overwritten on each pass.
		int cnt = srcs.Count();
		if ((flags & Context8.Image) != 0)
		{
			for (int i = 0; i < cnt; i++)
			{
				ChainWriter _srcDocPartElement = srcs[i];
				set.Theme = _srcDocPartElement;
				set.Brush = _srcDocPartElement.node;
				if (null == _srcDocPartElement.context)
					_srcDocPartElement.context = pathBuilder.Build(_srcDocPartElement);
				if (MatchCursor(set))
				{
					return true;
				}
			}
			return false;
		}
		else
		{
			for (int i = 0; i < cnt; i++)
			{
				ChainWriter _src2 = srcs[i];
				set.Theme = _src2;
				set.Brush = _src2.node;
				if (MatchCursor(set))
				{
					return true;
				}
			}
			return false;
		}
	}
	private bool MatchCursor(ElementCursor set)
	{
		TextBoundary category = set.Category;

		if (category == set.Theme.GetSchema().GetCategory())
			return MatchesChain(set);
		else
			return false;
	}
	private bool MatchesSimple(ElementCursor set)
	{
		SelectorNode elem = set.Brush;
		NodeKind7 type = elem.Kind;
		if (type == NodeKind7.Inherited)
			return ConditionMatchers.MatchesInheritedRule(set);
		else if (type == NodeKind7.NameValue)
			return ConditionMatchers.MatchesNameValue(set);
		else if (type == NodeKind7.NameSet)
			return ConditionMatchers.MatchesNameSet(set);
		else if (elem.IsAttributeSelector())
		{
			// Attribute selectors fail outright without an enabled filter on the cursor.
			if (null == set.Filter || !set.Filter.IsEnabled())
				return false;
			else
				return ConditionMatchers.MatchesAnyCandidate(set);
		}
		else if (type == NodeKind7.PseudoClass)
		{
			// For a negation, each inner chain is tried on a pooled cursor assigned from the
			// current one. Any match makes the whole test fail, and no match makes it pass.
			if (elem.GetPseudoClass() == NodeTestKind.Not)
			{
				ElementList2 inner = elem.Context;
				int cnt = inner.Count();
				ElementCursor _set = ElementCursor.Pool.Rent();
				for (int i = 0; i < cnt; i++)
				{
					ChainWriter element = inner[i];
					_set.Theme = element;
					_set.Brush = element.node;
					_set.Assign(set);
					if (MatchesChain(_set))
					{
						ElementCursor.Pool.Return(_set);
						return false;
					}
				}
				ElementCursor.Pool.Return(_set);
				return true;
			}
			else
				return ConditionMatchers.MatchesNodeKind(set);
		}
		else if (type == NodeKind7.PseudoElement)
		{
			return elem.GetPseudoElement() == set.Category;
		}
		else if (type == NodeKind7.Nth)
		{
			// With an argument, the source's step and offset must both equal the argument's.
			// Without one, the node's kind is tested as a bit mask against NthFlags.
			if (null != elem.Argument)
				return set.Source != null && set.Source.GetStep() == elem.Argument.GetStep() && set.Source.GetOffset() == elem.Argument.GetOffset();
			else
				return (set.NthFlags & elem.GetNthKind()) != 0;
		}
		else if (type == NodeKind7.InheritedScope)
			return ConditionMatchers.MatchesInheritedRule(set);

		return false;
	}
	private bool MatchesChain(ElementCursor set)
	{
		if (!MatchesSimple(set))
			return false;

		SelectorNode node = set.Brush;

		if (null == node.Previous)
			return true;
		else
		{
			set.Brush = node.Previous;
			// Brush is moved on the caller's cursor itself, so after this call the cursor no
			// longer points at the node it started with. None and Compound keep testing the same
			// element.
			switch (node.Modifiers)
			{
				case Combinator.None:
				case Combinator.Compound:
					return MatchesChain(set);
				case Combinator.Child:
					return MatchesParent(set);
				case Combinator.Descendant:
					return MatchesAncestor(set);
				case Combinator.Adjacent:
					return MatchesPreviousSibling(set);
				case Combinator.Sibling:
					return MatchesAnyPreviousSibling(set);
			}
		}
		return false;
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool MatchesParent(ElementCursor set)
	{
		if (null == set.Element.ParentElement)
			return false;

		ElementCursor _set = ElementCursor.Pool.Rent();
		_set.Theme = set.Theme;
		_set.Brush = set.Brush;
		_set.IsDetached = set.IsDetached;
		// Brush has already been moved to the next node, so the parent is tested against the rest
		// of the chain.
		_set.Assign(set.Element.ParentElement);
		bool result = MatchesChain(_set);
		ElementCursor.Pool.Return(_set);
		return result;
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool MatchesAncestor(ElementCursor set)
	{
		if (null == set.Element.ParentElement)
			return false;

		ElementCursor _set = ElementCursor.Pool.Rent();
		_set.Theme = set.Theme;
		_set.IsDetached = set.IsDetached;
		// Brush is reset on each pass because MatchesChain advances it along Previous while
		// matching.
		for (Element6 ancestor = set.Element.ParentElement; ancestor != null; ancestor = ancestor.ParentElement)
		{
			_set.Assign(ancestor);
			_set.Brush = set.Brush;
			if (MatchesChain(_set))
			{
				ElementCursor.Pool.Return(_set);
				return true;
			}
		}
		ElementCursor.Pool.Return(_set);
		return false;
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool MatchesPreviousSibling(ElementCursor set)
	{
		Element6 sibling = set.Element.PreviousElementSibling;
		if (null == sibling)
			return false;

		ElementCursor _set = ElementCursor.Pool.Rent();
		_set.Theme = set.Theme;
		_set.Brush = set.Brush;
		_set.IsDetached = set.IsDetached;
		_set.Assign(sibling);
		if (MatchesChain(_set))
		{
			ElementCursor.Pool.Return(_set);
			return true;
		}
		ElementCursor.Pool.Return(_set);
		return false;
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool MatchesAnyPreviousSibling(ElementCursor set)
	{
		ElementCursor _set = ElementCursor.Pool.Rent();
		_set.Theme = set.Theme;
		_set.IsDetached = set.IsDetached;
		// As in MatchesAncestor, Brush is restored per sibling, and the walk goes back to the
		// first sibling before failing.
		for (Element6 sibling = set.Element.PreviousElementSibling; sibling != null; sibling = sibling.PreviousElementSibling)
		{
			_set.Assign(sibling);
			_set.Brush = set.Brush;
			if (MatchesChain(_set))
			{
				ElementCursor.Pool.Return(_set);
				return true;
			}
		}
		ElementCursor.Pool.Return(_set);
		return false;
	}
}
