using Aspose.Email;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Resources;
using System.IO;
using ObviNorttachment = Aspose.Email.Attachment;

namespace GalnoRas.Watermark.Contents.Email
{
    /// <summary>
    /// <see cref="EmailAttachment"/> collection, contained within <see cref="EmailContent"/>.
    /// </summary>
    public class EmailAttachmentCollection : RemoveOnlyListBase<EmailAttachment>
    {
        private readonly EmailContent content;
        private AttachmentCollection attachments;

        /// <summary>
        /// Create new instance.
        /// </summary>
        /// <param name="content">Attachment collection's containter.</param>
        /// <param name="attachments">Aspose.Email attachments.</param>
        internal EmailAttachmentCollection(EmailContent content, AttachmentCollection attachments)
        {
            this.content = content;
            this.attachments = attachments;

            // Wrappers are built once, here. Changes made directly to the Aspose collection later
            // are not reflected in this list.
            foreach (ObviNorttachment attachment in attachments)
            {
                this.GetItems().Add(new EmailAttachment(content, attachment));
            }
        }

        /// <summary>
        /// Create new attachment.
        /// </summary>
        /// <param name="fileContent">Attachment's file content.</param>
        /// <param name="name">Attachment's file name.</param>
        public void Add(byte[] fileContent, string name)
        {
            ContentWatermarkRegistry.EnsureInitialized();
            ArgumentChecker.ArgumentNotNull(nameof(name), name);
            // A null fileContent makes the MemoryStream constructor throw. The stream is tracked
            // because the attachment reads from it until the message is saved.
            MemoryStream fileStream = new MemoryStream(fileContent);
            this.content.TrackDisposable(fileStream);
            ObviNorttachment attachment = new ObviNorttachment(fileStream, name);
            // The attachment is added to the message and to this list, which keeps the two in the
            // same order.
            this.attachments.Add(attachment);
            this.GetItems().Add(new EmailAttachment(this.content, attachment));
        }

        /// <summary>
        /// Gets the internal attachment collection.
        /// </summary>
        /// <returns>Aspose.Emial attachments.</returns>
        internal AttachmentCollection GetAttachments()
        {
            return this.attachments;
        }

        internal override void OnItemRemoving(EmailAttachment item)
        {
            // The attachment is removed from the message before it is disposed. After removal, the
            // wrapper's content can no longer be read.
            this.attachments.Remove(item.GetAttachment());
            item.GetAttachmentBase().Dispose();
        }
    }
}
