/*
 * Wraps one inner node as a SpreadElement node. Enumeration yields the inner node through
 * NextSingle, and visitors are dispatched to VisitTuple. WithInner returns the same instance when
 * the inner reference is unchanged and a new wrapper otherwise.
 */
using System.Runtime.CompilerServices;

/// <summary>
/// Spread element that wraps another node.
/// </summary>
internal sealed class SpreadWrapper : ListBackedPropertyHost
{

    private ListBackedPropertyHost inner;

	public SpreadWrapper(ListBackedPropertyHost value) : base(NodeKind5.SpreadElement)
	{
		SetInner(value);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal ListBackedPropertyHost GetInner()
	{
		ListBackedPropertyHost result = inner;
		return result;
	}

	private void SetInner(ListBackedPropertyHost value)
	{
		inner = value;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static SpreadWrapper Create(ListBackedPropertyHost value)
	{
		SpreadWrapper wrapper = new SpreadWrapper(value);
		return wrapper;
	}

	internal override ElementBase Accept(ref ExpressionContext.NodeEnumerator enumerator)
	{
		ElementBase result = enumerator.NextSingle((ElementBase)GetInner());
		return result;
	}

	protected internal override object AcceptVisitor(NodeVisitor visitor)
	{
		object result = visitor.VisitTuple(this);
		return result;
	}

	public SpreadWrapper WithInner(ListBackedPropertyHost value)
	{

		// The check uses reference equality, so an equal but distinct node still produces a new
		// wrapper.
		if (ReferenceEquals(value, GetInner()))
		{
			return this;
		}
		return Create(value);
	}
}
