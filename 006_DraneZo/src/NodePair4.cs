using System.Runtime.CompilerServices;

/// <summary>
/// Keeps an ordered pair of identifier nodes and is treated as immutable through Combine.
/// </summary>
internal sealed class NodePair4 : ProcessorBase
{
	/// <summary>
	/// The start node.
	/// </summary>
	private IdentifierNode start;

	/// <summary>
	/// The end node.
	/// </summary>
	private IdentifierNode end;

	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="start">The start node.</param>
	/// <param name="end">The end node.</param>
	public NodePair4(IdentifierNode start, IdentifierNode end) : base(JsxNodeKind.NamespacedName)
	{
		SetStart(start);
		SetEnd(end);
	}

	/// <summary>
	/// Gets the start node.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal IdentifierNode Start()
	{
		return start;
	}

	/// <summary>
	/// Sets the start node.
	/// </summary>
	private void SetStart(IdentifierNode value)
	{
		start = value;
	}

	/// <summary>
	/// Gets the end node.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal IdentifierNode End()
	{
		return end;
	}

	/// <summary>
	/// Sets the end node.
	/// </summary>
	private void SetEnd(IdentifierNode value)
	{
		end = value;
	}

	/// <summary>
	/// Creates a new pair.
	/// </summary>
	/// <param name="end">The end node.</param>
	/// <param name="start">The start node.</param>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static NodePair4 Create(IdentifierNode end, IdentifierNode start)
	{
		return new NodePair4(start, end);
	}

	/// <summary>
	/// Passes the end and the start node to an enumerator.
	/// </summary>
	/// <param name="transform">Performs actions with the nodes.</param>
	internal override ElementBase Evaluate(ref ExpressionContext.NodeEnumerator transform)
	{
		// The enumerator receives the end node before the start node.
		return transform.NextPair(End(), Start());
	}

	/// <summary>
	/// Accepts a visitor.
	/// </summary>
	protected internal override object __n8434553e4cedd6c23429b2a2(IVisitor visitor)
	{
		return visitor.Visit(this);
	}

	/// <summary>
	/// Creates or reuses a pair.
	/// </summary>
	/// <param name="end">The end node.</param>
	/// <param name="start">The start node.</param>
	public NodePair4 Combine(IdentifierNode end, IdentifierNode start)
	{
		// Reference equality: when both nodes are the same instances the current pair is reused
		// instead of allocated, so callers must not rely on getting a new object.
		if (end == End() && start == Start())
		{
			return this;
		}
		return Create(end, start);
	}
}
