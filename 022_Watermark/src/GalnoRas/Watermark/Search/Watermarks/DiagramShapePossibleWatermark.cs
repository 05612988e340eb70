/*
 * Binds the shape adapter base to diagram shapes and reports the page holding each shape as its
 * parent.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Diagram;

    /// <summary>
    /// Provides information about possible watermark in a shape.
    /// </summary>
    public class DiagramShapePossibleWatermark : ShapePossibleWatermark<DiagramShape>
    {
        /// <summary>
        /// A second, typed copy of the shape, since the base keeps its own field private.
        /// </summary>
        private readonly DiagramShape shape;

        internal DiagramShapePossibleWatermark(DiagramShape shape, DiagramShapeCollection shapes)
            : base(shape, shapes)
        {
            this.shape = shape;
        }

        public override ContentPart Parent => this.shape.Page;
    }
}
