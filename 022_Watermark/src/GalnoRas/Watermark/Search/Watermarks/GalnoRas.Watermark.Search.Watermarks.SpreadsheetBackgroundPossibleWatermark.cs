/*
 * Exposes a worksheet's background picture as a candidate watermark that can be read, replaced or
 * cleared. The picture is reported as covering the sheet from the origin, with no rotation and
 * with sizes in pixels. GetWatermarkableImage, SetImageBytes and RemoveWatermark all act directly
 * on the worksheet's BackgroundImage, so every change shows on the worksheet at once.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Image;
    using GalnoRas.Watermark.Contents.Spreadsheet;

    public class SpreadsheetBackgroundPossibleWatermark : PossibleWatermark
    {
        #region Constructors

        internal SpreadsheetBackgroundPossibleWatermark(SpreadsheetWorksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        #endregion


        #region Protected, Internal and Private Members

        #region Fields and Properties

        public override ContentPart Parent
        {
            get { return this.worksheet; }
        }
        private readonly SpreadsheetWorksheet worksheet;

        /// <summary>
        /// Width and Height come from the inherited GetSize and are not converted, because this
        /// watermark reports its unit as Pixel.
        /// </summary>
        public override double Width
        {
            get { return this.GetSize().GetWidth(); }
        }

        public override double Height
        {
            get { return this.GetSize().GetHeight(); }
        }

        public override double X
        {
            get { return 0; }
        }

        public override double Y
        {
            get { return 0; }
        }

        public override double RotateAngle
        {
            get { return 0; }
        }

        public override UnitOfMeasurement UnitOfMeasurement
        {
            get { return UnitOfMeasurement.Pixel; }
        }

        #endregion
        internal override WatermarkableImage GetWatermarkableImage()
        {
            return this.worksheet.BackgroundImage;
        }

        /// <summary>
        /// A null array clears the background, which is the same result as RemoveWatermark. Any
        /// other array is wrapped in a new SpreadsheetWatermarkableImage.
        /// </summary>
        internal override void SetImageBytes(byte[] value)
        {
            this.worksheet.BackgroundImage = value == null ? null : new SpreadsheetWatermarkableImage(value);
        }

        internal override void RemoveWatermark()
        {
            this.worksheet.BackgroundImage = null;
        }

        #endregion

    }
}
