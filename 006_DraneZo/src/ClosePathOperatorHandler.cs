using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Handles the close path operator.
/// </summary>
internal sealed class ClosePathOperatorHandler : OperatorBase
{
	// Inherited methods 
	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		// Closing acts on the current path of the renderer's canvas. It adds no new point and has
		// no operands.
		renderer.GetCanvas().ClosePath();
	}

	public override Operator GetOperator(int position)
	{
		// The position passed in is kept with the new operator, so each call gives a separate
		// instance.
		return new ClosePath(position, (IContentWriter2)this);
	}
}
