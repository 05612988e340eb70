/*
 * Evaluator base that doubles as a row cursor: Seek returns null when c is true and updater.nqh
 * succeeds for the location, and otherwise returns the current value.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;

internal abstract class NodeBase2 : FormulaNodeEvaluator, IRowCursor, FormulaCopy
{
	public NodeBase2(EvalContext3 c, FormulaValue2 e) : base(c, e)
	{
	}
	public FormulaValue2 Seek(bool c)
	{
		if (c && base.updater.nqh(base.location, true))
		{
			return null;
		}
		return base.Current2();
	}
	[System.Runtime.CompilerServices.SpecialName]
	public FormulaValue2 Peek()
	{
		return null;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public bool IsEmpty()
	{
		return false;
	}
}
