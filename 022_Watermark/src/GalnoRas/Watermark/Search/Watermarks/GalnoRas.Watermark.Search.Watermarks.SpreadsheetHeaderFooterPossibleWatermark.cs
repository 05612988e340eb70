/*
 * Treats one section of a worksheet header or footer as a candidate watermark that carries both an
 * image and script text. The section is anchored at the origin with no rotation. Its size comes
 * from the inherited GetSize and is converted to points to match the reported unit. Image and text
 * are read and written straight on the section, and removal clears both of them.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Image;
    using GalnoRas.Watermark.Contents.Spreadsheet;

    public class SpreadsheetHeaderFooterPossibleWatermark : PossibleWatermark
    {
        #region Constructors

        internal SpreadsheetHeaderFooterPossibleWatermark(SpreadsheetHeaderFooterSection section)
        {
            this.section = section;
        }

        #endregion

        #region Protected, Internal and Private Members
        #region Fields and Properties

        private readonly SpreadsheetHeaderFooterSection section;

        public override ContentPart Parent
        {
            // The owning part is reached by walking from the section to its header/footer and then
            // to that object's worksheet.
            get { return this.section.HeaderFooter.Worksheet; }
        }

        public override double Width
        {
            // The worksheet background reports pixels, but this watermark reports points, so the
            // pixel size is converted here before it is returned.
            get { return UnitConverter.PixelsToPoints(this.GetSize().GetWidth()); }
        }

        public override double Height
        {
            get { return UnitConverter.PixelsToPoints(this.GetSize().GetHeight()); }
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

        public override string Text
        {
            get { return this.section.Script; }
            set { this.section.Script = value; }
        }

        public override UnitOfMeasurement UnitOfMeasurement
        {
            get { return UnitOfMeasurement.Point; }
        }

        #endregion
        internal override WatermarkableImage GetWatermarkableImage()
        {
            return this.section.Image;
        }

        internal override void SetImageBytes(byte[] value)
        {
            this.section.Image = value == null ? null : new SpreadsheetWatermarkableImage(value);
        }

        internal override void RemoveWatermark()
        {
            // Both the image and the script are cleared, so a section that held only one of them
            // still ends up empty.
            this.section.Image = null;
            this.section.Script = null;
        }

        #endregion
    }
}
