using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Contents.Image;
using System;

namespace GalnoRas.Watermark.Search
{
    /// <summary>
    /// PossibleWatermark abstract class providing the collection of fields that any type of possible watermark can have.
    /// </summary>
    public abstract class PossibleWatermark
    {
        /// <summary>
        /// The owner is set by PossibleWatermarkCollection when the item is added and reset to null
        /// when it is removed, so null means the item is in no collection.
        /// </summary>
        private FormattedTextFragmentCollection formattedTextFragments;
        private PossibleWatermarkCollection collection;

        internal PossibleWatermark()
        {
            // Every instance starts with a NoFormattedText collection, so fragment editing throws
            // and Text reads null unless a subclass overrides FormattedTextFragments or Text.
            FormattedTextFragments = new FormattedTextFragmentCollection(FormattedTextFragmentCollectionType.NoFormattedText);
        }

        /// <summary>
        /// The part of content where watermark is.
        /// </summary>
        public abstract ContentPart Parent { get; }

        /// <summary>
        /// Gets width of the watermark.
        /// </summary>
        public virtual double Width
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets height of the watermark.
        /// </summary>
        public virtual double Height
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the X coordinate of the watermark.
        /// </summary>
        public virtual double X
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the Y coordinate of the watermark.
        /// </summary>
        public virtual double Y
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets counterclockwise rotation angle of the watermark in degrees.
        /// </summary>
        public virtual double RotateAngle
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets or sets a text to be set as is without any checks.<br/>
        /// Concat text fragments together to get the text string.
        /// </summary>
        /// <exception cref="NotSupportedException">Thrown when the property is set on unsupported no watermarking text object.</exception>
        public virtual string Text
        {
            get { return FormattedTextFragments.TextInternal; }
            // The base setter always throws. Only subclasses that override Text can change it.
            set { throw new NotSupportedException("Can't set text for this type of PossibleWatermark."); }
        }

        /// <summary>
        /// Gets formatted text fragments collection.
        /// </summary>
        public virtual FormattedTextFragmentCollection FormattedTextFragments
        {
            get { return formattedTextFragments; }
            private set { formattedTextFragments = value; }
        }

        /// <summary>
        /// Gets or sets raw image data bytes without any checks.
        /// </summary>
        public byte[] ImageData
        {
            get
            {
                // ImageData is null when there is no image, and each read calls GetBytes again.
                var watermarkableImage = GetWatermarkableImage();
                return watermarkableImage == null ? null : watermarkableImage.GetBytes();
            }
            set { SetImageBytes(value); }
        }

        /// <summary>
        /// Gets unit of measurement.
        /// </summary>
        public virtual UnitOfMeasurement UnitOfMeasurement
        {
            get { return UnitOfMeasurement.Point; }
        }

        internal PossibleWatermarkCollection GetOwnerCollection()
        {
            return collection;
        }

        internal void SetOwnerCollection(PossibleWatermarkCollection value)
        {
            collection = value;
        }

        internal Dimensions GetSize()
        {
            var image = GetWatermarkableImage();
            // An object with no image reports a size of 0 x 0.
            return image == null ? new Dimensions(0, 0) : new Dimensions(image.Width, image.Height);
        }

        internal virtual WatermarkableImage GetWatermarkableImage()
        {
            return null;
        }

        /// <summary>
        /// The ImageData setter ends here. The base rejects it, and only subclasses with writable
        /// images override it.
        /// </summary>
        internal virtual void SetImageBytes(byte[] value)
        {
            ArgumentChecker.ThrowNotSupported();
        }

        /// <summary>
        /// This is called by the owning collection when the item is removed, and it is expected to
        /// remove the object from its document.
        /// </summary>
        internal abstract void Delete();
    }
}
