/*
 * Converts character widths to pixels through ColumnHelper and back, with the ShowFormulas flag
 * fixed at construction. While that flag is set, pixels are doubled on the way in and halved on
 * the way out, so 64 pixels are stored as 128.
 */
namespace Aspose.Cells.CellsSs
{
	internal class ColumnWidthModelBuilderPixelBased : IColumnWidthModelBuilder
	{
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private readonly WorksheetCollection _wss;
		private readonly bool _showFormula;

		internal ColumnWidthModelBuilderPixelBased(WorksheetCollection wss, bool showFormula)
		{
			this._wss = wss;
			this._showFormula = showFormula;
		}

		public int ToInnerUnit(double width)
		{
			if (this._showFormula)
			{
				return ColumnHelper.ToPixels(width, this._wss) << 1;
			}
			return ColumnHelper.ToPixels(width, this._wss);
		}

		public double ToCharacters(int innerUnit)
		{
			// The shift halves the value and drops an odd remainder, e.g. 129 becomes 64.
			return ColumnHelper.ToCharacters(this._showFormula ? (innerUnit >> 1) : innerUnit, this._wss);
		}
	}
}
