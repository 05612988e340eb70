/*
 * Builds a read-only list of the charts among a slide's shapes, in shape order, wrapping each one
 * together with its owning slide.
 */
using Aspose.Slides;
using Aspose.Slides.Charts;
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Collection of chart shapes in a particular PowerPoint presentation slide.
    /// </summary>
    public class PresentationChartCollection : ReadOnlyListBase<PresentationChart>
    {
        internal PresentationChartCollection(Aspose.Slides.IShapeCollection shapes, PresentationBaseSlide slide)
        {
            IChart chart;
            foreach (IShape shape in shapes)
            {
                // For shapes that are not charts the cast gives null and they are skipped. An
                // empty shape collection gives an empty list.
                chart = shape as IChart;
                if (chart != null)
                {
                    GetItems().Add(new PresentationChart(chart, slide));
                }
            }
        }
    }
}
