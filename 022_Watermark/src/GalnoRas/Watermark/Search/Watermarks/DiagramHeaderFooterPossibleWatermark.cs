/*
 * Represents one header or footer text of a diagram as a possible watermark. The text is read and
 * written through the content's HeaderFooter indexer, keyed by the HeaderFooterPart. It has no
 * geometry, so size, position and angle are all zero.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Diagram;

    /// <summary>
    /// Provides information about possible watermark in diagram header or footer.
    /// </summary>
    public class DiagramHeaderFooterPossibleWatermark : PossibleWatermark
    {
        private readonly DiagramContent main;
        private readonly HeaderFooterPart headerFooter;

        internal DiagramHeaderFooterPossibleWatermark(DiagramContent main, HeaderFooterPart headerFooter)
            : base()
        {
            this.main = main;
            this.headerFooter = headerFooter;
        }

        public override ContentPart Parent => this.main;

        public override double Width => 0d;

        public override double Height => 0d;

        public override double X => 0d;

        public override double Y => 0d;

        public override double RotateAngle => 0d;

        public override string Text
        {
            get => this.main.HeaderFooter[this.headerFooter];
            set => this.main.HeaderFooter[this.headerFooter] = value;
        }

        public override UnitOfMeasurement UnitOfMeasurement => UnitOfMeasurement.Point;

        /// <summary>
        /// Removal writes an empty string to that slot rather than deleting anything.
        /// </summary>
        internal override void RemoveFromContent() => this.main.HeaderFooter[this.headerFooter] = string.Empty;
    }
}
