/*
 * A node traversal of kind Flagged, always reversed, that takes its name and children from the
 * constructor and turns two boolean flags into direction writes that depend on its style's
 * alignment.
 */
using System;

internal sealed class FlaggedNode2 : NodeTraversal, CommentWrapper, IContentWriter, IPropertySet, IDisposable
{
	public FlaggedNode2(string name, NodeOptions options, ElementNode5.ChildList children)
		: base(options)
	{
		Name(name);
		Extent(children);
	}

	public override bool IsReversed()
	{
		return true;
	}

	public override NodeKind8 Font()
	{
		return NodeKind8.Flagged;
	}

	public override void SetFlags(bool first, bool second)
	{
		if (first || second)
		{
			// Replaces the style with a clone before any write; nothing is cloned or written when
			// both flags are false.
			Style(Style().Clone());
		}
		// With Start alignment the first flag writes End and the second writes Start; with any
		// other alignment the two are swapped.
		bool startAligned = Style().GetAlignment() == Alignment7.Start;
		if (first)
		{
			Write(startAligned ? Direction3.End : Direction3.Start);
		}
		if (second)
		{
			Write(startAligned ? Direction3.Start : Direction3.End);
		}
	}
}
