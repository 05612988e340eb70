using System;

namespace DraneZo
{
    /// <summary>
    /// Represents a row in a table in PDF document
    /// </summary>
    internal interface ITableRow
    {
		/// <summary>
		/// Adds a new cell in a row
		/// </summary>
		/// <returns>Cell that was added</returns>
        ITableCell AddCell();
		/// <summary>
		/// Retrieves a cell at a specified index
		/// </summary>
		/// <param name="index">Index of cell to retrieve</param>
		/// <returns>Member at specified index</returns>
        ITableCell GetCell(int index);
		/// <summary>
		/// Retrieves cell count
		/// </summary>
		/// <returns>Cell count</returns>
        int GetCellCount();
    }
}
