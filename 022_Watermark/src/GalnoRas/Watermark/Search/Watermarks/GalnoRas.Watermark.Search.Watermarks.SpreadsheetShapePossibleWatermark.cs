/*
 * Adapts a worksheet shape to the generic shape watermark, which receives both the shape and its
 * collection. This class only adds a typed reference to the shape so that Parent can report the
 * worksheet that holds it.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Spreadsheet;

    public class SpreadsheetShapePossibleWatermark : ShapePossibleWatermark<SpreadsheetShape>
    {
        #region Constructors

        internal SpreadsheetShapePossibleWatermark(SpreadsheetShape shape, SpreadsheetShapeCollection collection)
            : base(shape, collection)
        {
            this.shape = shape;
        }

        #endregion

        #region Protected, Internal and Private Members

        #region Fields and Properties

        private readonly SpreadsheetShape shape;

        public override ContentPart Parent
        {
            get { return this.shape.Worksheet; }
        }
        #endregion


        #endregion

    }
}
