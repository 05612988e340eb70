/*
 * Contract over a chain of expression fields (first, last and next), plus validity, bounds,
 * metrics and a layout call with arguments.
 */
using System.Linq.Expressions;

internal interface IFieldLayout
{
	bool IsValid();
	Expression GetFirstField();
	void SetFirstField(Expression field);
	FunctionName GetBounds();
	IReportContext GetMetrics();
	Expression GetLastField();
	Expression GetNextField(Expression field);
	void Layout(CallableBase callable, FunctionName name, Expression[] arguments);
}
