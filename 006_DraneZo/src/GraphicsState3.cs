/*
 * Holds a transformation matrix and the latest graphics operator of each recognised kind, keyed by
 * a numeric slot, and can copy itself. AddOperator maps each operator to a slot through
 * GetOperatorSlot and keeps only the newest one per slot, so at most six operators are stored.
 * GetOperators hands them back as a fresh list.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal sealed class GraphicsState3
{
	public GraphicsState3()
	{
	}

	public GraphicsState3 Clone()
	{
		GraphicsState3 copy = new GraphicsState3();
		copy.matrix = new Matrix(this.matrix.A, this.matrix.B, this.matrix.C, this.matrix.D, this.matrix.E, this.matrix.F);
		copy.operators = new Dictionary<int, Operator>(this.operators);
		return copy;
	}

	public Matrix GetMatrix()
	{
		return this.matrix;
	}

	public void SetMatrix(Matrix value)
	{
		this.matrix = value;
	}

	public List<Operator> GetOperators()
	{
		List<Operator> list = new List<Operator>();
		// Enumerates in the dictionary's own order, which is not guaranteed to follow the slot
		// numbers.
		foreach (int key in this.operators.Keys)
		{
			list.Add(this.operators[key]);
		}
		return list;
	}

	private bool IsStrokeColorOperator(Operator op)
	{
		return op is SetRGBColorStroke
			|| op is SetCMYKColorStroke
			|| op is SetGrayStroke
			|| op is SetColorStroke
			|| op is SetAdvancedColorStroke;
	}

	private bool IsFillColorOperator(Operator op)
	{
		return op is SetRGBColor
			|| op is SetCMYKColor
			|| op is SetGray
			|| op is SetColor
			|| op is SetAdvancedColor;
	}

	private bool IsLineWidthOperator(Operator op)
	{
		return op is SetLineWidth;
	}

	private int GetOperatorSlot(Operator op)
	{
		if (this.IsStrokeColorOperator(op))
		{
			return 4;
		}
		if (this.IsFillColorOperator(op))
		{
			return 3;
		}
		if (this.IsLineWidthOperator(op))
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

	public void AddOperator(Operator a)
	{
		int num = this.GetOperatorSlot(a);
		// Slot 0 marks an unrecognised operator, which is dropped. For example, SetGray then
		// SetRGBColor both land in slot 3, so only SetRGBColor remains.
		if (num != 0)
		{
			this.operators[num] = a;
		}
	}

	private Matrix matrix = new Matrix();

	private Dictionary<int, Operator> operators = new Dictionary<int, Operator>();
}
