/*
 * Creates Clip operators bound to this factory, and executing one applies the clip on the
 * renderer's canvas.
 */
using DraneZo;

using DraneZo.Operators;

internal sealed class ClipOperatorFactory : OperatorBase
{
	public override Operator GetOperator(int index)
	{
		return new Clip(index, this);
	}

	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		renderer.GetCanvas().ApplyClip();
	}
}
