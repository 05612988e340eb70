/*
 * Answers column width queries from a ColumnWidthModelImmutable built once in hundredths of a
 * character, so later edits to the sheet are not reflected. Character results divide the model's
 * integers by 100. Pixel results convert those characters with ColumnHelper and double them when
 * formulas were shown at construction. Position searches convert incoming pixel or character
 * distances into hundredths, let the model search, then convert slots 1 and 2 back.
 */
namespace Aspose.Cells.CellsSs
{
	internal class ColumnWidthAccessorImmutableCharBased : IColumnWidthAccessor
	{
		private const double CHAR_ZOOM = 100d;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private readonly WorksheetCollection _wss;
		private readonly bool _showFormula;
		private readonly double _dpi;
		private readonly ColumnWidthModelImmutable _model;
		private readonly ColumnWidthModelBuilderCharBased _builder;

		internal ColumnWidthAccessorImmutableCharBased(Cells cells, int maxColumn)
		{
			this._wss = cells.Sheets;
			this._showFormula = cells.sheet.ShowFormulas;
			// Inch results divide undoubled pixels by this value. Halving DPI when formulas are
			// shown gives the same inches as doubled pixels over full DPI.
			this._dpi = this._showFormula ? UnitHelper.DPI / 2d : UnitHelper.DPI;
			this._builder = new ColumnWidthModelBuilderCharBased(CHAR_ZOOM);
			this._model = new ColumnWidthModelImmutable(cells, maxColumn, _builder);
		}

		public bool IsVisible(int columnIndex)
		{
			// The model stores hidden columns as 0.
			return this._model.GetInnerUnitColumnWidth(columnIndex) > 0;
		}

		public double GetColumnWidth(int columnIndex)
		{
			return this._builder.ToCharacters(this._model.GetInnerUnitColumnWidth(columnIndex));
		}

		public int GetColumnWidthPixel(int columnIndex)
		{
			if (this._showFormula)
			{
				// This doubling matches what the pixel builders report when formulas are shown.
				return (ColumnHelper.ToPixels(this.GetColumnWidth(columnIndex), this._wss) << 1);
			}
			return ColumnHelper.ToPixels(this.GetColumnWidth(columnIndex), this._wss);
		}

		public double GetColumnWidthInch(int columnIndex)
		{
			return ColumnHelper.ToPixels(this.GetColumnWidth(columnIndex), this._wss) / this._dpi;
		}
		
		public double GetColumnWidth(int startColumnIndex, int endColumnIndex)
		{
			return this._builder.ToCharacters(this._model.GetInnerUnitColumnWidth(startColumnIndex, endColumnIndex));
		}

		public int GetColumnWidthPixel(int startColumnIndex, int endColumnIndex)
		{
			if (this._showFormula)
			{
				return (ColumnHelper.ToPixels(this.GetColumnWidth(startColumnIndex, endColumnIndex), this._wss) << 1);
			}
			return ColumnHelper.ToPixels(this.GetColumnWidth(startColumnIndex, endColumnIndex), this._wss);
		}

		public double GetColumnWidthInch(int startColumnIndex, int endColumnIndex)
		{
			return ColumnHelper.ToPixels(this.GetColumnWidth(startColumnIndex, endColumnIndex), this._wss) / this._dpi;
		}
		
		public void GetColumnByPixelWidth(int[] arrCW)
		{
			// Incoming pixels are halved first when formulas are shown, because the reported pixel
			// widths are doubled. They are then turned into characters and then into hundredths.
			arrCW[1] = this._builder.ToInnerUnit(ColumnHelper.ToCharacters(this._showFormula ? (arrCW[1] >> 1) : arrCW[1], this._wss));
			arrCW[2] = this._builder.ToInnerUnit(ColumnHelper.ToCharacters(this._showFormula ? (arrCW[2] >> 1) : arrCW[2], this._wss));
			this._model.GetColumnByInnerUnitWidth(arrCW);
			// The returned distances are recomputed from the model's hundredths, not copied from
			// the input, and are then doubled again to match the reported pixels.
			arrCW[1] = ColumnHelper.ToPixels(this._builder.ToCharacters(arrCW[1]), this._wss);
			arrCW[2] = ColumnHelper.ToPixels(this._builder.ToCharacters(arrCW[2]), this._wss);
			if(this._showFormula)
			{
				arrCW[1] <<= 1;
				arrCW[2] <<= 1;
			}
		}

		public void GetColumnByCharWidth(int[] arrCW)
		{
			// Slots 1 and 2 arrive in hundredths of a character; with a zoom of 100, the round
			// trip only truncates.
			arrCW[1] = this._builder.ToInnerUnit(arrCW[1] / CHAR_ZOOM);
			arrCW[2] = this._builder.ToInnerUnit(arrCW[2] / CHAR_ZOOM);
			this._model.GetColumnByInnerUnitWidth(arrCW);
			arrCW[1] = (int)(this._builder.ToCharacters(arrCW[1]) * CHAR_ZOOM);
			arrCW[2] = (int)(this._builder.ToCharacters(arrCW[2]) * CHAR_ZOOM);
		}
	}
}
