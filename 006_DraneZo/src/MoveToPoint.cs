/// <summary>
/// This class represent Point object
/// </summary>
internal sealed partial class MoveToPoint : OperatorBase
{
    /// <summary>
    /// point X coordinate
    /// </summary>
    private double x;

    /// <summary>
    /// poinst Y coordinate
    /// </summary>
    private double y;

    /// <summary>
    /// Create Point instance
    /// </summary>
    public MoveToPoint(double x, double y) : this()
    {
        // The chained constructor sets up the operator before the coordinates are stored.
        SetX(x);
        SetY(y);
    }

    /// <summary>
    /// Gets point x coorsinate
    /// </summary>
    public double GetX()
    {
        return x;
    }

    /// <summary>
    /// Set point x coordinate
    /// </summary>
    private void SetX(double value)
    {
        x = value;
    }

    /// <summary>
    /// Get point y coordinate
    /// </summary>
    public double GetY()
    {
        return y;
    }

    /// <summary>
    /// Set point y coordinate
    /// </summary>
    private void SetY(double value)
    {
        y = value;
    }

    /// <summary>
    /// Construct point object
    /// </summary>
    /// <param name="operands">Point coordinates</param>
    public override void SetOperators(System.Collections.Generic.IList<PdfValue> operands)
    {
        // The operator needs exactly two numeric operands; anything else disables it rather than
        // throwing, keeping the previous coordinates.
        if (operands.Count == 2
            && operands[0].IsNumber() && operands[1].IsNumber())
        {
            SetX(operands[0].GetDouble());
            SetY(operands[1].GetDouble());
        }
        else
        {
            enabled = false;
        }
    }

    /// <summary>
    /// Insert operators pair to designated operators collection
    /// </summary>
    /// <param name="operators">Collection</param>
    protected override void WriteOperands(IByteWriter operators)
    {
        // X is written before Y to match the operand order read back in SetOperators.
        WriteReal(operators, GetX());
        WriteReal(operators, GetY());
    }

    /// <summary>
    /// Moves the current point of the canvas to this point
    /// </summary>
    /// <param name="brush">Page renderer</param>
    protected override void ExecuteCore(PageRenderer2 brush)
    {
        // The coordinates are narrowed to float for the canvas, which can lose precision on large
        // or fine values.
        brush.GetCanvas().__n54aa33287d70f3fecce54d99((float)(GetX()), (float)(GetY()));
    }

    /// <summary>
    /// Converts to PDF operator
    /// </summary>
    /// <param name="previusX">Pevious X coordinate</param>
    /// <returns>Source representation in PDF Operator notation</returns>
    public override DraneZo.Operator GetOperator(int previusX)
    {
        return new DraneZo.Operators.MoveTo(previusX, this);
    }
}
