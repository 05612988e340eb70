/*
 * Exposes a jagged grid of boolean flag rows as a formula array of Boolean values. Rows may be
 * null: such rows report length 0 and no row view, while the per-cell readers index
 * matrix[row][column] directly.
 */
using System.Text;

internal sealed class MaskTable : ArrayGrid
{
	private readonly FlagSet2[] matrix;

	/// <summary>
	/// Keeps the caller's array without copying; GetMasks and GetMaskArray hand back that same
	/// reference.
	/// </summary>
	public MaskTable(FlagSet2[] matrix)
	{
		this.matrix = matrix;
	}

	/// <summary>
	/// Each non-null bool row is converted with FlagSet2.ajss, and null rows stay null.
	/// </summary>
	public MaskTable(bool[][] matrix)
	{
		this.matrix = new FlagSet2[matrix.Length];
		for (int i = 0; i < matrix.Length; i++)
		{
			if (matrix[i] != null)
			{
				this.matrix[i] = FlagSet2.ajss(matrix[i]);
			}
		}
	}

	internal FlagSet2[] GetMasks()
	{
		return matrix;
	}

	internal FlagSet2[] GetMaskArray()
	{
		return matrix;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int Count()
	{
		return matrix.Length;
	}

	/// <summary>
	/// Gives the longest non-null row, or 0 for an empty or all-null grid; row lengths 3, null, 5
	/// give 5.
	/// </summary>
	public int MaxLength()
	{
		int num = 0;
		foreach (FlagSet2 row in matrix)
		{
			if (row != null && row.ajsv() > num)
			{
				num = row.ajsv();
			}
		}
		return num;
	}

	public int LengthAt(int index)
	{
		if (matrix[index] != null)
		{
			return matrix[index].ajsv();
		}
		return 0;
	}

	public IGridBuffer GetRowView(int index)
	{
		if (matrix[index] != null)
		{
			return new BoolArray(matrix[index]);
		}
		return null;
	}

	public ValueKind GetRowKind(int index)
	{
		return ValueKind.Boolean;
	}

	public bool IsSameMasks(ArrayGrid other)
	{
		// True only when the other table wraps the very same array object; equal contents are not
		// enough.
		return other is MaskTable && ((MaskTable)other).matrix == matrix;
	}

	public bool MatchesValue(int rowIndex, int columnIndex, FormulaValue2 value)
	{
		// Values failing ziu() never match; otherwise the cast BoolValue must equal the stored
		// flag.
		return value.ziu() && ((BoolValue)value).IsTrue() == matrix[rowIndex][columnIndex];
	}

	public FormulaValue2 GetBoolValue(int rowIndex, int columnIndex)
	{
		if (!matrix[rowIndex][columnIndex])
		{
			return BoolValue.FalseInstance;
		}
		return BoolValue.TrueInstance;
	}

	public Token2 GetBoolReference(int rowIndex, int columnIndex, EvalContext2 context)
	{
		if (!matrix[rowIndex][columnIndex])
		{
			return BoolValue.FalseInstance;
		}
		return BoolValue.TrueInstance;
	}

	public object GetRawValue(int rowIndex, int columnIndex, EvalContext3 context)
	{
		return matrix[rowIndex][columnIndex];
	}

	public void AppendValue(int rowIndex, int columnIndex, StringBuilder builder, FormatOptions options)
	{
		builder.Append(matrix[rowIndex][columnIndex] ? StringTable.xjd(-301351961) : StringTable.xjd(-301351972));
	}
}
