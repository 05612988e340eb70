namespace Aspose.Cells;

using System;

/// <summary>
/// Represents a Union Area Rule.
/// </summary>
internal sealed class OperandPair
{
    /// <summary>
    /// The constructor requires this operand to have its flag cleared.
    /// </summary>
    private readonly FlagOperand left;

    /// <summary>
    /// The constructor requires this operand to have its flag set.
    /// </summary>
    private readonly FlagOperand right;

    /// <summary>
    /// Constructor for UnionAreaRule
    /// </summary>
    public OperandPair(FlagOperand leftOperand, FlagOperand rightOperand)
    {
        if (leftOperand == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301825468));
        }
        // The left operand must have its flag cleared and the right operand must have it set; any
        // other pair is rejected.
        if (leftOperand.GetFlag())
        {
            throw new ArgumentException(StringTable.xjd(-301779192), StringTable.xjd(-301825103));
        }
        if (rightOperand == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301825106));
        }
        if (!rightOperand.GetFlag())
        {
            throw new ArgumentException(StringTable.xjd(-301779152), StringTable.xjd(-301825125));
        }
        left = leftOperand;
        right = rightOperand;
    }

    /// <summary>
    /// Gets the left-hand operand.
    /// </summary>
    public FlagOperand GetLeft()
    {
        return left;
    }

    /// <summary>
    /// Gets the right-hand operand.
    /// </summary>
    public FlagOperand GetRight()
    {
        return right;
    }
}
