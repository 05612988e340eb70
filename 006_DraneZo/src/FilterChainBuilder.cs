/*
 * Builds filter conditions fluently and appends each finished condition with its action to a list
 * supplied by the caller. Every Add method wraps its argument in a condition and routes it through
 * Add. Add applies a pending negation, then ORs the condition into the open group or ANDs it into
 * the current chain. Commit closes the chain. For example,
 * AddKeyValue(k,v).BeginGroup().AddNameList(n).AddCodeArray(c).EndGroup().NegateNext().AddSkip().Commit(a)
 * stores (kv AND (names OR codes) AND NOT skip, a).
 */
using System;
using System.Collections.Generic;

internal sealed class FilterChainBuilder
{
	/// <summary>
	/// Shared with the caller; Commit writes into it directly.
	/// </summary>
	private readonly List<Tuple<Condition<FilterTarget>, FilterAction>> filters;

	private Condition<FilterTarget> group;

	private bool negateNext;

	private bool inGroup;

	private Condition<FilterTarget> current;

	public FilterChainBuilder(List<Tuple<Condition<FilterTarget>, FilterAction>> filters)
	{
		this.filters = filters;
	}

	public FilterChainBuilder AddFilterArray(FilterKind[] kinds)
	{
		Add(new KindFilter(kinds));
		return this;
	}

	/// <summary>
	/// Groups do not nest: a second BeginGroup changes nothing, and the first EndGroup closes the
	/// group.
	/// </summary>
	public FilterChainBuilder BeginGroup()
	{
		inGroup = true;
		return this;
	}

	public FilterChainBuilder EndGroup()
	{
		inGroup = false;
		// The whole OR group enters the AND chain as one condition, so a NegateNext issued just
		// before EndGroup negates the entire group.
		Add(group);
		group = null;
		return this;
	}

	public FilterChainBuilder AddMatch(MatchRule rule)
	{
		Add(new MatchFilter(rule));
		return this;
	}

	public FilterChainBuilder AddKeyValue(string key, string value)
	{
		Add(new KeyValueFilter(key, value));
		return this;
	}

	public FilterChainBuilder AddSelectors(Selector[] selectors)
	{
		Add(new SelectorFilter(selectors));
		return this;
	}

	public FilterChainBuilder AddTransform(Transform transform)
	{
		Add(new TransformFilter(transform));
		return this;
	}

	public FilterChainBuilder AddDefault()
	{
		Add(new DefaultFilter());
		return this;
	}

	public FilterChainBuilder AddNoOp()
	{
		Add(new NoOpFilter());
		return this;
	}

	public FilterChainBuilder AddPatternArray(Pattern[] patterns)
	{
		Add(new PatternFilter(patterns));
		return this;
	}

	public FilterChainBuilder AddRangeArray(BindingExpression[] ranges)
	{
		Add(new RangeArrayFilter(ranges));
		return this;
	}

	public FilterChainBuilder AddMatchArray(MatchRule[] rules)
	{
		Add(new MatchArrayFilter(rules));
		return this;
	}

	/// <summary>
	/// Affects only the next condition added, after which the flag clears.
	/// </summary>
	public FilterChainBuilder NegateNext()
	{
		negateNext = true;
		return this;
	}

	public FilterChainBuilder AddNameList(string[] names)
	{
		Add(new NameListFilter(names));
		return this;
	}

	public FilterChainBuilder AddRangeList(BindingExpression[] ranges)
	{
		Add(new RangeListFilter(ranges));
		return this;
	}

	public FilterChainBuilder AddCodeArray(ushort[] codes)
	{
		Add(new CodeFilter(codes));
		return this;
	}

	public FilterChainBuilder AddPassThrough()
	{
		Add(new PassThroughFilter());
		return this;
	}

	public FilterChainBuilder AddSkip()
	{
		Add(new SkipFilter());
		return this;
	}

	public FilterChainBuilder AddReset()
	{
		Add(new ResetFilter());
		return this;
	}

	public FilterChainBuilder AddFinish()
	{
		Add(new FinishFilter());
		return this;
	}

	public FilterChainBuilder AddRewind()
	{
		Add(new RewindFilter());
		return this;
	}

	public FilterChainBuilder AddClose()
	{
		Add(new CloseFilter());
		return this;
	}

	private void Add(Condition<FilterTarget> condition)
	{
		if (negateNext)
		{
			condition = condition.Not();
			negateNext = false;
		}
		if (inGroup)
		{
			group = ((group == null) ? condition : group.Or(condition));
		}
		else
		{
			current = ((current == null) ? condition : current.And(condition));
		}
	}

	/// <summary>
	/// Resets the chain so the next conditions start a new entry; any group state is left as it is.
	/// </summary>
	public FilterChainBuilder Commit(FilterAction action)
	{
		filters.Add(new Tuple<Condition<FilterTarget>, FilterAction>(current, action));
		current = null;
		return this;
	}
}
