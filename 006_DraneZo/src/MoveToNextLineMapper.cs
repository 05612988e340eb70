/*
 * Moves the canvas text position down by the current leading, then builds a MoveToNextLine
 * operator bound to this mapper.
 */
using DraneZo;
using DraneZo.Operators;

internal sealed class MoveToNextLineMapper : OperatorBase
{
    protected override void ExecuteCore(PageRenderer2 sub)
    {
        float yOffset = (float)sub.GetCanvas().GetTextState().GetLeading();
        sub.GetCanvas().MoveTextPosition(0f, 0f - yOffset);
    }

    public override Operator GetOperator(int intent)
    {
        return new MoveToNextLine(intent, this);
    }
}
