/*
 * Holds the renderer for a chart's data table, with a black default font colour, its own border
 * line and its own collection of legend entries. The font is created lazily from the chart's font.
 */
using System.Drawing;
using Aspose.Cells.Rendering.Util;
using StringAlignment = System.Drawing.StringAlignment;
using Aspose.Cells.Rendering.ChartShape;

namespace Aspose.Cells.Rendering
{
    internal class ChartDataTableRender2003 : ChartDataTableRender
    {
        internal ChartDataTableRender2003(ChartRender chart)
            : base(chart)
        {                
            fontColor = Color.Black;
            border = new LineRender2003(chart);
            entries = new LegendEntrieCollectionRender2003(chart);
        }
        internal ChartRender2003 Chart => (ChartRender2003)chart;

        internal override Font Font
        {
            get
            {
                // The first read builds the font from the chart's font and also takes the chart's
                // font colour. If Font is assigned before any read, the colour stays black unless
                // FontColor is set separately.
                if (font == null)
                {
                    font = UtilDrawing.CreateFont(chart.Font);
                    FontColor = chart.FontColor;
                }
                return font;
            }
            set
            {
                font = value;
            }
        }

        internal override Color FontColor
        {
            get
            {
                return fontColor;
            }
            set
            {
                fontColor = value;
            }
        }

        internal LineRender2003 BorderInternal => (LineRender2003)border;

        internal LegendEntrieCollectionRender2003 LegendEntries => (LegendEntrieCollectionRender2003)entries;

    }
}
