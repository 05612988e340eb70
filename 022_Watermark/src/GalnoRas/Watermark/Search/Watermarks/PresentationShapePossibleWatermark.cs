/*
 * Binds the shape adapter base to presentation shapes and reports the presentation holding each
 * shape as its parent.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Presentation;

    /// <summary>
    /// Provides information about possible watermark in a shape.
    /// </summary>
    public class PresentationShapePossibleWatermark : ShapePossibleWatermark<PresentationShape>
    {
        /// <summary>
        /// Kept typed here because the base's copy of the shape is private.
        /// </summary>
        private readonly PresentationShape shape;

        internal PresentationShapePossibleWatermark(PresentationShape shape, PresentationShapeCollection shapes)
            : base(shape, shapes)
        {
            this.shape = shape;
        }

        public override ContentPart Parent => this.shape.Presentation;
    }
}
