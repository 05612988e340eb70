/*
 * Supplies the font, color, fill and row formatting for a chart title. The color is chosen
 * automatically by series count until a value is assigned. The font is built lazily from the
 * owner's font on first read.
 */
using System.Drawing;

namespace Aspose.Cells
{
    internal class FontColorStyle : ChartAxisCollection
    {
        /// <summary>
        /// While true, Color ignores the stored ytd and picks a renderer color each time it is
        /// read.
        /// </summary>
        bool isAutoColor;

        internal FontColorStyle(ChartElement element)
            : base(element)
        {
            isAutoColor = true;
            ytd = ((ChartTitle)element).GetShapeRenderer().axal().anyv(StringTable.xjd(-301075144));
            yte = new FillFormat3(element, BrushKind.ChartTitle);
            ytf = new RowCollection2(element);
        }

        internal ChartTitle GetOwner() => (ChartTitle)ytb;

        internal override Font Font
        {
            get
            {
                // The first read also assigns Color, and the setter clears isAutoColor. From then
                // on Color returns the text format's color instead of the automatic choice.
                if (ytc == null)
                {
                    ytc = DrawingUtils.GetFontLabels(ytb.GetFont());
                    Color = GetOwner().GetTextFormat().aebw();
                }

                return ytc;
            }

            set
            {
                ytc = value;
            }
        }

        internal override Color Color
        {
            get
            {
                if (isAutoColor)
                {
                    // The threshold is inclusive: 40 series take the first lookup, 41 take the
                    // second.
                    if (GetOwner().GetSeriesCount() <= 40)
                    {
                        return GetOwner().GetShapeRenderer().axal().anyv(StringTable.xjd(-301075144));
                    }
                    else
                    {
                        return GetOwner().GetShapeRenderer().axal().anyv(StringTable.xjd(-301367593));
                    }
                }
                else
                {
                    return ytd;
                }
            }

            set
            {
                isAutoColor = false;
                ytd = value;
            }
        }

        internal FillFormat3 GetFormatter() => (FillFormat3)yte;

        internal RowCollection2 GetRenderer() => (RowCollection2)ytf;
    }
}
