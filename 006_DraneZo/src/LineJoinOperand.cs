/*
 * Carries a single line-join value for a content operator. The value is read from parsed operands,
 * written back as one integer, and applied to the current graphics state of the renderer's canvas.
 * As text it appears as the number followed by the operator name.
 */
using System.Collections.Generic;
using System.Text;

internal sealed partial class LineJoinOperand : OperatorBase
{
    private BrushInfo lineJoin;

    public LineJoinOperand(BrushInfo lineJoin) : this()
    {
        LineJoin = lineJoin;
    }

    public BrushInfo LineJoin
    {
        get { return lineJoin; }
        private set { lineJoin = value; }
    }

    public override void SetOperators(IList<PdfValue> operands)
    {
        // Any operand count other than one leaves LineJoin unchanged. Instead of throwing, the
        // operator is marked disabled.
        if (operands.Count == 1)
        {
            LineJoin = (BrushInfo)operands[0].GetInt();
            return;
        }
        enabled = false;
    }

    protected override void WriteOperands(IByteWriter writer)
    {
        WriteInt(writer, (int)LineJoin);
    }

    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        IDocumentNode5 state = renderer.GetCanvas().GetCurrentState();
        state.SetLineJoin(LineJoin);
    }

    public override DraneZo.Operator GetOperator(int index)
    {
        return new DraneZo.Operators.SetLineJoin(index, (IContentWriter2)this);
    }

    public override void AppendTo(StringBuilder builder)
    {
        builder.Append(OperatorBase.FormatReal((int)LineJoin)).Append(' ');
        builder.Append(GetName());
    }
}
