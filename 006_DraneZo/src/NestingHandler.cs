/*
 * Tracks nesting depth on a scope context: CanApply raises the depth and pushes a nested scope,
 * CanRestore lowers it and pops one, and both return false. Each CanApply must be paired with a
 * CanRestore so the depth, scope and formatter stacks stay balanced.
 */
using System.Runtime.CompilerServices;

internal sealed class NestingHandler : RuleBase2
{
	public override bool CanApply(Element6 element, ScopeContext2 scope)
	{
		int num;
		// The indent formatter is pushed only on entry from depth 0, so all inner levels share it;
		// going 0→1 pushes, 1→2 does not.
		if (scope.GetDepth() == 0)
		{
			scope.GetEnvironment().PushFormatter(new IndentFormatter());
		}
		num = scope.GetDepth();
		scope.SetDepth(num + 1);
		scope.PushScope(AccessLevel.Nested);
		return false;
	}

	public override bool CanRestore(Element6 element, ScopeContext2 scope)
	{
		int num;
		// If nothing was written since the scope started, empty text is appended.
		if (scope.GetEnvironment().GetOffset() == scope.GetStartOffset())
		{
			scope.GetEnvironment().AppendText(scope, string.Empty);
		}
		// Depth 1 is the outermost level, so this pops the formatter pushed in CanApply.
		if (scope.GetDepth() == 1)
		{
			scope.GetEnvironment().PopFormatter();
		}
		num = scope.GetDepth();
		scope.SetDepth(num - 1);
		scope.PopScope();
		return false;
	}

	public override CheckResult ClassifyTarget(ScopeContext2 scope)
	{
		return CheckResult.Accept;
	}

	public override CheckResult ClassifyPair(ScopeContext2 left, ScopeContext2 right)
	{
		// Accepts only when the left resolver has the Scoped or Container flag and its target is
		// an element.
		if ((left.GetResolver().GetFlags() & NodeFlags.Scoped) == NodeFlags.Scoped
			&& left.GetTarget().GetNodeKind() == NodeKind2.Element)
		{
			return CheckResult.Accept;
		}
		if ((left.GetResolver().GetFlags() & NodeFlags.Container) == NodeFlags.Container
			&& left.GetTarget().GetNodeKind() == NodeKind2.Element)
		{
			return CheckResult.Accept;
		}
		return CheckResult.Reject;
	}

	[SpecialName]
	public override NodeFlags GetFlags()
	{
		return NodeFlags.Nesting;
	}

	public override CheckResult ClassifyLeftFlag(ScopeContext2 left, ScopeContext2 right)
	{
		// An Isolated right resolver gives Accept here and Reject in ClassifyRightFlag; otherwise
		// both return None.
		return ((right.GetResolver().GetFlags() & NodeFlags.Isolated) != NodeFlags.Isolated) ? CheckResult.None : CheckResult.Accept;
	}

	public override CheckResult ClassifyRightFlag(ScopeContext2 left, ScopeContext2 right)
	{
		return ((right.GetResolver().GetFlags() & NodeFlags.Isolated) != NodeFlags.Isolated) ? CheckResult.None : CheckResult.Reject;
	}
}
