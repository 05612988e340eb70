/*
 * Fluent builder that turns a chain of calls into boolean filter expressions and appends each
 * finished one, paired with a rule, to a list owned by the caller. Every Add method wraps one
 * filter and hands it to Append, which applies a pending negation, then ANDs it into the current
 * expression or ORs it into the open group. Commit stores the current expression with its rule and
 * starts a new one.
 */
using System;
using System.Collections.Generic;

internal sealed class PipelineBuilder
{
	private readonly List<Tuple<BoolExpression<ScopeContext2>, RuleBase2>> transformers;

	private BoolExpression<ScopeContext2> groupExpression;

	/// <summary>
	/// Applies only to the next appended filter and is cleared by it.
	/// </summary>
	private bool negateNext;

	private bool inGroup;

	private BoolExpression<ScopeContext2> currentExpression;

	public PipelineBuilder(List<Tuple<BoolExpression<ScopeContext2>, RuleBase2>> transformers)
	{
		this.transformers = transformers;
	}

	public PipelineBuilder AddBlocks(AccessLevel[] levels)
	{
		Append(new GlyphClassMatcher(levels));
		return this;
	}

	public PipelineBuilder BeginGroup()
	{
		inGroup = true;
		return this;
	}

	/// <summary>
	/// The ORed group is appended as one term, so a NegateNext pending here negates the whole
	/// group.
	/// </summary>
	public PipelineBuilder EndGroup()
	{
		inGroup = false;
		Append(groupExpression);
		groupExpression = null;
		return this;
	}

	public PipelineBuilder AddAction(NodeFlags flags)
	{
		Append(new FlagFilter(flags));
		return this;
	}

	public PipelineBuilder AddPair(string name, string value)
	{
		Append(new AttributeValueFilter(name, value));
		return this;
	}

	public PipelineBuilder AddBorders(AlignmentKind2[] alignments)
	{
		Append(new AttributeTypeFilter(alignments));
		return this;
	}

	public PipelineBuilder AddFilter(NodeKind2 kind)
	{
		Append(new OwnerMatchFilter(kind));
		return this;
	}

	public PipelineBuilder AddOperator()
	{
		Append(new TextContentFilter());
		return this;
	}

	public PipelineBuilder AddSequence()
	{
		Append(new ElementChildMatcher());
		return this;
	}

	public PipelineBuilder AddRects(VersionKind[] versions)
	{
		Append(new AnyOfFilter(versions));
		return this;
	}

	public PipelineBuilder AddKeys(NullableText[] keys)
	{
		Append(new ElementTypeFilter(keys));
		return this;
	}

	public PipelineBuilder AddColors(NodeFlags[] flags)
	{
		Append(new TrailingWhitespaceRule(flags));
		return this;
	}

	public PipelineBuilder NegateNext()
	{
		negateNext = true;
		return this;
	}

	public PipelineBuilder AddNames(string[] names)
	{
		Append(new TypeNameFilter(names));
		return this;
	}

	public PipelineBuilder AddTransforms(NullableText[] symbols)
	{
		Append(new AllowedSymbolMatcher(symbols));
		return this;
	}

	public PipelineBuilder AddShorts(ushort[] nodeTypes)
	{
		Append(new NodeTypeFilter(nodeTypes));
		return this;
	}

	public PipelineBuilder AddVisitor()
	{
		Append(new TrailingWhitespaceRule2());
		return this;
	}

	public PipelineBuilder AddChecker()
	{
		Append(new TrailingNewlineRule());
		return this;
	}

	public PipelineBuilder AddHandler()
	{
		Append(new ActiveItemFilter());
		return this;
	}

	public PipelineBuilder AddStamp()
	{
		Append(new AbgzMatcher());
		return this;
	}

	public PipelineBuilder AddRule()
	{
		Append(new EmptyValidator());
		return this;
	}

	public PipelineBuilder AddIdentity()
	{
		Append(new ZeroCheckFilter());
		return this;
	}

	private void Append(BoolExpression<ScopeContext2> transformer)
	{
		if (negateNext)
		{
			transformer = transformer.Not();
			negateNext = false;
		}
		// Example: NegateNext, AddPair, BeginGroup, AddOperator, AddSequence, EndGroup gives
		// not(pair) AND (text OR child).
		if (inGroup)
		{
			groupExpression = ((groupExpression == null) ? transformer : groupExpression.Or(transformer));
		}
		else
		{
			currentExpression = ((currentExpression == null) ? transformer : currentExpression.And(transformer));
		}
	}

	public PipelineBuilder Commit(RuleBase2 payload)
	{
		// With nothing appended since the last commit the stored expression is null; inGroup and a
		// pending negation are left as they are.
		transformers.Add(new Tuple<BoolExpression<ScopeContext2>, RuleBase2>(currentExpression, payload));
		currentExpression = null;
		return this;
	}
}
