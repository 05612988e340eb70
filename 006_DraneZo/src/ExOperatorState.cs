/*
 * A content operator state whose run step does nothing; its factory wraps it in an EX operator.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class ExOperatorState : ContentOperatorBase2
{
	protected override void RunCore(OperatorVisitor a)
	{
	}

	public override Operator __n71e9871cade7e3989f6eb91e(int A_0)
	{
		return new EX(A_0, this);
	}
}
