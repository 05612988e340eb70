/// <summary>
/// Conversion rule for block elements.
/// </summary>
/// <seealso cref="ChainedVisitor" />
internal sealed class OperationRule : ChainedVisitor
{
	/// <summary>
	/// Opens a block scope for the element.
	/// </summary>
	/// <param name="element">The element being converted.</param>
	/// <param name="scope">The current scope.</param>
	/// <returns>Always <see langword="true"/>.</returns>
	public override bool Execute(Element6 element, ScopeContext2 scope)
	{
		scope.PushScope(AccessLevel.Block);
		return true;
	}

	/// <summary>
	/// Determines whether the scope can be restored.
	/// </summary>
	/// <returns>Always <see langword="true"/>.</returns>
	public override bool CanRestore(Element6 element, ScopeContext2 scope)
	{
		return true;
	}
	
	/// <summary>
	/// Classifies the separation between the current scope and another one.
	/// </summary>
	/// <param name="current">The current scope.</param>
	/// <param name="other">The other scope.</param>
	/// <returns>
	/// <see cref="CheckResult.None"/> when the current scope is a block, or a container whose target is an element;
	/// otherwise, <see cref="CheckResult.Break"/>.
	/// </returns>
	public override CheckResult ClassifyPair(ScopeContext2 current, ScopeContext2 other)
	{
		if ((current.GetResolver().GetFlags() & NodeFlags.Block) == NodeFlags.Block
			|| ((current.GetResolver().GetFlags() & NodeFlags.Container) == NodeFlags.Container
				&& current.GetTarget().fudp() == NodeKind2.Element))
		{
			return CheckResult.None;
		}
		else
		{
			return CheckResult.Break;
		}
	}

	/// <summary>
	/// Classifies the separation before the specified scope.
	/// </summary>
	/// <param name="scope">The scope to query.</param>
	/// <returns><see cref="CheckResult.None"/> when the previous scope is a block; otherwise, <see cref="CheckResult.Break"/>.</returns>
	public override CheckResult ClassifyTarget(ScopeContext2 scope)
	{
		if (scope.GetPreviousScope() != null && ((scope.GetPreviousScope().GetResolver().GetFlags() & NodeFlags.Block) == NodeFlags.Block))
		{
			return CheckResult.None;
		}
		else
		{
			return CheckResult.Break;
		}
	}

	/// <summary>
	/// Gets the flags of the elements handled by this rule.
	/// </summary>
	/// <returns><see cref="NodeFlags.Block"/>.</returns>
	public override NodeFlags GetFlags()
	{
		return NodeFlags.Block;
	}

	/// <summary>
	/// Classifies the separation on the left of the next scope.
	/// </summary>
	/// <param name="previous">The previous scope.</param>
	/// <param name="next">The next scope.</param>
	/// <returns><see cref="CheckResult.Break"/> when the next scope is inline; otherwise, <see cref="CheckResult.None"/>.</returns>
	public override CheckResult ClassifyLeftFlag(ScopeContext2 previous, ScopeContext2 next)
	{
		if ((next.GetResolver().GetFlags() & NodeFlags.Inline) == NodeFlags.Inline)
		{
			return CheckResult.Break;
		}

		return CheckResult.None;
	}

	/// <summary>
	/// Classifies the separation on the right of the next scope.
	/// </summary>
	/// <param name="previous">The previous scope.</param>
	/// <param name="next">The next scope.</param>
	/// <returns><see cref="CheckResult.Break"/> when the next scope is inline; otherwise, <see cref="CheckResult.None"/>.</returns>
	public override CheckResult ClassifyRightFlag(ScopeContext2 previous, ScopeContext2 next)
	{
		if ((next.GetResolver().GetFlags() & NodeFlags.Inline) == NodeFlags.Inline)
		{
			return CheckResult.Break;
		}

		return CheckResult.None;
	}
}
