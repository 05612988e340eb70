/*
 * Exposes an attachment's bytes as a watermarkable image: reads return the attachment's current
 * Content, and writes replace it, so watermarked image bytes go straight back into the wrapped
 * attachment.
 */
using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Contents.Image;

namespace GalnoRas.Watermark.Common
{
    /// <summary>
    /// Represents a watermarkable image that is an attachment.
    /// </summary>
    public class AttachmentWatermarkableImage : WatermarkableImage
    {
        private readonly Attachment myAttachment;

        internal AttachmentWatermarkableImage(Content content, Attachment attachment) : base(content)
        {
            myAttachment = attachment;
        }

        internal override void WriteImageBytes(byte[] content)
        {
            myAttachment.Content = content;
        }

        internal override byte[] ReadImageBytes()
        {
            return myAttachment.Content;
        }
    }
}
