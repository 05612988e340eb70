/*
 * Represents a comment annotation on a diagram page as a possible text watermark whose parent is
 * that page. A comment is a point, so width and height are zero and only its position is reported.
 * Removing it deletes the annotation from the collection it was found in.
 */
namespace GalnoRas.Watermark.Search.Watermarks
{
    using Aspose.Diagram;
    using GalnoRas.Watermark.Contents;
    using GalnoRas.Watermark.Contents.Diagram;

    /// <summary>
    /// Provides information about possible watermark in diagram page comment.
    /// </summary>
    public class DiagramCommentPossibleWatermark : PossibleWatermark
    {
        private readonly Annotation comment;
        private readonly AnnotationCollection comments;
        private readonly DiagramPage page;

        internal DiagramCommentPossibleWatermark(Annotation comment, AnnotationCollection comments, DiagramPage page)
            : base()
        {
            this.comment = comment;
            this.comments = comments;
            this.page = page;
        }

        public override ContentPart Parent => this.page;

        public override double Width => 0d;

        public override double Height => 0d;

        /// <summary>
        /// Comment coordinates are converted by the page's ToPageUnits before being returned.
        /// </summary>
        public override double X => this.page.ToPageUnits(this.comment.X);

        public override double Y => this.page.ToPageUnits(this.comment.Y);

        public override double RotateAngle => 0d;

        public override string Text
        {
            get => this.comment.Comment.Value;
            set
            {
                // Called before the write, so whatever it enforces applies before the comment
                // changes.
                ContentWatermarkRegistry.EnsureModifiable();
                this.comment.Comment.Value = value;
            }
        }

        public override UnitOfMeasurement UnitOfMeasurement => UnitOfMeasurement.Point;

        internal override void RemoveFromContent() => this.comments.Remove(this.comment);
    }
}
