/*
 * Answers every unit from one prebuilt model and the builder it was made with. Outgoing values are
 * converted from the model's inner unit to pixels, points or inches. Lookups by distance convert
 * the offsets in arrRH into the inner unit, search, and convert them back.
 */
namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// 用于避免重加载的情况
    /// 只支持一个单位的访问器
    /// 数据自初始化起不会发生变化
    /// </summary>
    internal class RowHeightAccessorImmutableSingleUnit : IRowHeightAccessor
    {
        private readonly IRowHeightModelBuilder _builder;
        private readonly IRowHeightModel _model;
        internal RowHeightAccessorImmutableSingleUnit(IRowHeightModelBuilder modelBuilder, IRowHeightModel model)
        {
            _builder = modelBuilder;
            _model = model;
        }

        /// <summary>
        /// Pixel results depend on the builder: they pass through unchanged for the pixel builder
        /// and go through UnitHelper.CellsTwipToPx for the point-based builder.
        /// </summary>
        public int GetRowHeightPixel(int rowIndex)
        {
            return _builder.ToPixel(_model.GetInnerUnitRowHeight(rowIndex));
        }

        public double GetRowHeightPoint(int rowIndex)
        {
            return _builder.ToPoint(_model.GetInnerUnitRowHeight(rowIndex));
        }

        public double GetRowHeightInch(int rowIndex)
        {
            return _builder.ToInch(_model.GetInnerUnitRowHeight(rowIndex));
        }

        /// <summary>
        /// Ranges are summed in the inner unit first and converted once, so rounding happens on the
        /// total rather than per row.
        /// </summary>
        public int GetRowHeightPixel(int startRowIndex, int endRowIndex)
        {
            return _builder.ToPixel(_model.GetInnerUnitRowHeight(startRowIndex, endRowIndex));
        }

        public double GetRowHeightPoint(int startRowIndex, int endRowIndex)
        {
            return _builder.ToPoint(_model.GetInnerUnitRowHeight(startRowIndex, endRowIndex));
        }

        public double GetRowHeightInch(int startRowIndex, int endRowIndex)
        {
            return _builder.ToInch(_model.GetInnerUnitRowHeight(startRowIndex, endRowIndex));
        }

        /// <summary>
        /// Pixel offsets go in through ToModelUnitByPixel and out through ToPixel. With the
        /// print-view builder this divides and then multiplies by pixels per sixteenth twip,
        /// truncating each time.
        /// </summary>
        public void GetRowByPixelHeight(int[] arrRH)
        {
            arrRH[1] = _builder.ToModelUnitByPixel(arrRH[1]);
            arrRH[2] = _builder.ToModelUnitByPixel(arrRH[2]);
            _model.GetRowByInnerUnitHeight(arrRH);
            arrRH[1] = _builder.ToPixel(arrRH[1]);
            arrRH[2] = _builder.ToPixel(arrRH[2]);
        }

        /// <summary>
        /// Twips offsets round-trip through ToModelUnit and ToTwips in the same way.
        /// </summary>
        public void GetRowByTwipsHeight(int[] arrRH)
        {
            arrRH[1] = _builder.ToModelUnit(arrRH[1]);
            arrRH[2] = _builder.ToModelUnit(arrRH[2]);
            _model.GetRowByInnerUnitHeight(arrRH);
            arrRH[1] = _builder.ToTwips(arrRH[1]);
            arrRH[2] = _builder.ToTwips(arrRH[2]);
        }
    }
}
