using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Contents.Image;

namespace GalnoRas.Watermark.Search
{
    /// <summary>
    /// HyperlinkPossibleWatermark class holds information about possible watermark which is hyperlink.
    /// </summary>
    public class HyperlinkPossibleWatermark : PossibleWatermark
    {
        private readonly IHyperlinkHolder hyperlink;
        private readonly PossibleWatermark possibleWatermark;

        /// <summary>
        /// This type wraps another possible watermark. Parent, geometry and unit come from the
        /// wrapped object, while Text and Delete act only on the hyperlink.
        /// </summary>
        internal HyperlinkPossibleWatermark(PossibleWatermark possibleWatermark, IHyperlinkHolder hyperlink)
        {
            this.possibleWatermark = possibleWatermark;
            this.hyperlink = hyperlink;
        }

        /// <summary>
        /// The part of content where watermark is.
        /// </summary>
        public override ContentPart Parent
        {
            get { return possibleWatermark.Parent; }
        }

        /// <summary>
        /// Gets width of the watermark.
        /// </summary>
        public override double Width
        {
            get { return possibleWatermark.Width; }
        }

        /// <summary>
        /// Gets height of the watermark.
        /// </summary>
        public override double Height
        {
            get { return possibleWatermark.Height; }
        }

        /// <summary>
        /// Gets the X coordinate of the watermark.
        /// </summary>
        public override double X
        {
            get { return possibleWatermark.X; }
        }

        /// <summary>
        /// Gets the Y coordinate of the watermark.
        /// </summary>
        public override double Y
        {
            get { return possibleWatermark.Y; }
        }

        /// <summary>
        /// Gets counterclockwise rotation angle of the watermark in degrees.
        /// </summary>
        public override double RotateAngle
        {
            get { return possibleWatermark.RotateAngle; }
        }

        /// <summary>
        /// Unlike the base, Text is settable here. It reads and writes the hyperlink value, not the
        /// wrapped object's fragments, which stay a NoFormattedText collection.
        /// </summary>
        public override string Text
        {
            get { return hyperlink.Hyperlink; }
            set { hyperlink.Hyperlink = value; }
        }

        /// <summary>
        /// Gets unit of measurement.
        /// </summary>
        public override UnitOfMeasurement UnitOfMeasurement
        {
            get { return possibleWatermark.UnitOfMeasurement;}
        }

        /// <summary>
        /// Deleting sets the hyperlink to null. The wrapped object itself remains in the document.
        /// Image access is not forwarded, so ImageData reads null here.
        /// </summary>
        internal override void Delete()
        {
            hyperlink.Hyperlink = null;
        }
    }
}
