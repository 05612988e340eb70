/*
 * A serializable expression-tree node holding a binary operator kind and two child nodes, each
 * readable and replaceable through its getter and setter. Accept dispatches to the visitor's
 * overload for this node type, and ToString renders the operator kind followed by both children,
 * joined by separators from the string table.
 */
using System;

[global::System.Serializable]
internal sealed class BinaryNode : Node
{
	public BinaryNode(BinaryOperator2 operatorKind, Node left, Node right)
	{
		this.operatorKind = operatorKind;
		this.left = left;
		this.right = right;
	}

	public Node GetLeft()
	{
		return this.left;
	}

	public void SetLeft(Node value)
	{
		this.left = value;
	}

	public Node GetRight()
	{
		return this.right;
	}

	public void SetRight(Node value)
	{
		this.right = value;
	}

	public BinaryOperator2 GetOperatorKind()
	{
		return this.operatorKind;
	}

	public void SetOperatorKind(BinaryOperator2 value)
	{
		this.operatorKind = value;
	}

	[System.Diagnostics.DebuggerStepThrough]
	public override void Accept(IVisitor8 visitor)
	{
		visitor.Visit(this);
	}

	public override string ToString()
	{
		string[] array = new string[6];
		array[0] = string.Empty + this.GetOperatorKind().ToString();
		array[1] = StringTable5.Lookup(-845040785);
		// Calls ToString on each child directly, so both children must be non-null when rendering.
		array[2] = this.left.ToString();
		array[3] = StringTable5.Lookup(-844758424);
		array[4] = this.right.ToString();
		array[5] = StringTable5.Lookup(-844758521);
		return string.Concat(array);
	}

	private Node left;

	private Node right;

	private BinaryOperator2 operatorKind;
}
