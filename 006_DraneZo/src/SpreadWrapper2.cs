/// <summary>
/// Spread-attribute node wrapping one ListBackedPropertyHost target that only the constructor sets.
/// Transform passes the target to the enumerator's NextSingle, and Accept dispatches to
/// VisitSpread. WithTarget returns this same instance when given a target equal to the current one
/// under ==, and otherwise returns a new wrapper, leaving the original unchanged.
/// </summary>
internal sealed class SpreadWrapper2 : ProcessorBase
{
	ListBackedPropertyHost _value;
	/// <summary>
	/// Constructor
	/// </summary>
	public SpreadWrapper2(ListBackedPropertyHost Value) : base(JsxNodeKind.SpreadAttribute)
	{
		SetTarget(Value);
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	internal ListBackedPropertyHost GetTarget() => _value;
	private void SetTarget(ListBackedPropertyHost Value)
	{
		_value = Value;
	}
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	private static SpreadWrapper2 Create(ListBackedPropertyHost Value) => new(Value);
	internal override ElementBase Transform(ref ExpressionContext.NodeEnumerator value) => value.NextSingle(GetTarget());
	protected internal override object Accept(IVisitor visitor) => visitor.VisitSpread(this);
	public SpreadWrapper2 WithTarget(ListBackedPropertyHost value)
	{
		if (value == GetTarget())
		{
			return this;
		}
		return Create(value);
	}
}
