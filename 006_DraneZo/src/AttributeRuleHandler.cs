/// <summary>
/// Manages attribute scopes during formatting. Apply enters an Attribute scope, makes sure an
/// IndentedTextFormatter is on the environment and saves the current indent. CanRestore leaves the
/// scope, puts that indent back, and drops the formatter only when no Attribute scope is left
/// anywhere on the stack. The Classify methods return Keep or Break for neighbouring scopes, based
/// on resolver flags, target kinds and whether only spaces or line breaks come before. Because
/// savedIndent is a single field shared by Apply and CanRestore, each Apply must be followed by its
/// matching CanRestore.
/// </summary>
internal sealed class AttributeRuleHandler : RuleBase2
{
	private int savedIndent;

	public override bool Apply(Element6 element, ScopeContext2 context)
	{
		context.PushScope(AccessLevel.Attribute);
		context.SetFlagL(true);
		if (!context.GetEnvironment().HasFormatter(typeof(IndentedTextFormatter)))
		{
			context.GetEnvironment().PushFormatter(new IndentedTextFormatter());
		}
		// A count of zero is raised to 1. Any nonzero value is left unchanged.
		if (context.GetCountF() == 0)
		{
			context.SetCountF(1);
		}
		savedIndent = context.GetIndent();
		return false;
	}

	public override bool CanRestore(Element6 element, ScopeContext2 context)
	{
		context.PopScope();
		context.SetIndent(savedIndent);
		// The whole stack is scanned, not only the top, so an outer Attribute scope keeps the
		// formatter that the first Apply pushed.
		AccessLevel[] scopes = context.GetScopeArray();
		bool insideAttribute = false;
		for (int i = 0; i < scopes.Length; i++)
		{
			if (scopes[i] == AccessLevel.Attribute)
			{
				insideAttribute = true;
				break;
			}
		}
		if (!insideAttribute)
		{
			context.GetEnvironment().PopFormatter();
		}
		// FlagT shows whether the scope now on top, after the pop, is still an Attribute scope.
		if (context.PeekScope() == AccessLevel.Attribute)
		{
			context.SetFlagT(true);
		}
		else
		{
			context.SetFlagT(false);
		}
		return false;
	}

	public override CheckResult ClassifyTarget(ScopeContext2 scope)
	{
		// Break is returned only when the target is an Element and something other than a
		// whitespace-only run of leaf scopes comes before its start offset.
		if (!IsWhitespaceBetween(scope.GetPreviousScope(), scope.GetStartOffset()))
		{
			if (scope.GetTarget().GetKind() == NodeKind2.Element)
			{
				return CheckResult.Break;
			}
		}
		return CheckResult.Keep;
	}

	public override CheckResult ClassifyPair(ScopeContext2 left, ScopeContext2 right)
	{
		// The checks run in order: Container with an Element target keeps, Block with an Element
		// target keeps, and Attribute keeps for any target kind. Everything else breaks.
		if ((left.GetResolver().GetFlags() & NodeFlags.Container) == NodeFlags.Container
			&& left.GetTarget().GetKind() == NodeKind2.Element)
		{
			return CheckResult.Keep;
		}
		if ((left.GetResolver().GetFlags() & NodeFlags.Block) == NodeFlags.Block
			&& left.GetTarget().GetKind() == NodeKind2.Element)
		{
			return CheckResult.Keep;
		}
		if ((left.GetResolver().GetFlags() & NodeFlags.Attribute) == NodeFlags.Attribute)
		{
			return CheckResult.Keep;
		}
		return CheckResult.Break;
	}

	private bool IsWhitespaceBetween(ScopeContext2 scope, int end)
	{
		// The loop walks backwards through leaf scopes and stops at null or at a non-leaf, which
		// yields true. Each scope must carry the Whitespace flag, and its text from its start up
		// to end may hold only space, CR or LF. A tab fails. For example, a scope at 10 with end
		// 13 and text "  \n" passes, and end becomes 10 for the scope before it.
		for (; scope != null && scope.GetResolver().IsLeaf(); scope = scope.GetPreviousScope())
		{
			if ((scope.GetResolver().GetFlags() & NodeFlags.Whitespace) != NodeFlags.Whitespace)
			{
				return false;
			}
			string text = scope.GetEnvironment().GetBuffer().ToString(scope.GetStartOffset(), end - scope.GetStartOffset());
			for (int i = 0; i < text.Length; i++)
			{
				char ch = text[i];
				if (ch != ' ' && ch != '\r' && ch != '\n')
				{
					return false;
				}
			}
			end = scope.GetStartOffset();
		}
		return true;
	}

	public override NodeFlags GetFlags()
	{
		return NodeFlags.Attribute;
	}

	public override CheckResult ClassifyLeftFlag(ScopeContext2 left, ScopeContext2 right)
	{
		// Whitespace on the right keeps after a Text target and breaks otherwise. If the right
		// scope has no Whitespace flag, the method gives no verdict.
		if ((right.GetResolver().GetFlags() & NodeFlags.Whitespace) == NodeFlags.Whitespace
			&& left.GetTarget().GetKind() == NodeKind2.Text)
		{
			return CheckResult.Keep;
		}
		if ((right.GetResolver().GetFlags() & NodeFlags.Whitespace) == NodeFlags.Whitespace)
		{
			return CheckResult.Break;
		}
		return CheckResult.None;
	}

	public override CheckResult ClassifyRightFlag(ScopeContext2 left, ScopeContext2 right)
	{
		if ((right.GetResolver().GetFlags() & NodeFlags.Whitespace) == NodeFlags.Whitespace)
		{
			return CheckResult.Break;
		}
		return CheckResult.None;
	}
}
