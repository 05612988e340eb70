/*
 * Type-tree node holding a left and a right child, both replaceable after construction; visitors
 * receive it through VisitNameReference.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class PairNode2 : TypeNode
{
	private TypeNode left;

	private TypeNode right;

	/// <summary>
	/// Both children are stored as given, with no null check.
	/// </summary>
	public PairNode2(TypeNode leftNode, TypeNode rightNode)
	{
		SetLeft(leftNode);
		SetRight(rightNode);
	}

	public TypeNode GetLeft()
	{
		return left;
	}

	public void SetLeft(TypeNode leftNode)
	{
		left = leftNode;
	}

	public TypeNode GetRight()
	{
		return right;
	}

	public void SetRight(TypeNode rightNode)
	{
		right = rightNode;
	}

	[DebuggerStepThrough]
	public override void Accept(IElementVisitor visitor)
	{
		visitor.VisitNameReference(this);
	}
}
