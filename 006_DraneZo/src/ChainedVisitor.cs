/// <summary>
/// Forwards every visit and check to one successor set through Chain, and uses the base-class
/// behaviour only when no successor is set. Chain stores the successor, replacing any earlier one,
/// and returns this for fluent use. Each override (eight node-type overloads, the element method
/// and CanRestore) tests next first and hands the same node and context to it unchanged, so the
/// successor's result is returned and the base method is not called. Because a ChainedVisitor is
/// itself a RuleBase2, successors can be chained further, and calling Chain again redirects every
/// later call.
/// </summary>
internal abstract class ChainedVisitor : RuleBase2
{
	private RuleBase2 next;

	public ChainedVisitor Chain(RuleBase2 value)
	{
		next = value;
		return this;
	}

	public override bool __nc8fb41e595cffe61f801d7f9(TextNode5 node, ScopeContext2 context)
	{
		if (next != null)
		{
			return next.__nc8fb41e595cffe61f801d7f9(node, context);
		}
		return base.__nc8fb41e595cffe61f801d7f9(node, context);
	}

	public override bool __nc8fb41e595cffe61f801d7f9(EntityReference2 node, ScopeContext2 context)
	{
		if (next != null)
		{
			return next.__nc8fb41e595cffe61f801d7f9(node, context);
		}
		return base.__nc8fb41e595cffe61f801d7f9(node, context);
	}

	public override bool __nc8fb41e595cffe61f801d7f9(EntityReferenceNode node, ScopeContext2 context)
	{
		if (next != null)
		{
			return next.__nc8fb41e595cffe61f801d7f9(node, context);
		}
		return base.__nc8fb41e595cffe61f801d7f9(node, context);
	}

	public override bool __nc8fb41e595cffe61f801d7f9(XmlDocumentType2 node, ScopeContext2 context)
	{
		if (next != null)
		{
			return next.__nc8fb41e595cffe61f801d7f9(node, context);
		}
		return base.__nc8fb41e595cffe61f801d7f9(node, context);
	}

	public override bool __nc8fb41e595cffe61f801d7f9(ProcessingInstructionNode node, ScopeContext2 context)
	{
		if (next != null)
		{
			return next.__nc8fb41e595cffe61f801d7f9(node, context);
		}
		return base.__nc8fb41e595cffe61f801d7f9(node, context);
	}

	public override bool __nc8fb41e595cffe61f801d7f9(CommentNode2 node, ScopeContext2 context)
	{
		if (next != null)
		{
			return next.__nc8fb41e595cffe61f801d7f9(node, context);
		}
		return base.__nc8fb41e595cffe61f801d7f9(node, context);
	}

	public override bool __nc8fb41e595cffe61f801d7f9(DocumentTypeNode node, ScopeContext2 context)
	{
		if (next != null)
		{
			return next.__nc8fb41e595cffe61f801d7f9(node, context);
		}
		return base.__nc8fb41e595cffe61f801d7f9(node, context);
	}

	public override bool __nc8fb41e595cffe61f801d7f9(CDataSectionNode node, ScopeContext2 context)
	{
		if (next != null)
		{
			return next.__nc8fb41e595cffe61f801d7f9(node, context);
		}
		return base.__nc8fb41e595cffe61f801d7f9(node, context);
	}

	public override bool __n5e86a54b6ddd527ddee0fec7(Element6 node, ScopeContext2 context)
	{
		if (next != null)
		{
			return next.__n5e86a54b6ddd527ddee0fec7(node, context);
		}
		return base.__n5e86a54b6ddd527ddee0fec7(node, context);
	}

	public override bool CanRestore(Element6 node, ScopeContext2 context)
	{
		if (next != null)
		{
			return next.CanRestore(node, context);
		}
		return base.CanRestore(node, context);
	}
}
