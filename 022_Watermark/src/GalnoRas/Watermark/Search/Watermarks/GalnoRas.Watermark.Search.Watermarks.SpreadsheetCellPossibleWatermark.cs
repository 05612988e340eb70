/*
 * Treats one worksheet cell as a candidate watermark, reading its text, position, size and
 * rotation from the cell and the worksheet that holds it. Geometry is in points and is worked out
 * on every read from the current column widths and row heights, so resizing a column or row
 * changes the reported values. Text edits go through a fragment collection bound to the cell,
 * created on first use. Removal clears the cell's value and resets any custom style.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using Aspose.Cells;
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Spreadsheet;

    public class SpreadsheetCellPossibleWatermark : PossibleWatermark
    {
        #region Constructors

        internal SpreadsheetCellPossibleWatermark(Cell cell, SpreadsheetWorksheet worksheet)
        {
            this.cell = cell;
            this.worksheet = worksheet;
        }

        #endregion


        #region Protected, Internal and Private Members

        #region Fields and Properties

        private readonly Cell cell;

        private readonly SpreadsheetWorksheet worksheet;

        public override ContentPart Parent
        {
            get { return this.worksheet; }
        }

        public override double Width
        {
            get { return this.worksheet.GetColumnWidth(this.cell.Column); }
        }

        public override double Height
        {
            get { return this.worksheet.GetRowHeight(this.cell.Row); }
        }

        /// <summary>
        /// X and Y come from GetColumnsWidth and GetRowsHeight for the cell's column and row. Width
        /// and Height use the single-column and single-row calls instead.
        /// </summary>
        public override double X
        {
            get { return this.worksheet.GetColumnsWidth(this.cell.Column); }
        }

        public override double Y
        {
            get { return this.worksheet.GetRowsHeight(this.cell.Row); }
        }

        public override double RotateAngle
        {
            get
            {
                var angle = this.cell.GetDisplayStyle().RotationAngle;
                // The value 255 is reported as no rotation. Any other angle is negated, so a cell
                // angle of 45 comes back as -45.
                if (angle == 255)
                {
                    return 0;
                }
                return -angle;
            }
        }

        public override string Text
        {
            get { return this.FormattedTextFragments.GetPlainText(); }
            set { this.FormattedTextFragments.SetPlainText(value); }
        }

        public override FormattedTextFragmentCollection FormattedTextFragments
        {
            get
            {
                // The collection is built on first access and reused afterwards, so Text reads and
                // writes share one instance.
                if (this.formattedTextFragments == null)
                {
                    this.formattedTextFragments =
                        new SpreadsheetCellFormattedTextFragmentCollection(this.cell);
                }
                return this.formattedTextFragments;
            }
        }
        private FormattedTextFragmentCollection formattedTextFragments;

        public override UnitOfMeasurement UnitOfMeasurement
        {
            get { return UnitOfMeasurement.Point; }
        }

        #endregion
        internal override void RemoveWatermark()
        {
            // Only cells with an explicitly set style are reset. A fresh default style replaces it
            // first, and then the borders of the resulting display style are set to none.
            if (this.cell.IsStyleSet)
            {
                var factory = new CellsFactory();
                this.cell.SetStyle(factory.CreateStyle());
                this.cell.GetDisplayStyle().Borders.SetStyle(CellBorderType.None);
            }
            // The value is cleared whether or not a style was set.
            this.cell.Value = null;
        }

        #endregion

    }
}
