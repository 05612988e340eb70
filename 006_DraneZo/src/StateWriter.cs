/*
 * Wraps a forwarding writer so that each node write opens a ScopeContext2 child, has a
 * RuleDispatcher pick a rule for it, and forwards to the base writer only when that rule accepts
 * the node. OnWritingElement is the exception and opens no scope. Text written outside a forwarded
 * call also gets a scope of its own. Scopes form a chain through currentScope: EnterScope
 * descends, and LeaveScope moves to GetNextScope and files finished scopes under a parentless
 * scope. Non-empty rules are compared with the last opened and last closed non-empty scopes, and
 * the results go into RaiseMaxLevel. WriteElement leaves its scope open, and the matching
 * OnWritingElement call closes it, so the two must be called in pairs.
 */
using System.IO;

internal sealed class StateWriter : ForwardingWriter
{
	/// <summary>
	/// The innermost open scope. EnterScope creates a child of it, and LeaveScope moves it on
	/// through GetNextScope.
	/// </summary>
	private ScopeContext2 currentScope;

	/// <summary>
	/// The most recent scope opened with a non-empty rule. It is cleared whenever a non-empty scope
	/// closes, so it is only set between such an open and the next close.
	/// </summary>
	private ScopeContext2 lastOpenScope;

	/// <summary>
	/// The most recent non-empty scope that was closed. It is cleared whenever a non-empty rule is
	/// applied on entry.
	/// </summary>
	private ScopeContext2 lastClosedScope;

	private readonly RuleDispatcher dispatcher;

	/// <summary>
	/// The last scope filed as a child of a parentless scope. Each new child receives it through
	/// SetPreviousScope.
	/// </summary>
	private ScopeContext2 lastRootScope;

	/// <summary>
	/// True while a base writer call runs. In that case Write(string) and Write(char) send text
	/// into the current scope instead of opening a text scope.
	/// </summary>
	private bool isForwarding;

	public StateWriter(HeaderBuilder2 immediateStructRoot, TextWriter writer)
	{
		dispatcher = new RuleDispatcher();
		// The root scope holds the given root and output writer, and all later scopes descend from
		// it.
		currentScope = new ScopeContext2(immediateStructRoot, writer);
	}

	public override void WriteTextNode(TextNode5 immediateAspElement, ScopeHandle contentItemPropertyContainer)
	{
		// EnterScope both dispatches and applies the rule, so currentScope is already this node's
		// scope.
		RuleBase2 rule = EnterScope(immediateAspElement, contentItemPropertyContainer);
		// The node reaches the base writer only when a rule exists and accepts it. PopScope runs
		// only in that case.
		if (rule != null && rule.__nc8fb41e595cffe61f801d7f9(immediateAspElement, currentScope))
		{
			isForwarding = true;
			base.WriteTextNode(immediateAspElement, contentItemPropertyContainer);
			isForwarding = false;
			currentScope.PopScope();
		}
		// This is the closing step for a non-empty rule. It ends any open run, is compared both
		// ways with the previously closed scope, and then becomes lastClosedScope. It must come
		// before LeaveScope, which moves currentScope away.
		if (currentScope.GetResolver() != null && !currentScope.GetResolver().IsEmpty())
		{
			lastOpenScope = null;
			if (lastClosedScope != null && lastClosedScope.GetResolver() != null)
			{
				currentScope.RaiseMaxLevel(lastClosedScope.GetResolver().__nafe6bf81469b5a5c393999cf(lastClosedScope, currentScope));
				currentScope.RaiseMaxLevel(currentScope.GetResolver().ClassifyBoxed(currentScope, lastClosedScope));
			}
			lastClosedScope = currentScope;
		}
		LeaveScope();
	}

	/// <summary>
	/// Uses the same enter, check, forward, pop and leave sequence as WriteTextNode, but without
	/// the closing comparison with lastClosedScope. The six methods that follow do the same.
	/// </summary>
	public override void WriteEntityReference(EntityReference2 immediateAspElement, ScopeHandle contentItemPropertyContainer)
	{
		RuleBase2 rule = EnterScope(immediateAspElement, contentItemPropertyContainer);
		if (rule != null && rule.__nc8fb41e595cffe61f801d7f9(immediateAspElement, currentScope))
		{
			isForwarding = true;
			base.WriteEntityReference(immediateAspElement, contentItemPropertyContainer);
			isForwarding = false;
			currentScope.PopScope();
		}
		LeaveScope();
	}

	public override void WriteNotation(EntityReferenceNode immediateAspElement, ScopeHandle contentItemPropertyContainer)
	{
		RuleBase2 rule = EnterScope(immediateAspElement, contentItemPropertyContainer);
		if (rule != null && rule.__nc8fb41e595cffe61f801d7f9(immediateAspElement, currentScope))
		{
			isForwarding = true;
			base.WriteNotation(immediateAspElement, contentItemPropertyContainer);
			isForwarding = false;
			currentScope.PopScope();
		}
		LeaveScope();
	}

