/*
 * Defines a CommandBase5 rule that allows empty content and reports NodeFlags.dsal and
 * MarkValue.Marked. ProcessOpen raises the context height and pushes a state, ProcessClose pops it
 * and lowers the height, and both emit one of two looked-up strings through the pool, chosen by
 * IsDone. ClassifyLeading and the two-context method return dsul or dshh from neighbour flags and
 * the edge characters of scope text.
 */
using System.Runtime.CompilerServices;

internal sealed class SpacingRule : CommandBase5
{
	[SpecialName]
	public override bool IsEmptyAllowed()
	{
		return true;
	}

	[SpecialName]
	public override NodeFlags __nddeb90ce4190b80e476a3602()
	{
		return NodeFlags.dsal;
	}

	[SpecialName]
	public override MarkValue __n54f9f9ddc6f96e31bbbce876()
	{
		return MarkValue.Marked;
	}

	public override bool ProcessOpen(Element6 element, EmitContext context)
	{
		// IsDone is set only for a bpue source followed by a context whose target has dsau;
		// nothing here clears it, so close emits the same string as open unless other code resets
		// it.
		if (context.GetSource().bpit() == NodeKind6.bpue && context.GetNext() != null && (context.GetNext().GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.dsau) == NodeFlags.dsau)
		{
			context.SetIsDone(true);
		}
		EmitContext current = context;
		int num = context.GetHeight();
		current.SetHeight(num + 1);
		context.PushState(GroupKind.dsah);
		context.GetPool().ampx(context, context.GetIsDone() ? StringTable5.Lookup(-845068401) : StringTable5.Lookup(-845068296));
		return false;
	}

	public override bool ProcessClose(Element6 element, EmitContext context)
	{
		context.GetPool().ampl(new gwl(2));
		context.GetPool().ampx(context, context.GetIsDone() ? StringTable5.Lookup(-845068401) : StringTable5.Lookup(-845068296));
		context.GetPool().ampn();
		// Pop comes before the height drop, mirroring raise-then-push in ProcessOpen, so each open
		// pairs with one close.
		context.PopAndRelease();
		EmitContext current = context;
		int num = context.GetHeight();
		current.SetHeight(num - 1);
		return false;
	}

	public override CompareResult ClassifyLeading(EmitContext context)
	{
		if (context.GetParent() != null && (context.GetParent().GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.ccl) == NodeFlags.ccl && context.GetSource().bpit() == NodeKind6.bmpa)
		{
			string TextContent = context.GetScope().TextContent;
			// Length is checked first, so empty text returns dsul without indexing.
			if (TextContent.Length == 0 || !CharClassifier.amah(TextContent[0]))
			{
				return CompareResult.dsul;
			}
		}
		if (context.GetParent() != null && context.GetParent().GetTarget().IsEmptyAllowed())
		{
			return CompareResult.dshh;
		}
		return CompareResult.dsul;
	}

	public override CompareResult __nd0159486ec6ab4fadabc71af(EmitContext context, EmitContext other)
	{
		if ((context.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.ccl) == NodeFlags.ccl && context.GetSource().bpit() == NodeKind6.bmpa)
		{
			string TextContent = other.GetScope().TextContent;
			if (TextContent.Length == 0 || !CharClassifier.amah(TextContent[TextContent.Length - 1]))
			{
				return CompareResult.dsul;
			}
		}
		if (context.GetTarget().IsEmptyAllowed())
		{
			// Since this rule allows empty content and reports dsal, a SpacingRule target with a
			// bpue source gets dsul here, not dshh.
			if ((context.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.dsal) == NodeFlags.dsal && context.GetSource().bpit() == NodeKind6.bpue)
			{
				return CompareResult.dsul;
			}
			return CompareResult.dshh;
		}
		return CompareResult.dsul;
	}
}
