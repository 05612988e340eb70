namespace Aspose.Cells.Rendering
{
    ///<summary>
    /// Chart2DHelperChart2003.
    ///</summary>
    internal partial class Chart2DHelperChart2003
    {
        /// <summary>
        /// 扩展绘图区宽度、高度
        /// </summary>
        public const int PlotBlank = 10;
        /// <summary>
        /// 扩展标题区宽度、高度
        /// </summary>
        public const int TitleBlank = 8;
        /// <summary>
        /// plot,title移动的距离
        /// </summary>
        public const int PositionRevisingValue = 5;
        /// <summary>
        /// DataTable Area显示高度变化
        /// </summary>
        public const int DataTableBlank = 16;
    }
}
