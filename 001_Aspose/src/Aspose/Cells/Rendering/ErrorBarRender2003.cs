/*
 * Gives a 2003 error bar a LineRender2003 border tagged as an error-bar line.
 */
namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// 误差线
    /// </summary>
    internal class ErrorBarRender2003 : ErrorBarRender
    {
        public ErrorBarRender2003(ChartRender chart, SeriesRender parent) : base(parent)
        {
            border = new LineRender2003(chart, LineParentTypeChart.ErrorBar);
        }
    }
}
