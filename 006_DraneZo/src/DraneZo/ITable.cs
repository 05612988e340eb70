using System;

namespace DraneZo
{
	/// <summary>
	/// Represents a table in PDF document
	/// </summary>
    internal interface ITable
    {
		/// <summary>
		/// Gets column count in a table
		/// </summary>
		/// <returns>Columns count</returns>
        int GetColumnCount();
		/// <summary>
		/// Retrieves rows count in a table
		/// </summary>
		/// <returns>Rows count in a table</returns>
        int GetRowsCount();
		/// <summary>
		/// Adds new row in a table
		/// </summary>
		/// <returns>Row that was added</returns>
        ITableRow AddRow();
		/// <summary>
		/// Gets row at a specified index
		/// </summary>
		/// <param name="index">Index of row to retrieve</param>
		/// <returns>Required row</returns>
        ITableRow GetRow(int index);
    }
}
