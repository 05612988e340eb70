/*
 * Adapts a word-processing shape to the generic shape watermark, passing the shape and its
 * collection to the base. A private reference to the shape is stored after the base constructor
 * runs and is exposed through GetShape. Parent uses that reference to report the section that
 * contains the shape.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.WordProcessing;

    public class WordProcessingShapePossibleWatermark : ShapePossibleWatermark<WordProcessingShape>
    {
        private WordProcessingShape shape;

        public override ContentPart Parent
        {
            get { return this.GetShape().Section; }
        }

        #region Protected, Internal and Private Members

        internal WordProcessingShape GetShape()
        {
            return this.shape;
        }
        private void SetShape(WordProcessingShape shape)
        {
            this.shape = shape;
        }

        #endregion

        #region Constructors

        internal WordProcessingShapePossibleWatermark(WordProcessingShape shape,
            WordProcessingShapeCollection collection)
            : base(shape, collection)
        {
            this.SetShape(shape);
        }

        #endregion
    }
}
