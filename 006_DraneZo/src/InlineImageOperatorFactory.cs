/*
 * ExecuteCore does nothing, and GetOperator returns a new BI operator built from the index and
 * this object.
 */
using System;

internal sealed class InlineImageOperatorFactory : OperatorBase
{
	protected override void ExecuteCore(PageRenderer2 renderer)
	{
	}

	public override DraneZo.Operator GetOperator(Int32 index)
	{
		DraneZo.Operators.BI operatorBI = new DraneZo.Operators.BI(index, (IContentWriter2)this);
		return operatorBI;
	}
}
