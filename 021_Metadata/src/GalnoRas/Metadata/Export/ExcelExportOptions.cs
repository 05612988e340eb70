/*
 * Carries one flag for Excel export, set through the constructor or the GroupCells property.
 */
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Export
{
	public class ExcelExportOptions : ExportOptions
	{
		bool groupCells;

		public ExcelExportOptions(bool groupCells)
		{
			GroupCells = groupCells;
		}

		public bool GroupCells
		{
			get
			{
				return groupCells;
			}
			set
			{
				groupCells = value;
			}
		}
	}
}
