/*
 * Executing passes false to hkne on the renderer's options when they are present, then calls a
 * canvas method; GetOperator returns a new ET for the offset.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class TextEndOperatorFactory : OperatorBase
{
	protected override void ExecuteCore(PageRenderer2 renderer)
	{
		if (renderer.GetRenderingOptions() != null)
		{
			renderer.GetRenderingOptions().hkne(false);
		}
		renderer.GetCanvas().__na2bf2dfcc2ad3e790d6d4a75();
	}

	public override Operator GetOperator(int offset)
	{
		return new ET(offset, this);
	}
}
