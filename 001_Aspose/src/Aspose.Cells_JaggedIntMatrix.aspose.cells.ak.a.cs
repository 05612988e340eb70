/*
 * Exposes a jagged int array as a read-only grid of numeric cells. It keeps the caller's array
 * reference rather than a copy, so later changes to the array show through. Rows may be null or of
 * different lengths: null rows report length 0 and no row buffer, and GetMaxRowLength scans every
 * row. Cell accessors index the arrays directly, without bounds checks of their own.
 */
using System.Text;

internal sealed class JaggedIntMatrix : ArrayGrid
{
	private readonly int[][] rows;

	public JaggedIntMatrix(int[][] rows)
	{
		this.rows = rows;
	}

	internal int[][] GetMatrix()
	{
		return rows;
	}

	public int GetRowCount()
	{
		return rows.Length;
	}

	public int GetMaxRowLength()
	{
		// Starts at 0, so an empty matrix, or one with only null rows, reports 0.
		int maxLength = 0;
		foreach (int[] row in rows)
		{
			if (row != null && row.Length > maxLength)
			{
				maxLength = row.Length;
			}
		}
		return maxLength;
	}

	public int GetRowLength(int row)
	{
		if (rows[row] != null)
		{
			return rows[row].Length;
		}
		return 0;
	}

	public IGridBuffer GetRow(int row)
	{
		if (rows[row] != null)
		{
			return new IntArray(rows[row]);
		}
		return null;
	}

	public ValueKind GetPlaceholder(int row)
	{
		return default(ValueKind);
	}

	public bool IsSameMatrix(ArrayGrid other)
	{
		// Compares array references, not contents, so two matrices over equal but separate arrays
		// do not match.
		return other is JaggedIntMatrix matrix && matrix.rows == rows;
	}

	public bool MatchesCell(int row, int column, FormulaValue2 value)
	{
		// Only a value passing nqm is cast to NumberValue and compared. A cell holding 5 matches a
		// value whose aiuj gives 5.
		return value.nqm() && ((NumberValue)value).aiuj() == rows[row][column];
	}

	public FormulaValue2 GetCell(int row, int column)
	{
		return new NumberValue(rows[row][column]);
	}

	public Token2 GetNumericCell(int row, int column, EvalContext2 context)
	{
		return NumericExpression.CreateInt(rows[row][column]);
	}

	public object GetRawCell(int row, int column, EvalContext3 context)
	{
		return rows[row][column];
	}

	public void AppendCell(int row, int column, StringBuilder builder, FormatOptions options)
	{
		builder.Append(NumberFormatter.aped(rows[row][column]));
	}
}
