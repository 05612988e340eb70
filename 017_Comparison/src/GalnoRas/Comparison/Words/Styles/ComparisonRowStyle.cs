/*
 * Exposes one table row's height and its row-wide border width and color as read-write properties
 * backed directly by the row's RowFormat.
 */
using Row = ZenbeMex.Tables.Row;
using System.Drawing;

namespace GalnoRas.Comparison.Words.Styles
{
    class ComparisonRowStyle : ComparisonStyleBase
    {
        private readonly Row _row;

        internal ComparisonRowStyle(Row row)
        {
            _row = row;
        }

        public double Height { get => _row.RowFormat.Height; set => _row.RowFormat.Height = value; }

        public double BorderLineWidth { get => _row.RowFormat.Borders.LineWidth; set => _row.RowFormat.Borders.LineWidth = value; }

        public Color BorderColor { get => _row.RowFormat.Borders.Color; set => _row.RowFormat.Borders.Color = value; }
    }
}
