/*
 * Load options fixed to LoadFormat.Image that also carry a target cell, stored as Row and Column
 * and read or written as a cell name through CellsHelper.
 */
using System.Diagnostics;

namespace Aspose.Cells
{
	internal sealed class ImageLoadOptions : LoadOptions
	{
		internal ImageLoadOptions()
		{
			this.m_LoadFormat = LoadFormat.Image;
		}

		/// <summary>
		/// Returns the same instance if it already is ImageLoadOptions; otherwise copies the
		/// general settings into a new one, leaving Row and Column at zero.
		/// </summary>
		internal static ImageLoadOptions FromLoadOptions(LoadOptions options)
		{
			ImageLoadOptions result = options as ImageLoadOptions;
			if (result != null)
			{
				return result;
			}
			result = new ImageLoadOptions();
			result.CopyFrom(options);
			return result;
		}

		public string GetCellName()
		{
			return CellsHelper.CellIndexToName(this.Row, this.Column);
		}

		public void SetCellName(string cellName)
		{
			CellsHelper.CellNameToIndex(cellName, out this.Row, out this.Column);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int Row;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int Column;
	}
}
