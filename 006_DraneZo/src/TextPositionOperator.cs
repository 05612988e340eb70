internal sealed partial class TextPositionOperator : OperatorBase
{
    private double offsetX;
    private double offsetY;

    public TextPositionOperator(double a, double b)
        : this()
    {
        SetOffsetX(a);
        SetOffsetY(b);
    }

    public double GetOffsetX()
    {
        return offsetX;
    }

    private void SetOffsetX(double a)
    {
        offsetX = a;
    }

    public double GetOffsetY()
    {
        return offsetY;
    }

    private void SetOffsetY(double a)
    {
        offsetY = a;
    }

    /// <summary>
    /// Exactly two operands are read, as x then y. Any other count clears enabled and leaves both
    /// offsets as they were.
    /// </summary>
    public override void SetOperators(System.Collections.Generic.IList<PdfValue> list)
    {
        if (list.Count == 2)
        {
            double e = list[0].GetDouble();

            SetOffsetX(e);

            SetOffsetY(list[1].GetDouble());

            return;
        }

        enabled = false;
    }

    protected override void WriteOperands(IByteWriter a)
    {
        WriteReal(a, GetOffsetX());
        WriteReal(a, GetOffsetY());
    }

    /// <summary>
    /// Follows the PDF TD rule: the leading becomes the negated y offset, then the text position
    /// moves by both offsets. For operands 0 and -14, the leading is 14 and the position drops by
    /// 14.
    /// </summary>
    protected override void ExecuteCore(PageRenderer2 a)
    {
        var d = (float)GetOffsetX();
        var e = (float)GetOffsetY();

        a.GetCanvas().GetTextState().SetLeading(-e);
        a.GetCanvas().MoveTextPosition(d, e);
    }

    /// <summary>
    /// Each call builds a new operator object for position pos that wraps this instance.
    /// </summary>
    public override DraneZo.Operator GetOperator(int pos)
    {
        return new DraneZo.Operators.MoveTextPositionSetLeading(pos, this);
    }
}
