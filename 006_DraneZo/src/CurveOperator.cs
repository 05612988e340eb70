/*
 * Holds four coordinates for one path operator. They are read from an operand list, written to a
 * binary stream or to text, and applied to the owner's current path. ReadOperands,
 * WriteCoordinates, AppendTo and ApplyToPath all use the same order: X1, Y1, X2, Y2. Changing that
 * order in one method breaks the match between reading and writing.
 */
using System.Text;

internal sealed partial class CurveOperator : OperatorBase
{
    #region Fields

    private double _x1;
    private double _y1;
    private double _x2;
    private double _y2;

    #endregion


    #region Constructors

    /// <summary>
    /// Chains to the parameterless constructor first, then assigns the four values through the
    /// private setters.
    /// </summary>
    public CurveOperator(double x1, double y1, double x2, double y2)
        : this()
    {
        SetX1(x1);
        SetY1(y1);
        SetX2(x2);
        SetY2(y2);
    }

    #endregion


    #region Properties

    public double GetX1()
    {
        return _x1;
    }

    private void SetX1(double x1)
    {
        _x1 = x1;
    }

    public double GetY1()
    {
        return _y1;
    }

    private void SetY1(double y1)
    {
        _y1 = y1;
    }

    public double GetX2()
    {
        return _x2;
    }

    private void SetX2(double x2)
    {
        _x2 = x2;
    }

    public double GetY2()
    {
        return _y2;
    }

    private void SetY2(double y2)
    {
        _y2 = y2;
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// Assigns each operand that is present by its position. A short list leaves the later
    /// coordinates at their previous values, and a long list ignores the extras. Any count other
    /// than exactly four clears IsValid; for example, three operands set X1, Y1 and X2 and mark the
    /// operator invalid.
    /// </summary>
    public override void ReadOperands(System.Collections.Generic.IList<OperandValue> parameters)
    {
        if (parameters.Count > 0)
        {
            OperandValue tempObj = parameters[0];
            SetX1(tempObj.NumericValue());
        }
        if (parameters.Count > 1)
        {
            OperandValue tempObj = parameters[1];
            SetY1(tempObj.NumericValue());
        }
        if (parameters.Count > 2)
        {
            OperandValue tempObj = parameters[2];
            SetX2(tempObj.NumericValue());
        }
        if (parameters.Count > 3)
        {
            OperandValue tempObj = parameters[3];
            SetY2(tempObj.NumericValue());
        }

        if (parameters.Count != 4)
        {
            IsValid = false;
        }
    }

    protected override void WriteCoordinates(IBinaryStream acc)
    {
        AppendDouble(acc, GetX1());
        AppendDouble(acc, GetY1());
        AppendDouble(acc, GetX2());
        AppendDouble(acc, GetY2());
    }

    /// <summary>
    /// Each double is narrowed to float before the path call, and a missing path context throws
    /// instead of being skipped.
    /// </summary>
    protected override void ApplyToPath(GraphicsState4 state)
    {
        IPathContext currentPath = state.GetOwner().GetPathContext();
        if (currentPath == null)
        {
            throw new System.InvalidOperationException();
        }

        currentPath.Rect((float)this.GetX1(), (float)this.GetY1(), (float)this.GetX2(), (float)this.GetY2());
    }

    public override DraneZo.Operator CreateOperator(int index)
    {
        return new DraneZo.Operators.CurveTo2(index, this);
    }

    /// <summary>
    /// Writes the four values, each followed by one space, then the operator shortcut, giving text
    /// of the form "a b c d op".
    /// </summary>
    public override void AppendTo(System.Text.StringBuilder acc)
    {
        acc.Append(AppendDoubleInternal(GetX1())).Append(' ');
        acc.Append(AppendDoubleInternal(GetY1())).Append(' ');
        acc.Append(AppendDoubleInternal(GetX2())).Append(' ');
        acc.Append(AppendDoubleInternal(GetY2())).Append(' ');
        acc.Append(GetOperatorShortcut());
    }

    #endregion
}
