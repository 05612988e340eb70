/*
 * Answers row-height and row-lookup queries from two prebuilt models that are never re-read from
 * the sheet. The pixel model answers pixel queries, and the point model with its builder answers
 * points, inches and twips. Each call goes to one model and at most converts units on the way in
 * and out.
 */
namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// 用于避免重加载的情况
    /// 支持多单位访问器
    /// 数据自初始化起不会发生变化
    /// </summary>
    internal class RowHeightAccessorImmutableMultipleUnits : IRowHeightAccessor
    {
        private readonly IRowHeightModelBuilder _pixelBuilder, _pointBuilder;
        private readonly IRowHeightModel _pixelModel, _pointModel;
        internal RowHeightAccessorImmutableMultipleUnits(IRowHeightModelBuilder pointBuilder, IRowHeightModel pointModel, IRowHeightModelBuilder pixelBuilder, IRowHeightModel pixelModel)
        {
            _pointBuilder = pointBuilder;
            _pointModel = pointModel;
            _pixelBuilder = pixelBuilder;
            _pixelModel = pixelModel;
        }

        /// <summary>
        /// The pixel model's inner values are returned as pixels with no conversion.
        /// </summary>
        public int GetRowHeightPixel(int rowIndex)
        {
            return _pixelModel.GetInnerUnitRowHeight(rowIndex);
        }

        public double GetRowHeightPoint(int rowIndex)
        {
            // The point model's inner units are converted through the point builder that matches
            // it.
            return _pointBuilder.ToPoint(_pointModel.GetInnerUnitRowHeight(rowIndex));
        }

        public double GetRowHeightInch(int rowIndex)
        {
            return _pointBuilder.ToInch(_pointModel.GetInnerUnitRowHeight(rowIndex));
        }

        public int GetRowHeightPixel(int startRowIndex, int endRowIndex)
        {
            return _pixelModel.GetInnerUnitRowHeight(startRowIndex, endRowIndex);
        }

        public double GetRowHeightPoint(int startRowIndex, int endRowIndex)
        {
            return _pointBuilder.ToPoint(_pointModel.GetInnerUnitRowHeight(startRowIndex, endRowIndex));
        }

        public double GetRowHeightInch(int startRowIndex, int endRowIndex)
        {
            return _pointBuilder.ToInch(_pointModel.GetInnerUnitRowHeight(startRowIndex, endRowIndex));
        }

        /// <summary>
        /// Pixel offsets go to the pixel model as they are, and its results come back unchanged.
        /// </summary>
        public void GetRowByPixelHeight(int[] arrRH)
        {
            _pixelModel.GetRowByInnerUnitHeight(arrRH);
        }

        /// <summary>
        /// Twips are converted into the point model's unit for the search and back afterwards, so
        /// any fraction the builder's conversions truncate is lost.
        /// </summary>
        public void GetRowByTwipsHeight(int[] arrRH)
        {
            arrRH[1] = _pointBuilder.ToModelUnit(arrRH[1]);
            arrRH[2] = _pointBuilder.ToModelUnit(arrRH[2]);
            _pointModel.GetRowByInnerUnitHeight(arrRH);
            arrRH[1] = _pointBuilder.ToTwips(arrRH[1]);
            arrRH[2] = _pointBuilder.ToTwips(arrRH[2]);
        }
    }
}
