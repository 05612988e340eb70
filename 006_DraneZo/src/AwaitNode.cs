/// <summary>
/// Syntax node of kind AwaitExpression that holds one operand and is never changed in place. It
/// passes the operand to visitors and to state.fjbt. WithOperand returns this when the operand is
/// the same reference, and otherwise returns a new node.
/// </summary>
internal sealed class AwaitNode : Node2
{
	private Node2 operand;
		public AwaitNode(Node2 value)
		: base(NodeKind3.AwaitExpression)
	{
		SetOperand(value);
	}
		public Node2 GetOperand()
	{
		return operand;
	}
	private void SetOperand(Node2 value)
	{
		operand = value;
	}
	internal override Node3 __ndeeeae1bfbc0cbadef85789b(ref VisitorHost.VisitorState state)
	{
		return state.fjbt((Node3)GetOperand());
	}
	protected internal override object AcceptVisitor(NodeVisitor4 visitor)
	{
		return visitor.__nf10bbaada54f6b927dbd2ba2(this);
	}
	public AwaitNode WithOperand(Node2 value)
	{
		if (value != GetOperand())
		{
			return new AwaitNode(value);
		}
		return this;
	}
}
