/*
 * Exposes the background image of a chart's fill as a candidate watermark. Position and size come
 * from the TwoDObjectPossibleWatermark base, which receives the chart. This class fixes the
 * rotation at 0 and the unit at points. Reads, writes and removal all go through the chart's
 * ImageFillFormat.BackgroundImage.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Image;
    using GalnoRas.Watermark.Contents.Spreadsheet;

    public class SpreadsheetChartBackgroundPossibleWatermark : TwoDObjectPossibleWatermark
    {
        #region Constructors

        internal SpreadsheetChartBackgroundPossibleWatermark(SpreadsheetChart chart)
            : base(chart)
        {
            this.chart = chart;
        }

        #endregion

        #region Protected, Internal and Private Members

        #region Fields and Properties

        private readonly SpreadsheetChart chart;

        /// <summary>
        /// The owning part is the worksheet that holds the chart, not the chart itself.
        /// </summary>
        public override ContentPart Parent
        {
            get { return this.chart.Worksheet; }
        }

        public override double RotateAngle
        {
            get { return 0; }
        }

        public override UnitOfMeasurement UnitOfMeasurement
        {
            get { return UnitOfMeasurement.Point; }
        }

        #endregion
        internal override WatermarkableImage GetWatermarkableImage()
        {
            return this.chart.ImageFillFormat.BackgroundImage;
        }

        /// <summary>
        /// Null clears the fill image, matching RemoveWatermark. Otherwise the bytes are wrapped in
        /// a new SpreadsheetWatermarkableImage.
        /// </summary>
        internal override void SetImageBytes(byte[] value)
        {
            this.chart.ImageFillFormat.BackgroundImage = value == null ? null : new SpreadsheetWatermarkableImage(value);
        }

        internal override void RemoveWatermark()
        {
            this.chart.ImageFillFormat.BackgroundImage = null;
        }

        #endregion

    }
}
