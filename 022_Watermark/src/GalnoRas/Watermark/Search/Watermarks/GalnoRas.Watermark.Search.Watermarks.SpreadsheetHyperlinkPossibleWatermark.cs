/*
 * Wraps one worksheet hyperlink as a candidate watermark whose text is the link address. Its box
 * covers the link's cell area. X and Y come from the area's start column and start row, and Width
 * and Height come from the column and row ranges it spans. All values are in points and are
 * recomputed on each read. Removal finds this same hyperlink object in the worksheet's collection
 * and deletes it.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using Aspose.Cells;
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Spreadsheet;

    public class SpreadsheetHyperlinkPossibleWatermark : HyperlinkPossibleWatermark
    {
        #region Constructors

        internal SpreadsheetHyperlinkPossibleWatermark(SpreadsheetWorksheet worksheet, Hyperlink hyperlink)
        {
            this.worksheet = worksheet;
            this.hyperlink = hyperlink;
        }

        #endregion

        #region Protected, Internal and Private Members

        #region Fields and Properties

        private readonly Hyperlink hyperlink;

        private readonly SpreadsheetWorksheet worksheet;

        public override ContentPart Parent
        {
            get { return this.worksheet; }
        }

        public override double Width
        {
            get
            {
                // Both ends of the hyperlink area are passed, so the width follows the whole span
                // rather than a single column.
                return this.worksheet.GetColumnRangeWidth(this.hyperlink.Area.StartColumn, this.hyperlink.Area.EndColumn);
            }
        }

        public override double Height
        {
            get
            {
                return this.worksheet.GetRowRangeHeight(this.hyperlink.Area.StartRow, this.hyperlink.Area.EndRow);
            }
        }

        public override double X
        {
            get { return this.worksheet.GetColumnsWidth(this.hyperlink.Area.StartColumn); }
        }

        public override double Y
        {
            get { return this.worksheet.GetRowsHeight(this.hyperlink.Area.StartRow); }
        }

        public override double RotateAngle
        {
            get { return 0; }
        }

        public override string Text
        {
            get { return this.hyperlink.Address; }
            set
            {
                // EnsureRegistered is called before every address write, and the address is
                // assigned only after it returns.
                ContentWatermarkRegistry.EnsureRegistered();
                this.hyperlink.Address = value;
            }
        }

        public override UnitOfMeasurement UnitOfMeasurement
        {
            get { return UnitOfMeasurement.Point; }
        }
        #endregion
        internal override void RemoveWatermark()
        {
            // Matching is by reference, not by address, so another link with the same address is
            // left alone. If this object is no longer in the collection, nothing is removed.
            for (var i = 0; i < this.worksheet.GetWorksheet().Hyperlinks.Count; i++)
            {
                if (ReferenceEquals(this.hyperlink, this.worksheet.GetWorksheet().Hyperlinks[i]))
                {
                    this.worksheet.GetWorksheet().Hyperlinks.RemoveAt(i);
                    // Stopping after the first removal avoids carrying on with indexes that
                    // shifted when the item was taken out.
                    break;
                }
            }
        }

        #endregion

    }
}
