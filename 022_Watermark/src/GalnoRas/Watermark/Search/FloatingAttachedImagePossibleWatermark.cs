using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Contents;

namespace GalnoRas.Watermark.Search
{
    /// <summary>
    /// FloatingAttachedImagePossibleWatermark class holds information about possible watermark which is a floating image.
    /// </summary>
    /// <typeparam name="T">Type of image.</typeparam>
    public class FloatingAttachedImagePossibleWatermark<T> : AttachedImagePossibleWatermark<T> where T : Attachment, ITwoDObject
    {
        /// <summary>
        /// These fields are kept apart from the base ones because the base receives the whole
        /// content (parentContent.GetContent()), while Parent here must return the part itself.
        /// </summary>
        private readonly T attachedImage;
        private readonly ContentPart parentContent;

        /// <summary>
        /// The base gets the enclosing content for image access, and this class keeps the part for
        /// Parent.
        /// </summary>
        internal FloatingAttachedImagePossibleWatermark(ContentPart parentContent, RemoveOnlyListBase<T> attachedImageCollectionReferenceForDeletion, T attachedImage) 
            : base(parentContent.GetContent(), attachedImageCollectionReferenceForDeletion, attachedImage)
        {
            this.parentContent = parentContent;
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
            // Size and position come straight from the attachment. RotateAngle is not overridden,
            // so it stays 0 from the base.
            get { return attachedImage.Width; }
        }

        /// <summary>
        /// Gets height of the watermark.
        /// </summary>
        public override double Height
        {
            get { return attachedImage.Height; }
        }

        /// <summary>
        /// Gets the X coordinate of the watermark.
        /// </summary>
        public override double X
        {
            get { return attachedImage.X; }
        }

        /// <summary>
        /// Gets the Y coordinate of the watermark.
        /// </summary>
        public override double Y
        {
            get { return attachedImage.Y; }
        }
    }
}
