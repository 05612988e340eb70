/*
 * Command for rule nodes. Applying it writes one looked-up string through the context's writer and
 * returns false. The state check and one comparison always report Match, and two comparisons
 * report Match only when the target's flags include Nested.
 */
using System.Runtime.CompilerServices;

internal sealed class NodeRule : CommandBase5
{
	public override bool TryApply(Element6 element, EmitContext context)
	{
		IOutputWriter writer = context.GetPool();
		writer.ampx(context, StringTable5.Lookup(-845068507));
		return false;
	}

	public override CompareResult __nd0159486ec6ab4fadabc71af(EmitContext source, EmitContext target)
	{
		return CompareResult.Match;
	}

	public override CompareResult GetState(EmitContext context)
	{
		return CompareResult.Match;
	}

	[SpecialName]
	public override NodeFlags __nddeb90ce4190b80e476a3602()
	{
		return NodeFlags.Rule;
	}

	public override CompareResult __nedb3161b0a9bd5f86c176a42(EmitContext source, EmitContext target)
	{
		// Bitwise test, so any flag set that includes Nested counts.
		if ((target.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Nested) != 0)
		{
			return CompareResult.Match;
		}
		return CompareResult.None;
	}

	public override CompareResult HasSameTag(EmitContext source, EmitContext target)
	{
		if ((target.GetTarget().__nddeb90ce4190b80e476a3602() & NodeFlags.Nested) != 0)
		{
			return CompareResult.Match;
		}
		return CompareResult.None;
	}
}
