/// <summary>
/// Operand record carrying two extra operands and a NameToken kind, which defaults to First; it
/// always reports itself as replaced. The vector constructor takes its main operand from the
/// vector's Y and the extra two from ZMinusY and YMinusX, while the other constructors take all
/// values directly.
/// </summary>
internal sealed class Segment : OperandBase
{
    private int secondOperand;
    private int thirdOperand;
    private NameToken kind;
    public Segment(IntVector3 values, NodeBase6 node, bool wide) : base(values.GetY(), node, wide)
    {
        secondOperand = values.ZMinusY();
        thirdOperand = values.YMinusX();
        kind = NameToken.First;
    }

    public Segment(int operand, int second, int third, NodeBase6 node, bool wide) : base(operand, node, wide)
    {
        secondOperand = second;
        thirdOperand = third;
        kind = NameToken.First;
    }

    public Segment(int operand, int second, int third, NameToken kind, NodeBase6 node, bool wide) : base(operand, node, wide)
    {
        secondOperand = second;
        thirdOperand = third;
        this.kind = kind;
    }

    public override bool IsReplaced()
    {
        return true;
    }

    public override int ReadSecondOperand()
    {
        return secondOperand;
    }

    public override int ReadThirdOperand()
    {
        return thirdOperand;
    }

    public NameToken GetKind()
    {
        return kind;
    }

    public override string ToString()
    {
        // The capacity of 64 is only the initial size, so longer text still grows the builder.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(64);
        if (IsWide())
        {
            builder.Append(StringDecoder2.GetString(1579547043));
        }
        builder.Append(StringDecoder2.GetString(1579583155));
        builder.Append(StringDecoder2.GetString(1579547063)).Append(GetOperand());
        builder.Append(StringDecoder2.GetString(1579546738)).Append(ReadSecondOperand());
        builder.Append(StringDecoder2.GetString(1579546626)).Append(ReadThirdOperand());
        // The kind is written only when it differs from First, just as the wide marker is written
        // only when IsWide is true.
        if (!GetKind().Equals((object)NameToken.First))
        {
            builder.Append(StringDecoder2.GetString(1579546643)).Append((object)GetKind());
        }
        return builder.ToString();
    }
}
