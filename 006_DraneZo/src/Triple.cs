/*
 * Serializable three-operand TypeNode, built from a condition, a then-part and an else-part, each
 * with a getter and setter. ToString renders them as "a ? b : c)".
 */
using System;

[Serializable]
internal sealed class Triple : TypeNode
{
	private TypeNode first;

	private TypeNode second;

	private TypeNode third;

	public Triple(TypeNode cond, TypeNode thenExpr, TypeNode elseExpr)
	{
		first = cond;
		second = thenExpr;
		third = elseExpr;
	}

	public TypeNode First()
	{
		return first;
	}

	public void SetFirst(TypeNode cond)
	{
		first = cond;
	}

	public TypeNode Second()
	{
		return second;
	}

	public void SetSecond(TypeNode thenExpr)
	{
		second = thenExpr;
	}

	public TypeNode Third()
	{
		return third;
	}

	public void SetThird(TypeNode elseExpr)
	{
		third = elseExpr;
	}

	[System.Diagnostics.DebuggerStepThrough]
	public override void Accept(IElementVisitor visitor)
	{
		// Visitors handle this node through their VisitCast method.
		visitor.VisitCast(this);
	}

	public override string ToString()
	{
		// All three operands must be non-null, because ToString is called on each of them.
		string[] parts = new string[6]
		{
			first.ToString(),
			" ? ",
			second.ToString(),
			" : ",
			third.ToString(),
			")"
		};
		return string.Concat(parts);
	}
}
