/// <summary>
/// Holds a left and a right Expression, assigned only through the constructor's private setters,
/// and passes NodeType.ExportSpecifier to the base. One visitor hook hands both operands to dfnw,
/// the other hands over the node itself.
/// </summary>
internal sealed class BinaryExpression : NodeBase
{
	private Expression left;
	private Expression right;

	public BinaryExpression(Expression left, Expression right)
	  : base(NodeType.ExportSpecifier)
	{
		this.SetLeft(left);
		this.SetRight(right);
	}

	public Expression Left()
	{
		return this.left;
	}

	private void SetLeft(Expression value)
	{
		this.left = value;
	}

	public Expression Right()
	{
		return this.right;
	}

	private void SetRight(Expression value)
	{
		this.right = value;
	}

	internal override NodeBase __nafa357dae7f8ed63fb095a08(ref lxg.lxh visitor)
	{
		return visitor.dfnw(this.Left(), this.Right());
	}

	protected internal override object __nf27d947b682f64b3a132efbe(kbg visitor)
	{
		return visitor.__n663e30b8ecdd0e7775669368(this);
	}

	public BinaryExpression WithOperands(Expression left, Expression right)
	{
		// Operands are compared by reference. If both match, this node is returned; if either
		// differs, a new node is built.
		if (left == this.Left() && right == this.Right())
		{
			return this;
		}
		return new BinaryExpression(left, right);
	}
}
