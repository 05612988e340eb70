/*
 * Answers column width queries by reading the live ColumnCollection on every call; it caches no
 * widths. Character widths come straight from the collection. Pixel and inch values go through a
 * nested pixel builder that reads the sheet's ShowFormulas flag at each call and doubles pixels
 * while it is set. Range sums and position searches hand the collection a builder, so the
 * collection works in that builder's unit. Character searches use a builder scaled by 100, so
 * callers pass and receive character widths as hundredths.
 */
namespace Aspose.Cells.CellsSs
{
	internal class ColumnWidthAccessorDirect : IColumnWidthAccessor
	{
		/// <summary>
		/// Character widths are carried as integer hundredths, e.g. 2.5 characters become 250.
		/// </summary>
		private const double CHAR_ZOOM = 100d;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private readonly ColumnCollection _columns;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private readonly WorksheetCollection _wss;
		private readonly IColumnWidthModelBuilder _pixelBuilder;
		private readonly IColumnWidthModelBuilder _charBuilder;
		private readonly double _dpi;

		internal ColumnWidthAccessorDirect(Cells cells)
		{
			this._wss = cells.Sheets;
			this._columns = cells.Columns;
			this._pixelBuilder = new ColumnWidthModelBuilderPixelBasedDirect(this._wss, cells.sheet);
			this._dpi = UnitHelper.DPI;
			this._charBuilder = new ColumnWidthModelBuilderCharBased(CHAR_ZOOM);
		}

		/// <summary>
		/// Each call builds a new snapshot over all columns (-1, -1 set no bounds); later edits to
		/// the columns are not seen by it.
		/// </summary>
		public IColumnVisibilityAccessor GetCachedVisibilityAccessor()
		{
			return new ColumnVisibilityAccessorImmutable(this._columns, -1, -1);
		}

		/// <summary>
		/// A column counts as visible only when the collection reports a width above zero.
		/// </summary>
		public bool IsVisible(int columnIndex)
		{
			return this._columns.GetColumnWidth(columnIndex, false) > 0;
		}

		public double GetColumnWidth(int columnIndex)
		{
			return this._columns.GetColumnWidth(columnIndex, false);
		}

		public int GetColumnWidthPixel(int columnIndex)
		{
			return this._pixelBuilder.ToInnerUnit(this._columns.GetColumnWidth(columnIndex, false));
		}

		public double GetColumnWidthInch(int columnIndex)
		{
			// Pixels over DPI give inches, e.g. 144 pixels at a DPI of 96 give 1.5.
			return this._pixelBuilder.ToInnerUnit(this._columns.GetColumnWidth(columnIndex, false)) / this._dpi;
		}

		public double GetColumnWidth(int startColumnIndex, int endColumnIndex)
		{
			// The collection sums in hundredths of a character, and dividing by 100 returns
			// characters.
			return this._columns.GetColumnWidth(startColumnIndex, endColumnIndex, this._charBuilder) / CHAR_ZOOM;
		}

		public int GetColumnWidthPixel(int startColumnIndex, int endColumnIndex)
		{
			return this._columns.GetColumnWidth(startColumnIndex, endColumnIndex, this._pixelBuilder);
		}

		public double GetColumnWidthInch(int startColumnIndex, int endColumnIndex)
		{
			return this._columns.GetColumnWidth(startColumnIndex, endColumnIndex, this._pixelBuilder) / this._dpi;
		}

		/// <summary>
		/// arrCW holds a column index in slot 0 and two distances in slots 1 and 2, here in pixels;
		/// the collection rewrites all three in place.
		/// </summary>
		public void GetColumnByPixelWidth(int[] arrCW)
		{
			this._columns.GetColumnByWidth(arrCW, this._pixelBuilder);
		}

		public void GetColumnByCharWidth(int[] arrCW)
		{
			// With a zoom of 100, converting in and back out only truncates, so slots 1 and 2 stay
			// in hundredths of a character.
			arrCW[1] = this._charBuilder.ToInnerUnit(arrCW[1] / CHAR_ZOOM);
			arrCW[2] = this._charBuilder.ToInnerUnit(arrCW[2] / CHAR_ZOOM);
			this._columns.GetColumnByWidth(arrCW, this._charBuilder);
			arrCW[1] = (int)(this._charBuilder.ToCharacters(arrCW[1]) * CHAR_ZOOM);
			arrCW[2] = (int)(this._charBuilder.ToCharacters(arrCW[2]) * CHAR_ZOOM);
		}

		/// <summary>
		/// Unlike ColumnWidthModelBuilderPixelBased, this builder reads ShowFormulas from the sheet
		/// on each call, so a change to that flag takes effect right away.
		/// </summary>
		private class ColumnWidthModelBuilderPixelBasedDirect : IColumnWidthModelBuilder
		{
			[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
			private readonly WorksheetCollection _wss;
			[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
			private readonly Worksheet _sheet;

			internal ColumnWidthModelBuilderPixelBasedDirect(WorksheetCollection wss, Worksheet sheet)
			{
				this._wss = wss;
				this._sheet = sheet;
			}

			public int ToInnerUnit(double width)
			{
				if (this._sheet.ShowFormulas)
				{
					// While formulas are shown, pixel widths are doubled, e.g. 64 becomes 128, and
					// ToCharacters halves them back.
					return ColumnHelper.ToPixels(width, this._wss) << 1;
				}
				return ColumnHelper.ToPixels(width, this._wss);
			}

			public double ToCharacters(int innerUnit)
			{
				return ColumnHelper.ToCharacters(this._sheet.ShowFormulas ? (innerUnit >> 1) : innerUnit, this._wss);
			}
		}
	}
}
