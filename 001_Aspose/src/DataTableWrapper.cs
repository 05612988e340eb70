/*
 * Adapts an object array to ObjectListBase. The base gets either column names or a column count,
 * which is 1 when isSingle is set. FromDataTable copies one value per column by index.
 */
using Aspose.Cells;
using System.Diagnostics;

internal sealed class DataTableWrapper : ObjectListBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly object[] values;

	internal DataTableWrapper(object[] values, string[] columnNames)
		: base(columnNames)
	{
		// The array is kept by reference, so later changes to it show through GetValue.
		this.values = values;
	}

	internal DataTableWrapper(object[] values, bool isSingle)
		: base(isSingle ? 1 : values.Length)
	{
		this.values = values;
	}

	/// <summary>
	/// This counts every stored value, even when the base was given a count of 1.
	/// </summary>
	internal override int GetCount()
	{
		return values.Length;
	}

	internal override object GetValue(int index)
	{
		return values[index];
	}
	
	internal static DataTableWrapper FromDataTable(ICellsDataTable table)
	{
		object[] array = new object[table.Columns.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = table[i];
		}
		return new DataTableWrapper(array, table.Columns);
	}
}