	public override void WriteComment(XmlDocumentType2 immediateAspElement, ScopeHandle contentItemPropertyContainer)
	{
		RuleBase2 rule = EnterScope(immediateAspElement, contentItemPropertyContainer);
		if (rule != null && rule.__nc8fb41e595cffe61f801d7f9(immediateAspElement, currentScope))
		{
			isForwarding = true;
			base.WriteComment(immediateAspElement, contentItemPropertyContainer);
			isForwarding = false;
			currentScope.PopScope();
		}
		LeaveScope();
	}

	public override void WriteCData(ProcessingInstructionNode immediateAspElement, ScopeHandle contentItemPropertyContainer)
	{
		RuleBase2 rule = EnterScope(immediateAspElement, contentItemPropertyContainer);
		if (rule != null && rule.__nc8fb41e595cffe61f801d7f9(immediateAspElement, currentScope))
		{
			isForwarding = true;
			base.WriteCData(immediateAspElement, contentItemPropertyContainer);
			isForwarding = false;
			currentScope.PopScope();
		}
		LeaveScope();
	}

	public override void WriteProcessingNode(CommentNode2 immediateAspElement, ScopeHandle contentItemPropertyContainer)
	{
		RuleBase2 rule = EnterScope(immediateAspElement, contentItemPropertyContainer);
		if (rule != null && rule.__nc8fb41e595cffe61f801d7f9(immediateAspElement, currentScope))
		{
			isForwarding = true;
			base.WriteProcessingNode(immediateAspElement, contentItemPropertyContainer);
			isForwarding = false;
			currentScope.PopScope();
		}
		LeaveScope();
	}

	public override void WriteDoctype(DocumentTypeNode immediateAspElement, ScopeHandle contentItemPropertyContainer)
	{
		RuleBase2 rule = EnterScope(immediateAspElement, contentItemPropertyContainer);
		if (rule != null && rule.__nc8fb41e595cffe61f801d7f9(immediateAspElement, currentScope))
		{
			isForwarding = true;
			base.WriteDoctype(immediateAspElement, contentItemPropertyContainer);
			isForwarding = false;
			currentScope.PopScope();
		}
		LeaveScope();
	}

	public override void WriteProcessingInstruction(CDataSectionNode immediateAspElement, ScopeHandle contentItemPropertyContainer)
	{
		RuleBase2 rule = EnterScope(immediateAspElement, contentItemPropertyContainer);
		if (rule != null && rule.__nc8fb41e595cffe61f801d7f9(immediateAspElement, currentScope))
		{
			isForwarding = true;
			base.WriteProcessingInstruction(immediateAspElement, contentItemPropertyContainer);
			isForwarding = false;
			currentScope.PopScope();
		}
		LeaveScope();
	}

	public override void WriteElement(Element6 immediateAspElement, ScopeHandle contentItemPropertyContainer)
	{
		// Opens the element's scope without calling LeaveScope, so the scope stays current for the
		// element's content until OnWritingElement closes it. The element check here is a
		// different rule method from the one used for other nodes.
		RuleBase2 rule = EnterScope(immediateAspElement, contentItemPropertyContainer);
		if (rule != null && rule.__n5e86a54b6ddd527ddee0fec7(immediateAspElement, currentScope))
		{
			isForwarding = true;
			base.WriteElement(immediateAspElement, contentItemPropertyContainer);
			isForwarding = false;
		}
		// Stores the rule on the scope again after forwarding, and OnWritingElement reads it back
		// through GetResolver.
		currentScope.SetResolver(rule);
	}

	/// <summary>
	/// Closes the scope opened by the matching WriteElement. The closing comparison runs first. The
	/// end is forwarded only if the rule's CanRestore accepts it, and LeaveScope runs last.
	/// </summary>
	public override void OnWritingElement(Element6 immediateAspElement, ScopeHandle contentItemPropertyContainer)
	{
		RuleBase2 rule = currentScope.GetResolver();
		if (currentScope.GetResolver() != null && !currentScope.GetResolver().IsEmpty())
		{
			lastOpenScope = null;
			if (lastClosedScope != null && lastClosedScope.GetResolver() != null)
			{
				currentScope.RaiseMaxLevel(lastClosedScope.GetResolver().__nafe6bf81469b5a5c393999cf(lastClosedScope, currentScope));
				currentScope.RaiseMaxLevel(currentScope.GetResolver().ClassifyBoxed(currentScope, lastClosedScope));
			}
			lastClosedScope = currentScope;
		}
		if (rule != null && rule.CanRestore(immediateAspElement, currentScope))
		{
			isForwarding = true;
			base.OnWritingElement(immediateAspElement, contentItemPropertyContainer);
			isForwarding = false;
			currentScope.PopScope();
		}
		LeaveScope();
	}

	public override void Write(string text)
	{
		// Plain text goes through WriteText, which uses isForwarding to decide whether the text
		// gets its own scope.
		WriteText(text);
	}

