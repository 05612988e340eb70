/// <summary>
/// Immutable bundle of a source, two data nodes, a scope, a context, an optional condition and
/// optional extras. Each With method returns a new request with one field replaced and the others
/// carried over, so callers can derive variants without changing a request other code still holds.
/// </summary>
internal sealed class RenderRequest
{
	public readonly INamed2 Source;

	public readonly DataValueBase FirstNode;

	public readonly DataValueBase SecondNode;

	public readonly Scope3 Level;

	public readonly ContextState Context;

	public readonly BindingResult2 Extras;

	public readonly SessionStateHandler Condition;

	internal RenderRequest(INamed2 source, DataValueBase firstNode, DataValueBase secondNode, Scope3 level, ContextState context, SessionStateHandler condition = null, BindingResult2 extras = null)
	{
		Source = source;
		FirstNode = firstNode;
		SecondNode = secondNode;
		Level = level;
		Context = context;
		Extras = extras;
		Condition = condition;
	}

	internal bool HasActiveCondition()
	{
		if (Condition == null)
		{
			return false;
		}
		return Condition.Kind == ConditionKind.Active;
	}

	public RenderRequest WithFirstNode(DataValueBase node)
	{
		return new RenderRequest(Source, node, SecondNode, Level, Context, Condition, Extras);
	}

	public RenderRequest WithSecondNode(DataValueBase node)
	{
		return new RenderRequest(Source, FirstNode, node, Level, Context, Condition, Extras);
	}

	public RenderRequest WithLevel(Scope3 level)
	{
		return new RenderRequest(Source, FirstNode, SecondNode, level, Context, Condition, Extras);
	}

	public RenderRequest WithCondition(SessionStateHandler condition)
	{
		return new RenderRequest(Source, FirstNode, SecondNode, Level, Context, condition, Extras);
	}

	/// <summary>
	/// Walks up from FirstNode through Parent links and returns the first node whose IsEmpty is
	/// true. It returns null when FirstNode is null or when no ancestor is empty.
	/// </summary>
	internal DataValueBase FindMatchingNode()
	{
		DataValueBase node = FirstNode;
		while (node != null && !node.IsEmpty())
		{
			node = node.Parent;
		}
		return node;
	}

	/// <summary>
	/// Reports Conditional whenever any condition is attached, active or not, unlike
	/// HasActiveCondition.
	/// </summary>
	internal EvalFlags GetStatus()
	{
		if (Condition == null)
		{
			return EvalFlags.None;
		}
		return EvalFlags.Conditional;
	}
}
