/*
 * Exposes a shape held by a search adapter as a possible watermark. Size and position come from
 * the ITwoDObject base, while text, image and removal calls go to the adapter's Fetch and Apply
 * methods. The list passed in is the one removal deletes from, so it must be the list that holds
 * the shape.
 */
namespace GalnoRas.Watermark.Search
{
    using GalnoRas.Watermark.Common;
    using GalnoRas.Watermark.Contents.Image;

    /// <summary>
    /// Provides information about possible watermark in a shape.
    /// </summary>
    /// <typeparam name="T">The adapter type.</typeparam>
    public abstract class ShapePossibleWatermark<T> : TwoDObjectPossibleWatermark where T : ShapeSearchAdapter, ITwoDObject
    {
        private readonly T shape;
        private readonly RemoveOnlyListBase<T> shapes;

        internal ShapePossibleWatermark(T shape, RemoveOnlyListBase<T> shapes)
            : base(shape)
        {
            this.shape = shape;
            this.shapes = shapes;
        }

        public override double RotateAngle
        {
            get
            {
                // Only adapters that also implement IRotatableTwoDObject report an angle; any
                // other shape reads as unrotated, 0.
                var rotatableObject = this.shape as IRotatableTwoDObject;
                return rotatableObject == null ? 0 : rotatableObject.RotateAngle;
            }
        }

        /// <summary>
        /// The adapter's default returns null, so shapes without formatted fragments fall back to
        /// the base collection.
        /// </summary>
        public override FormattedTextFragmentCollection FormattedTextFragments => this.shape.FetchFormattedTextFragments() ?? base.FormattedTextFragments;

        public override string Text
        {
            get => this.shape.FetchText();
            set => this.shape.ApplyText(value);
        }

        internal override WatermarkableImage GetWatermarkableImage() => this.shape.FetchImage();

        internal override void SetImageBytes(byte[] image) => this.shape.ApplyImage(image);

        internal override void RemoveFromContent() => this.shapes.Remove(this.shape);
    }
}