	public override void Write(char ch)
	{
		WriteText(ch.ToString());
	}

	/// <summary>
	/// Steps currentScope on to GetNextScope. If the scope reached has no parent scope, the
	/// finished scope is added to its children and remembered as lastRootScope.
	/// </summary>
	private void LeaveScope()
	{
		ScopeContext2 scope = currentScope;
		currentScope = currentScope.GetNextScope();
		if (currentScope.GetParentScope() == null)
		{
			currentScope.GetChildren().Add(scope);
			lastRootScope = scope;
		}
		// A scope that ApplyRule marked as its own parent clears the parent scope of the scope
		// reached and resets that scope's max level.
		if (scope == scope.GetParentScope())
		{
			currentScope.SetParentScope(null);
			currentScope.ResetMaxLevel();
		}
	}

	private void ApplyRule(RuleBase2 rule)
	{
		// Records the rule on the current scope. For a non-null rule, it merges the rule's mode
		// into the last label and ANDs the rule's traversable flag into IsActive.
		currentScope.SetResolver(rule);
		if (rule == null)
		{
			return;
		}
		currentScope.RaiseLastLabel(rule.Mode());
		ScopeContext2 scope = currentScope;
		scope.SetIsActive(scope.GetIsActive() & rule.IsTraversable());
		// A non-empty rule starts an open run. It clears lastClosedScope, is compared both ways
		// with the previous open scope, and becomes lastOpenScope.
		if (!rule.IsEmpty())
		{
			lastClosedScope = null;
			if (lastOpenScope != null && lastOpenScope.GetResolver() != null)
			{
				currentScope.RaiseMaxLevel(lastOpenScope.GetResolver().ClassifyWrapped(lastOpenScope, currentScope));
				currentScope.RaiseMaxLevel(rule.ClassifyLeftFlag(currentScope, lastOpenScope));
			}
			lastOpenScope = currentScope;
		}
		// The steps below run only for a non-empty rule on a scope that has no parent scope and
		// already holds children.
		if (rule.IsEmpty() || currentScope.GetParentScope() != null || currentScope.GetChildren().Count == 0)
		{
			return;
		}
		// Each child that has a resolver is paired with this scope, and the result goes into
		// RaiseMaxLevel.
		foreach (ScopeContext2 item in currentScope.GetChildren())
		{
			if (item.GetResolver() != null)
			{
				currentScope.RaiseMaxLevel(item.GetResolver().ClassifyPair(currentScope, item));
			}
		}
		// Marking the scope as its own parent is the sign LeaveScope checks later. SaveState, the
		// environment call and the copy of flag L into M all come before the target
		// classification.
		currentScope.SetParentScope(currentScope);
		currentScope.SaveState();
		currentScope.GetEnvironment().exgl();
		currentScope.SetFlagM(currentScope.GetFlagL());
		currentScope.RaiseMaxLevel(rule.ClassifyTarget(currentScope));
	}

	private RuleBase2 EnterScope(Node4 node, ScopeHandle handle)
	{
		// Creates the node's child scope, links it to lastRootScope, dispatches a rule and applies
		// it. The rule is returned so callers can decide whether to forward.
		currentScope = currentScope.CreateChild(node, handle);
		currentScope.SetPreviousScope(lastRootScope);
		RuleBase2 rule = dispatcher.Dispatch(currentScope);
		ApplyRule(rule);
		return rule;
	}

	private void WriteText(string text)
	{
		// Outside a forwarded call, text becomes a complete scope of its own. The scope is created
		// with no node and the current options, ruled by a new StyleCommandHandler, and written
		// under AccessLevel.Text. It is then closed with the same steps as WriteTextNode and left.
		if (!isForwarding)
		{
			currentScope = currentScope.CreateChild(null, currentScope.GetOptions());
			currentScope.SetPreviousScope(lastRootScope);
			RuleBase2 rule = new StyleCommandHandler();
			ApplyRule(rule);
			currentScope.PushScope(AccessLevel.Text);
			currentScope.GetEnvironment().exgu(currentScope, text);
			currentScope.PopScope();
			if (currentScope.GetResolver() != null && !currentScope.GetResolver().IsEmpty())
			{
				lastOpenScope = null;
				if (lastClosedScope != null && lastClosedScope.GetResolver() != null)
				{
					currentScope.RaiseMaxLevel(lastClosedScope.GetResolver().__nafe6bf81469b5a5c393999cf(lastClosedScope, currentScope));
					currentScope.RaiseMaxLevel(currentScope.GetResolver().ClassifyBoxed(currentScope, lastClosedScope));
				}
				lastClosedScope = currentScope;
			}
			LeaveScope();
		}
		else
		{
			// Inside a forwarded call, the text belongs to the node being written, so it goes to
			// the current scope's environment without a new scope.
			currentScope.GetEnvironment().exgu(currentScope, text);
		}
	}
}
