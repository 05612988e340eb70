using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Applies a page through state.ebuy().cpeo().dmvg(state), and CreateOperator returns an EMC bound
/// to this handler.
/// </summary>
internal sealed class MarkedContentHandler : OperatorBase
{
	protected override void ApplyPage(GraphicsState4 state)
	{
		state.ebuy().cpeo().dmvg(state);
	}

	public override Operator CreateOperator(int index)
	{
		return new EMC(index, this);
	}
}
