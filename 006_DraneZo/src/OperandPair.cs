/// <summary>
/// Holds the left and right operands of a namespaced-name fragment and is rebuilt rather than
/// changed. Create and WithOperands take right before left. WithOperands returns the same instance
/// when both operands compare equal with ==, and otherwise a new pair.
/// </summary>
internal sealed class OperandPair : FragmentBase
{
	private OperandNode left;
	private OperandNode right;

	public OperandPair(OperandNode left, OperandNode right)
		: base(JsxNodeKind.NamespacedName)
	{
		SetLeft(left);
		SetRight(right);
	}

	internal OperandNode GetLeft() => left;

	private void SetLeft(OperandNode value) => left = value;

	internal OperandNode GetRight() => right;

	private void SetRight(OperandNode value) => right = value;

	private static OperandPair Create(OperandNode right, OperandNode left)
		=> new OperandPair(left, right);

	internal override Expression4 Combine(ref NodeSequence.NodeEnumerator enumerator)
		=> enumerator.TakeEither(GetRight(), GetLeft());

	protected internal override object Accept(IObjectVisitor visitor)
		=> visitor.Visit(this);

	public OperandPair WithOperands(OperandNode right, OperandNode left)
	{
		if (right == GetRight() && left == GetLeft())
		{
			return this;
		}

		return Create(right, left);
	}
}
