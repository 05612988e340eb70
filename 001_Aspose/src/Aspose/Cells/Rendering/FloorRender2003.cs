#if USING_FORMS
using Aspose.Cells.Charts;
#endif


namespace Aspose.Cells.Rendering
{
    ///<summary>
    /// Floor
    ///</summary>
    internal class FloorRender2003 : FloorRender
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FloorRender2003"/> class.
        /// </summary>
        /// <param name="chart">The chart.</param>
        internal FloorRender2003(ChartRender2003 chart)
        {
            border = new LineRender2003(chart);
            area = new AreaRender2003(chart);

            area.ForegroundColor = chart.Palette(false).GetColor(0x37);
            border.Color = chart.Palette(false).GetColor(40);
        }
        #endregion

        #region Property

        internal LineRender2003 BorderInternal
        {
            get
            {
                return ((LineRender2003)(border));
            }
            set
            {
                border = value;
            }
        }
        internal AreaRender2003 AreaInternal
        {
            get
            {
                return ((AreaRender2003)(area));
            }
            set
            {
                area = value;
            }
        }
        #endregion
    }
}
