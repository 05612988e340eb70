/*
 * Wraps an Aspose.Email attachment base so that attachments and embedded objects share one way to
 * read the content id, media type and file bytes, and to read or replace the content stream. Every
 * read rewinds the underlying stream first. A replacement stream is registered with the owning
 * EmailContent, and the old stream is unregistered and disposed.
 */
using Aspose.Email.Mime;
using GalnoRas.Watermark.Common;
using System.IO;
using ObviNorttachmentBase = Aspose.Email.AttachmentBase;

namespace GalnoRas.Watermark.Contents.Email
{
    /// <summary>
    /// <see cref="EmailContent"/> attachment base.
    /// </summary>
    public abstract class EmailAttachmentBase : Attachment
    {
        /// <summary>
        /// Owning content; its TrackDisposable and UntrackDisposable calls keep its tracked streams
        /// in step with the stream this attachment holds.
        /// </summary>
        private readonly EmailContent content;
        private ObviNorttachmentBase attachmentBase;

        /// <summary>
        /// Create new instance.
        /// </summary>
        /// <param name="instanceContent">Attachment's containter.</param>
        /// <param name="attachmentBase">Aspose.Email attachment.</param>
        internal EmailAttachmentBase(EmailContent instanceContent, ObviNorttachmentBase attachmentBase)
        {
            this.content = instanceContent;
            this.attachmentBase = attachmentBase;
        }

        /// <summary>
        /// Gets the content identifier for the attachment.
        /// </summary>
        public string ContentId
        {
            get { return this.attachmentBase.ContentId; }
        }

        /// <summary>
        /// Gets the MIME type for the attachment.
        /// </summary>
        public string MediaType
        {
            // Returns null when the attachment has no content type, instead of throwing.
            get { return this.attachmentBase.ContentType == null ? null : this.attachmentBase.ContentType.MediaType; }
        }

        /// <summary>
        /// Gets attachment's file content.
        /// </summary>
        public override byte[] Content
        {
            get
            {
                // Reset to the start so the conversion reads the whole stream, wherever an earlier
                // read left the position.
                this.attachmentBase.ContentStream.Position = 0;
                return StreamHolder.ConvertStreamToByteArray(this.attachmentBase.ContentStream);
            }
        }

        /// <summary>
        /// Gets the internal attachment.
        /// </summary>
        /// <returns>Aspose.Email attachment.</returns>
        internal ObviNorttachmentBase GetAttachmentBase()
        {
            return this.attachmentBase;
        }

        internal override Stream GetContentStream()
        {
            this.attachmentBase.ContentStream.Position = 0;
            return StreamHolder.ReadContent(this.attachmentBase.ContentStream);
        }

        internal override void SetContentStream(Stream value)
        {
            // The incoming stream goes through StreamHolder.ReadContent, and the resulting stream
            // is tracked by the content before it replaces the current one.
            Stream stream = StreamHolder.ReadContent(value);
            this.content.TrackDisposable(stream);
            this.ReplaceContentStream(stream);
        }

        private void ReplaceContentStream(Stream stream)
        {
            // A null current stream is skipped. Otherwise it is untracked before it is disposed,
            // so the content stops holding it.
            if (this.attachmentBase.ContentStream != null)
            {
                this.content.UntrackDisposable(this.attachmentBase.ContentStream);
                this.attachmentBase.ContentStream.Dispose();
            }
            this.attachmentBase.ContentStream = stream;
        }
    }
}
