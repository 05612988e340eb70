/*
 * Exposes the formatting of one table cell as plain properties that read and write straight
 * through to the cell's CellFormat, shading and borders, so each change reaches the document
 * immediately. Enum-valued settings cross as strings: the getters return the enum name, and the
 * setters parse it back with Enum.Parse.
 */
using ZenbeMex.Tables;
using System;
using System.Drawing;
using Cell = ZenbeMex.Tables.Cell;
namespace GalnoRas.Comparison.Words.Styles
{
    class ComparisonCellStyle : ComparisonStyleBase
    {
        /// <summary>
        /// The cell whose format every property reads and writes; no values are cached here.
        /// </summary>
        private readonly Cell _cell;

        internal ComparisonCellStyle(Cell cell)
        {
            _cell = cell;
        }

        public bool WrapText
        {
            get => _cell.CellFormat.WrapText;
            set => _cell.CellFormat.WrapText = value;
        }

        public bool FitText
        {
            get => _cell.CellFormat.FitText;
            set => _cell.CellFormat.FitText = value;
        }

        public double BottomPadding
        {
            get => _cell.CellFormat.BottomPadding;
            set => _cell.CellFormat.BottomPadding = value;
        }

        public double TopPadding
        {
            get => _cell.CellFormat.TopPadding;
            set => _cell.CellFormat.TopPadding = value;
        }

        public double LeftPadding
        {
            get => _cell.CellFormat.LeftPadding;
            set => _cell.CellFormat.LeftPadding = value;
        }

        public double RightPadding
        {
            get => _cell.CellFormat.RightPadding;
            set => _cell.CellFormat.RightPadding = value;
        }

        public string Orientation
        {
            get => _cell.CellFormat.Orientation.ToString();
            // value must be a TextOrientation member name, matched case-sensitively, or a numeric
            // string; any other string makes Enum.Parse throw ArgumentException, and null throws
            // ArgumentNullException.
            set => _cell.CellFormat.Orientation = (ZenbeMex.TextOrientation)Enum.Parse(typeof(ZenbeMex.TextOrientation), value);
        }

        public string VerticalAlignment
        {
            get => _cell.CellFormat.VerticalAlignment.ToString();
            // This uses the same string round trip as Orientation, so the getter's ToString output
            // can be passed back unchanged.
            set => _cell.CellFormat.VerticalAlignment = (CellVerticalAlignment)Enum.Parse(typeof(CellVerticalAlignment), value);
        }

        public Color BackgroundPatternColor
        {
            get
            {
                // Any exception raised while reading the shading is caught, and default(Color) is
                // returned instead, which Color.IsEmpty reports as empty.
                try
                {
                    return _cell.CellFormat.Shading.BackgroundPatternColor;
                }
                catch (Exception)
                {
                    return default(Color);
                }
            }
            set => _cell.CellFormat.Shading.BackgroundPatternColor = value;
        }

        public Color ForegroundPatternColor
        {
            // Unlike BackgroundPatternColor, this getter lets exceptions from the shading
            // propagate to the caller.
            get => _cell.CellFormat.Shading.ForegroundPatternColor;
            set => _cell.CellFormat.Shading.ForegroundPatternColor = value;
        }

        public double BorderLineWidth
        {
            // Applies to the borders collection as a whole; the per-side properties below each
            // address a single border.
            get => _cell.CellFormat.Borders.LineWidth;
            set => _cell.CellFormat.Borders.LineWidth = value;
        }

        public Color BorderColor
        {
            get => _cell.CellFormat.Borders.Color;
            set => _cell.CellFormat.Borders.Color = value;
        }

        public double BorderLineWidthTop
        {
            get => _cell.CellFormat.Borders.Top.LineWidth;
            set => _cell.CellFormat.Borders.Top.LineWidth = value;
        }

        public double BorderLineWidthBottom
        {
            get => _cell.CellFormat.Borders.Bottom.LineWidth;
            set => _cell.CellFormat.Borders.Bottom.LineWidth = value;
        }

        public double BorderLineWidthLeft
        {
            get => _cell.CellFormat.Borders.Left.LineWidth;
            set => _cell.CellFormat.Borders.Left.LineWidth = value;
        }

        public double BorderLineWidthRight
        {
            get => _cell.CellFormat.Borders.Right.LineWidth;
            set => _cell.CellFormat.Borders.Right.LineWidth = value;
        }

        public double BorderLineWidthDiagonalUp
        {
            // Reads and writes the border at position 4 of the cell's Borders collection rather
            // than a named side; the next property uses position 5.
            get => _cell.CellFormat.Borders[4].LineWidth;
            set => _cell.CellFormat.Borders[4].LineWidth = value;
        }

        public double BorderLineWidthDiagonalDown
        {
            get => _cell.CellFormat.Borders[5].LineWidth;
            set => _cell.CellFormat.Borders[5].LineWidth = value;
        }
    }
}
