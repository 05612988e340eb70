using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Contents.Image;

namespace GalnoRas.Watermark.Search
{
    /// <summary>
    /// AttachedImagePossibleWatermark class holds information about possible watermark which is attached image.
    /// </summary>
    /// <typeparam name="T">Type of image.</typeparam>
    public abstract class AttachedImagePossibleWatermark<T> : PossibleWatermark where T : Attachment
    {
        private readonly T attachedImage;
        private readonly RemoveOnlyListBase<T> attachedImageCollectionReferenceForDeletion;
        private readonly Content parentContent;
        private AttachmentWatermarkableImage attachmentWatermarkableImage;

        /// <summary>
        /// The collection reference is kept only so that Delete can remove this attachment from the
        /// list it was found in.
        /// </summary>
        internal AttachedImagePossibleWatermark(Content parentContent, RemoveOnlyListBase<T> attachedImageCollectionReferenceForDeletion, T attachedImage)
        {
            this.parentContent = parentContent;
            this.attachedImageCollectionReferenceForDeletion = attachedImageCollectionReferenceForDeletion;
            this.attachedImage = attachedImage;
        }

        /// <summary>
        /// The part of content where watermark is.
        /// </summary>
        public override ContentPart Parent
        {
            get { return parentContent; }
        }

        /// <summary>
        /// Gets width of the watermark.
        /// </summary>
        public override double Width
        {
            // An attachment has no placement here, so width, height, position and rotation all
            // report 0. The floating subclass supplies width, height, X and Y from the attachment.
            get { return 0; }
        }

        /// <summary>
        /// Gets height of the watermark.
        /// </summary>
        public override double Height
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the X coordinate of the watermark.
        /// </summary>
        public override double X
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the Y coordinate of the watermark.
        /// </summary>
        public override double Y
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets counterclockwise rotation angle of the watermark in degrees.
        /// </summary>
        public override double RotateAngle
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets unit of measurement.
        /// </summary>
        public override UnitOfMeasurement UnitOfMeasurement
        {
            get { return UnitOfMeasurement.Point; }
        }

        /// <summary>
        /// The image wrapper is built on first use and then reused, so repeated reads of ImageData
        /// share one wrapper.
        /// </summary>
        internal override WatermarkableImage GetWatermarkableImage()
        {
            if (attachmentWatermarkableImage == null)
            {
                attachmentWatermarkableImage = new AttachmentWatermarkableImage(parentContent, attachedImage);
            }

            return attachmentWatermarkableImage;
        }

        /// <summary>
        /// Deletion only removes the attachment from its source collection. The cached image and
        /// the reported values on this object are left unchanged.
        /// </summary>
        internal override void Delete()
        {
            attachedImageCollectionReferenceForDeletion.Remove(attachedImage);
        }
    }
}
