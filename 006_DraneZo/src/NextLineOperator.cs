/// <summary>
/// Moves the current text position down by the font's cap height, and creates MoveToNextLine
/// operators that carry the given ascent.
/// </summary>
internal sealed class NextLineOperator : OperatorBase
{
	protected override void ApplyOffset(GraphicsState4 state)
	{
		float aFontheight = (float)state.GetCurrent().GetTextFont().GetCapHeight();

		state.GetCurrent().Translate(0f, -aFontheight);
	}

	public override DraneZo.Operator CreateOperator(int ascent)
	{
		int aAscent = ascent;
		DraneZo.Operator oprMoveToNextLine = new DraneZo.Operators.MoveToNextLine(aAscent, this);
		return oprMoveToNextLine;
	}
}
