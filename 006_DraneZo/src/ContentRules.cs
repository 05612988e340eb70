/// <summary>
/// Rules for an inline leaf element flagged Quote: OnStart writes an opening text and CanRestore a
/// closing text, each picked by the scope's FlagI, while CountG counts how many such elements are
/// open. OnStart pushes a Nested scope and CanRestore pops it, so the two must be called in pairs.
/// The Classify methods decide whether a separator goes between this element and its neighbours,
/// returning Separate unless the flags or whitespace at the edge of the emitted text already make
/// one unnecessary.
/// </summary>
sealed class ContentRules : RuleBase2
{
	public override bool IsLeaf()
	{
		return true;
	}

	public override ValueKind5 Mode()
	{
		return ValueKind5.Inline;
	}

	public override NodeFlags GetFlags()
	{
		return NodeFlags.Quote;
	}

	public override bool OnStart(Element6 element, ScopeContext2 scope)
	{
		// A parent with NestedQuotes sets FlagI to the opposite of FlagJ; otherwise an element
		// opened while CountG is above zero flips FlagI, e.g. FlagI false and CountG 1 gives FlagI
		// true, so nested elements alternate between the two texts.
		if (scope.GetTarget().GetKind() == NodeKind2.Element && scope.GetNextScope() != null
			&& (scope.GetNextScope().GetResolver().GetFlags() & NodeFlags.NestedQuotes) == NodeFlags.NestedQuotes)
		{
			scope.SetFlagI(!scope.GetFlagJ());
		}
		else if (scope.GetTarget().GetKind() == NodeKind2.Element && scope.GetCountG() > 0)
		{
			scope.SetFlagI(!scope.GetFlagI());
		}
		scope.SetCountG(scope.GetCountG() + 1);
		scope.PushScope(AccessLevel.Nested);
		scope.GetEnvironment().WriteText(scope, scope.GetFlagI() ? StringDecoder2.GetString(1580711826) : StringDecoder2.GetString(1580707054));
		return false;
	}

	public override bool CanRestore(Element6 element, ScopeContext2 scope)
	{
		// The filter is active only while the closing text is written.
		scope.GetEnvironment().PushFilter(new TrailingTrimmer(1));
		scope.GetEnvironment().WriteText(scope, scope.GetFlagI() ? StringDecoder2.GetString(1580711826) : StringDecoder2.GetString(1580707054));
		scope.GetEnvironment().PopFilter();
		scope.PopScope();
		scope.SetCountG(scope.GetCountG() - 1);
		return false;
	}

	public override CheckResult ClassifyTarget(ScopeContext2 scope)
	{
		if (scope.GetPreviousScope() != null
			&& (scope.GetPreviousScope().GetResolver().GetFlags() & NodeFlags.Inline) == NodeFlags.Inline
			&& scope.GetTarget().GetKind() == NodeKind2.Element)
		{
			string text = scope.GetEmitter().TextContent;
			// Empty emitted text skips this return and falls through to the later checks.
			if (text.Length != 0)
			{
				if (CharClass.IsWhiteSpace(text[0]))
				{
					return CheckResult.None;
				}
			}
		}
		if (scope.GetPreviousScope() != null
			&& (scope.GetPreviousScope().GetResolver().GetFlags() & NodeFlags.NoLeadingSpace) == NodeFlags.NoLeadingSpace)
		{
			return CheckResult.None;
		}
		if (scope.GetPreviousScope() != null && scope.GetPreviousScope().GetResolver().IsLeaf())
		{
			if (scope.GetTarget().GetKind() != NodeKind2.Element
				|| (scope.GetPreviousScope().GetResolver().GetFlags() & NodeFlags.Preformatted) == NodeFlags.Preformatted)
			{
				return CheckResult.None;
			}
		}
		return CheckResult.Separate;
	}

	public override CheckResult ClassifyPair(ScopeContext2 left, ScopeContext2 right)
	{
		if ((left.GetResolver().GetFlags() & NodeFlags.Inline) == NodeFlags.Inline && left.GetTarget().GetKind() == NodeKind2.Element)
		{
			string text = right.GetEmitter().TextContent;
			// Empty right-hand text counts as not ending in whitespace, so it yields Separate.
			if (text.Length == 0 || !CharClass.IsWhiteSpace(text[text.Length - 1]))
			{
				return CheckResult.Separate;
			}
		}
		if (left.GetResolver().IsLeaf())
		{
			return CheckResult.None;
		}
		return CheckResult.Separate;
	}

	public override CheckResult ClassifyLeftFlag(ScopeContext2 left, ScopeContext2 right)
	{
		if ((right.GetResolver().GetFlags() & NodeFlags.Inline) == NodeFlags.Inline && left.GetTarget().GetKind() == NodeKind2.Element)
		{
			return CheckResult.Separate;
		}
		return CheckResult.None;
	}

	public override CheckResult ClassifyRightFlag(ScopeContext2 left, ScopeContext2 right)
	{
		if ((right.GetResolver().GetFlags() & NodeFlags.Inline) == NodeFlags.Inline && left.GetTarget().GetKind() == NodeKind2.Element)
		{
			return CheckResult.Separate;
		}
		return CheckResult.None;
	}
}
