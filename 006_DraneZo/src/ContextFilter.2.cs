/*
 * Extends a base context match with a list of four-integer rule tuples. A context matches if the
 * base class matches, or if the first value of any tuple resolves to a non-null entry in the
 * context. ApplyRules builds or reuses a node and attaches up to two properties looked up from the
 * first two tuples. rules has no null check, so SetRules must run before either override unless
 * the base match succeeds first.
 */
using System;

internal sealed class ContextFilter : oxu
{
	private int[][] rules;

	public void SetRules(int[][] value)
	{
		if (value == null)
		{
			throw new NullReferenceException();
		}
		for (int i = 0; i < value.Length; i++)
		{
			int[] array = value[i];
			// Each entry must be a non-null array of exactly four values. All entries are checked
			// before assignment, so one bad entry leaves the previous rules unchanged.
			if (array == null || array.Length != 4)
			{
				throw new ArgumentException(StringTable.bjbg(390585789) + i + StringTable.bjbg(391517112));
			}
		}
		rules = value;
	}

	public override bool MatchesContext(IPatchContext renderContext)
	{
		if (base.MatchesContext(renderContext))
		{
			return true;
		}
		for (int i = 0; i < rules.Length; i++)
		{
			int propertyId = rules[i][0];
			if (renderContext.__nc41d9de9b26dc2a222073ced(propertyId) != null)
			{
				return true;
			}
		}
		return false;
	}

	public override Node ApplyRules(IPatchContext renderContext)
	{
		Node node = base.ApplyRules(renderContext);
		if (node == null)
		{
			node = dtwi.__ne4bb0c2354d2ac6c7eff7680(renderContext);
		}
		// Only the first two tuples are used, so fewer than two rules throws
		// IndexOutOfRangeException. Each tuple's four values are turned into a property id by
		// bwyk, and a property found for that id is attached under key 3072 or 2560.
		int propertyId = renderContext.bwyk(rules[0][0], rules[0][1], rules[0][2], rules[0][3]);
		Node property = renderContext.bwyf(propertyId);
		if (property != null)
		{
			dtwi.__n21fe40221295194a965bb81a(node, 3072, property);
		}
		propertyId = renderContext.bwyk(rules[1][0], rules[1][1], rules[1][2], rules[1][3]);
		property = renderContext.bwyf(propertyId);
		if (property != null)
		{
			dtwi.__n21fe40221295194a965bb81a(node, 2560, property);
		}
		return node;
	}
}
