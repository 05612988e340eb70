using System.Collections.Generic;

/// <summary>
/// 	The implementation of TL command
/// </summary>
internal sealed class TextLeadingOperation : OperatorBase
{
    /// <summary>
    /// 	Records leading value in the 'TL' command.
    /// </summary>
    private double spacingValue;

    public TextLeadingOperation(double spacing)
        : base(FontNames.TextLeading)
    {
        SetValue(spacing);
    }

    /// <summary>
    /// 	Gets the leading value in the 'TL' command.
    /// </summary>
    /// <returns>Leading</returns>
    public double GetLeading()
    {
        return spacingValue;
    }

    /// <summary>
    /// 	Sets the leading value in the 'TL' command.
    /// </summary>
    private void SetValue(double value)
    {
        spacingValue = value;
    }

    protected override void Apply(GraphicsState4 info)
    {
        // As PDF TL defines, the leading is stored in the text state, where later next-line
        // operators read it.
        ITextState state = info.GetTextContext().GetTextState();
        state.SetLeading(GetLeading());
    }

    public override DraneZo.Operator
        CreateOperator(int index)
    {
        return new DraneZo.Operators.SetTextLeading(index, this);
    }

    public override void ReadOperands(IList<OperandValue> operands)
    {
        // Exactly one operand is accepted. Any other count marks the operator invalid and keeps
        // the leading that was set earlier.
        if (operands.Count == 1)
        {
            OperandValue arg = operands[0];
            double operand = arg.ToDouble();
            SetValue(operand);
        }
        else
        {
            IsValid = false;
        }
    }

    protected override void WriteOperands(IBinaryStream stream)
    {
        // The leading is written back as a single number operand.
        WriteNumber(stream, GetLeading());
    }
}
