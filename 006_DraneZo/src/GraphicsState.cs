/*
 * Tracks a current Matrix and, for each of six operator categories, the latest operator recorded
 * in it. The categories are stroke color, fill color, line width, GS, color space and stroke color
 * space. Record files an operator by its runtime type and ignores every other type. Clone gives
 * the copy its own Matrix and dictionary, but both states still share the Operator objects.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class GraphicsState
{
    private Matrix matrix = new Matrix();

    private Dictionary<int, Operator> operators = new Dictionary<int, Operator>();

    public GraphicsState Clone()
    {
        GraphicsState clone = new GraphicsState();
        clone.matrix = new Matrix(matrix.A, matrix.B, matrix.C, matrix.D, matrix.E, matrix.F);
        // The Dictionary copy constructor copies entries only, so the same Operator instances stay
        // referenced by both states.
        clone.operators = new Dictionary<int, Operator>(operators);
        return clone;
    }

    public Matrix GetMatrix()
    {
        return matrix;
    }

    /// <summary>
    /// Stores the given Matrix reference, so later changes to that object show through GetMatrix.
    /// </summary>
    public void SetMatrix(Matrix value)
    {
        matrix = value;
    }

    /// <summary>
    /// The list follows the dictionary's enumeration order, which is not sorted by slot number.
    /// </summary>
    public List<Operator> GetOperators()
    {
        List<Operator> list = new List<Operator>();
        foreach (int key in operators.Keys)
        {
            list.Add(operators[key]);
        }
        return list;
    }

    private bool IsStrokeColorOperator(Operator op)
    {
        if (!(op is SetRGBColorStroke) && !(op is SetCMYKColorStroke) && !(op is SetGrayStroke) && !(op is SetColorStroke))
        {
            return op is SetAdvancedColorStroke;
        }
        return true;
    }

    private bool IsFillColorOperator(Operator op)
    {
        if (!(op is SetRGBColor) && !(op is SetCMYKColor) && !(op is SetGray) && !(op is SetColor))
        {
            return op is SetAdvancedColor;
        }
        return true;
    }

    private bool IsLineWidthOperator(Operator op)
    {
        return op is SetLineWidth;
    }

    /// <summary>
    /// The checks use `is`, so subclasses count too; stroke color is tested before fill color.
    /// </summary>
    private int GetOperatorSlot(Operator op)
    {
        if (IsStrokeColorOperator(op))
        {
            return 4;
        }
        if (IsFillColorOperator(op))
        {
            return 3;
        }
        if (IsLineWidthOperator(op))
        {
            return 5;
        }
        if (op is GS)
        {
            return 6;
        }
        if (op is SetColorSpace)
        {
            return 1;
        }
        if (op is SetColorSpaceStroke)
        {
            return 2;
        }
        return 0;
    }

    public void Record(Operator op)
    {
        int slot = GetOperatorSlot(op);
        // Slot 0 means the operator is not tracked. A later operator in the same slot replaces the
        // earlier one: SetGray then SetRGBColor leaves only the SetRGBColor in slot 3.
        if (slot != 0)
        {
            operators[slot] = op;
        }
    }
}
