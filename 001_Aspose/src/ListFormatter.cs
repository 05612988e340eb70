/*
 * Writes a two-dimensional array as brace-enclosed text into a shared StringBuilder: cells are
 * split by columnSeparator and rows by rowSeparator, and output stops once maxRows or maxColumns
 * is passed. AllocateRows writes '{'. Each row then starts with BeginRow or ClearFlag and gets its
 * cells through the set or fill methods, or FillRange writes repeated rows. GetValues closes the
 * text. Every cell is followed by a column separator, and starting the next row swaps that
 * trailing character for a row separator. A repeated cell and a repeated row are each rendered
 * once and cached as text.
 */
using System.Text;

internal sealed class ListFormatter : ArrayWriterBase
{
	private readonly ArrayViewBase source;

	private readonly FormatOptions options;

	private readonly char rowSeparator;

	private readonly char columnSeparator;

	private readonly StringBuilder builder;

	private readonly int maxRows;

	private readonly int maxColumns;

	private string cachedValue;

	private string cachedRow;

	private int rowCount;

	private int columnCount;

	public ListFormatter(ArrayViewBase source, FormatOptions options, StringBuilder builder)
		: this(source, options, builder, int.MaxValue, int.MaxValue)
	{
	}

	public ListFormatter(ArrayViewBase source, FormatOptions options, StringBuilder builder, int maxRows, int maxColumns)
	{
		this.source = source;
		this.options = options;
		this.builder = builder;
		if (options == null)
		{
			// Without options, rows are split by ';' and cells by ','.
			rowSeparator = ';';
			columnSeparator = ',';
		}
		else
		{
			rowSeparator = options.byes;
			columnSeparator = options.byet;
		}
		this.maxRows = maxRows;
		this.maxColumns = maxColumns;
	}

	public void AllocateRows(int count)
	{
		rowCount = 0;
		builder.Append('{');
	}

	public bool BeginRow(int row, int width)
	{
		// Once rowCount is past maxRows, nothing more is written and false is returned.
		if (rowCount > maxRows)
		{
			return false;
		}
		// If the previous row overflowed, it ends with the overflow marker, so a separator is
		// appended. Otherwise the trailing column separator becomes a row separator, turning
		// "{1,2," into "{1,2;".
		if (columnCount > 0)
		{
			if (columnCount > maxColumns)
			{
				builder.Append(columnSeparator);
			}
			else
			{
				builder[builder.Length - 1] = rowSeparator;
			}
			columnCount = 0;
		}
		rowCount++;
		// The first row past the limit writes the overflow marker once.
		if (rowCount > maxRows)
		{
			builder.Append(StringTable.xjd(-301428818));
			return false;
		}
		return true;
	}

	public bool SetValueFromExpression(int column, FormulaValue2 value)
	{
		// Every cell method counts the same way: once past maxColumns it returns false, and the
		// first cell past the limit writes the marker instead of a value.
		if (columnCount > maxColumns)
		{
			return false;
		}
		columnCount++;
		if (columnCount > maxColumns)
		{
			builder.Append(StringTable.xjd(-301428818));
			return false;
		}
		value.nqj(builder, options);
		builder.Append(columnSeparator);
		return true;
	}

	public bool SetValueFromEngine(int index, int row, int column)
	{
		if (columnCount > maxColumns)
		{
			return false;
		}
		columnCount++;
		if (columnCount > maxColumns)
		{
			builder.Append(StringTable.xjd(-301428818));
			return false;
		}
		source.nqe(row, column, builder, options);
		builder.Append(columnSeparator);
		return true;
	}

	public bool FillRow(int start, int end)
	{
		if (columnCount > maxColumns)
		{
			return false;
		}
		columnCount++;
		if (columnCount > maxColumns)
		{
			builder.Append(StringTable.xjd(-301428818));
			return false;
		}
		// The repeated value from source.nqg() is rendered only on the first call, and its text,
		// separator included, is cached for reuse.
		if (cachedValue == null)
		{
			int length = builder.Length;
			source.nqg().nqj(builder, options);
			builder.Append(columnSeparator);
			cachedValue = builder.ToString(length, builder.Length - length);
			start++;
			if (start >= end)
			{
				return true;
			}
			columnCount++;
			if (columnCount > maxColumns)
			{
				builder.Append(StringTable.xjd(-301428818));
				return false;
			}
		}
		// limit is where the cells still allowed run out. With maxColumns 5, columnCount 2 and
		// start 0, limit is 3, so three copies are written, columnCount is pushed to 6 and the
		// marker follows.
		int limit = start - columnCount + maxColumns;
		if (limit < end)
		{
			while (start < limit)
			{
				builder.Append(cachedValue);
				start++;
			}
			columnCount = maxColumns + 1;
			builder.Append(StringTable.xjd(-301428818));
			return false;
		}
		columnCount += end - start;
		while (start < end)
		{
			builder.Append(cachedValue);
			start++;
		}
		return true;
	}

	/// <summary>
	/// Starts a row like BeginRow and fills it entirely with the repeated value. The first time, it
	/// renders the row through FillRow and caches it; later calls append the cached text.
	/// </summary>
	public bool ClearFlag(int row, int width)
	{
		if (rowCount > maxRows)
		{
			return false;
		}
		if (columnCount > 0)
		{
			if (columnCount > maxColumns)
			{
				builder.Append(columnSeparator);
			}
			else
			{
				builder[builder.Length - 1] = rowSeparator;
			}
			columnCount = 0;
		}
		rowCount++;
		if (rowCount > maxRows)
		{
			builder.Append(StringTable.xjd(-301428818));
			return false;
		}
		if (cachedRow == null)
		{
			int length = builder.Length;
			FillRow(0, width);
			// The cached row already ends with a row separator, so appending it closes the row.
			builder[builder.Length - 1] = rowSeparator;
			cachedRow = builder.ToString(length, builder.Length - length);
		}
		else
		{
			builder.Append(cachedRow);
		}
		return true;
	}

	/// <summary>
	/// Writes the rows from start to end as copies of the repeated row. The first comes from
	/// ClearFlag, the rest from the cache, and output is cut at maxRows the same way FillRow cuts
	/// at maxColumns.
	/// </summary>
	public bool FillRange(int start, int end, int width)
	{
		if (start >= end || rowCount > maxRows)
		{
			return false;
		}
		ClearFlag(start, width);
		if (rowCount > maxRows)
		{
			return false;
		}
		start++;
		if (start >= end)
		{
			return true;
		}
		rowCount++;
		if (rowCount > maxRows)
		{
			builder.Append(StringTable.xjd(-301428818));
			return false;
		}
		int limit = start - rowCount + maxRows;
		if (limit < end)
		{
			for (; start < limit; start++)
			{
				builder.Append(cachedRow);
			}
			builder.Append(StringTable.xjd(-301428818));
			return false;
		}
		while (start < end)
		{
			builder.Append(cachedRow);
			start++;
		}
		return true;
	}

	/// <summary>
	/// Turns the last written character into '}' and returns null; the text stays in the builder.
	/// </summary>
	public object GetValues()
	{
		builder[builder.Length - 1] = '}';
		return null;
	}
}
