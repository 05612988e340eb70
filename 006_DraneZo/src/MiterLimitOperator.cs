using System.Collections.Generic;
using System.Text;

/// <summary>
/// The operator that sets the miter limit.
/// </summary>
internal sealed partial class MiterLimitOperator : OperatorBase
{
    /// <summary>
    /// The value of the miter limit.
    /// </summary>
    private double miterLimit;

    /// <summary>
    /// The constructor of MiterLimitOperator.
    /// </summary>
    /// <param name="miterLimit">The miter limit.</param>
    public MiterLimitOperator(double miterLimit) : this()
    {
        // The parameterless constructor runs first, then the limit is stored.
        this.SetLimit(miterLimit);
    }

    /// <summary>
    /// Get the value of the miter limit.
    /// </summary>
    /// <returns>The value of the miter limit.</returns>
    public double GetMiterLimit()
    {
        return this.miterLimit;
    }

    /// <summary>
    /// Set the value of the miter limit.
    /// </summary>
    /// <param name="value">The value of the miter limit.</param>
    private void SetLimit(double value)
    {
        this.miterLimit = value;
    }

    /// <summary>
    /// Apply the miter limit to the current state of the renderer.
    /// </summary>
    /// <param name="renderer">The renderer.</param>
    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        IDocumentNode5 state = renderer.GetCanvas().GetCurrentState();
        // The limit is narrowed to float for the canvas state, so precision beyond float is lost
        // here.
        state.SetMiterLimit((float)this.GetMiterLimit());
    }

    /// <summary>
    /// Get the public operator.
    /// </summary>
    /// <param name="index">The operator index.</param>
    /// <returns>The public operator.</returns>
    public override DraneZo.Operator GetOperator(int index)
    {
        return new DraneZo.Operators.SetMiterLimit(index, this);
    }

    /// <summary>
    /// Set the operands.
    /// </summary>
    /// <param name="operands">The operands.</param>
    public override void SetOperators(IList<PdfValue> operands)
    {
        // Exactly one operand is required; any other count keeps the previous limit and disables
        // the operator.
        if (operands.Count == 1)
        {
            this.SetLimit(operands[0].GetDouble());
            return;
        }

        enabled = false;
    }

    /// <summary>
    /// Write the operands.
    /// </summary>
    /// <param name="writer">The writer.</param>
    protected override void WriteOperands(IByteWriter writer)
    {
        WriteReal(writer, this.GetMiterLimit());
    }

    /// <summary>
    /// Append the operator text.
    /// </summary>
    /// <param name="builder">The builder.</param>
    public override void AppendTo(StringBuilder builder)
    {
        // Operand comes before the name, matching postfix operator syntax, for example "10 M".
        builder.Append(OperatorBase.FormatReal(this.GetMiterLimit())).Append(' ');
        builder.Append(this.GetName());
    }
}
