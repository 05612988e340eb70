/*
 * Keeps two immutable width models built from the same cells and maxColumn, one in pixels and one
 * in hundredths of a character. Each query reads the model for its own unit, with no conversion
 * between characters and pixels. Pixel and inch answers come from the pixel model, whose builder
 * doubles pixels when formulas were shown at construction. Character answers and visibility come
 * from the character model. A range pixel width is thus the sum of per-column pixel values, not a
 * conversion of summed characters.
 */
namespace Aspose.Cells.CellsSs
{
	internal class ColumnWidthAccessorImmutableMultipleUnits : IColumnWidthAccessor
	{
		private const double CHAR_ZOOM = 100d;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private readonly WorksheetCollection _wss;
		private readonly double _dpi;
		private readonly ColumnWidthModelImmutable _pixelModel;
		private readonly ColumnWidthModelImmutable _charModel;
		private readonly ColumnWidthModelBuilderCharBased _charBuilder;

		internal ColumnWidthAccessorImmutableMultipleUnits(Cells cells, int maxColumn)
		{
			this._wss = cells.Sheets;
			this._dpi = UnitHelper.DPI;
			this._pixelModel = new ColumnWidthModelImmutable(cells, maxColumn, new ColumnWidthModelBuilderPixelBased(this._wss, cells.sheet.ShowFormulas));
			this._charBuilder = new ColumnWidthModelBuilderCharBased(CHAR_ZOOM);
			this._charModel = new ColumnWidthModelImmutable(cells, maxColumn, _charBuilder);
		}

		public bool IsVisible(int columnIndex)
		{
			// A column counts as hidden when its width truncates to zero hundredths of a
			// character, e.g. 0.004.
			return this._charModel.GetInnerUnitColumnWidth(columnIndex) > 0;
		}

		public double GetColumnWidth(int columnIndex)
		{
			return this._charBuilder.ToCharacters(this._charModel.GetInnerUnitColumnWidth(columnIndex));
		}

		public int GetColumnWidthPixel(int columnIndex)
		{
			return this._pixelModel.GetInnerUnitColumnWidth(columnIndex);
		}

		public double GetColumnWidthInch(int columnIndex)
		{
			// Any doubling from shown formulas carries through into the inches.
			return this.GetColumnWidthPixel(columnIndex) / this._dpi;
		}

		public double GetColumnWidth(int startColumnIndex, int endColumnIndex)
		{
			return this._charBuilder.ToCharacters(this._charModel.GetInnerUnitColumnWidth(startColumnIndex, endColumnIndex));
		}

		public int GetColumnWidthPixel(int startColumnIndex, int endColumnIndex)
		{
			return this._pixelModel.GetInnerUnitColumnWidth(startColumnIndex, endColumnIndex);
		}

		public double GetColumnWidthInch(int startColumnIndex, int endColumnIndex)
		{
			return this.GetColumnWidthPixel(startColumnIndex, endColumnIndex) / this._dpi;
		}

		public void GetColumnByPixelWidth(int[] arrCW)
		{
			// Slots 1 and 2 are already in pixels, so they pass straight to the pixel model.
			this._pixelModel.GetColumnByInnerUnitWidth(arrCW);
		}

		public void GetColumnByCharWidth(int[] arrCW)
		{
			// Slots 1 and 2 arrive in hundredths of a character; with a zoom of 100, the
			// conversion only truncates.
			arrCW[1] = this._charBuilder.ToInnerUnit(arrCW[1] / CHAR_ZOOM);
			arrCW[2] = this._charBuilder.ToInnerUnit(arrCW[2] / CHAR_ZOOM);
			this._charModel.GetColumnByInnerUnitWidth(arrCW);
			arrCW[1] = (int)(this._charBuilder.ToCharacters(arrCW[1]) * CHAR_ZOOM);
			arrCW[2] = (int)(this._charBuilder.ToCharacters(arrCW[2]) * CHAR_ZOOM);
		}
	}
}
