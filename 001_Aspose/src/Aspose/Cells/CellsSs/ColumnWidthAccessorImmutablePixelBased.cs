/*
 * Answers column width queries from one ColumnWidthModelImmutable whose unit is pixels, doubled
 * when the sheet showed formulas at construction. Pixel and inch results read the model directly.
 * Character results convert pixels back through the same builder. Character searches go through
 * pixels and back, so the returned character distances have pixel resolution.
 */
namespace Aspose.Cells.CellsSs
{
	internal class ColumnWidthAccessorImmutablePixelBased : IColumnWidthAccessor
	{
		private readonly double _dpi;
		private readonly ColumnWidthModelImmutable _model;
		private readonly ColumnWidthModelBuilderPixelBased _builder;

		internal ColumnWidthAccessorImmutablePixelBased(Cells cells, int maxColumn)
		{
			this._dpi = UnitHelper.DPI;
			this._builder = new ColumnWidthModelBuilderPixelBased(cells.Sheets, cells.sheet.ShowFormulas);
			this._model = new ColumnWidthModelImmutable(cells, maxColumn, _builder);
		}

		public bool IsVisible(int columnIndex)
		{
			// The model stores hidden columns as 0 pixels.
			return this._model.GetInnerUnitColumnWidth(columnIndex) > 0;
		}

		public double GetColumnWidth(int columnIndex)
		{
			return this._builder.ToCharacters(this._model.GetInnerUnitColumnWidth(columnIndex));
		}

		public int GetColumnWidthPixel(int columnIndex)
		{
			return this._model.GetInnerUnitColumnWidth(columnIndex);
		}

		public double GetColumnWidthInch(int columnIndex)
		{
			// Any doubling from shown formulas carries through into the inches.
			return this._model.GetInnerUnitColumnWidth(columnIndex) / this._dpi;
		}

		public double GetColumnWidth(int startColumnIndex, int endColumnIndex)
		{
			return this._builder.ToCharacters(this._model.GetInnerUnitColumnWidth(startColumnIndex, endColumnIndex));
		}

		public int GetColumnWidthPixel(int startColumnIndex, int endColumnIndex)
		{
			return this._model.GetInnerUnitColumnWidth(startColumnIndex, endColumnIndex);
		}

		public double GetColumnWidthInch(int startColumnIndex, int endColumnIndex)
		{
			return this._model.GetInnerUnitColumnWidth(startColumnIndex, endColumnIndex) / this._dpi;
		}

		public void GetColumnByPixelWidth(int[] arrCW)
		{
			this._model.GetColumnByInnerUnitWidth(arrCW);
		}

		public void GetColumnByCharWidth(int[] arrCW)
		{
			// Slots 1 and 2 arrive in hundredths of a character. They are turned into pixels,
			// searched and turned back, so the results are hundredths at pixel resolution.
			arrCW[1] = this._builder.ToInnerUnit(arrCW[1] / 100d);
			arrCW[2] = this._builder.ToInnerUnit(arrCW[2] / 100d);
			this._model.GetColumnByInnerUnitWidth(arrCW);
			arrCW[1] = (int)(this._builder.ToCharacters(arrCW[1]) * 100d);
			arrCW[2] = (int)(this._builder.ToCharacters(arrCW[2]) * 100d);
		}
	}
}
