using Aspose.Email;

namespace GalnoRas.Watermark.Contents.Email
{
    /// <summary>
    /// <see cref="EmailContent"/> attachment.
    /// </summary>
    public class EmailAttachment : EmailAttachmentBase
    {
        /// <summary>
        /// Kept as the typed Aspose.Email attachment so the collection can remove this exact object
        /// from the message's attachment list.
        /// </summary>
        private Attachment attachment;

        /// <summary>
        /// Create new instance.
        /// </summary>
        /// <param name="content">Attachment's containter.</param>
        /// <param name="attachment">Aspose.Email attachment.</param>
        internal EmailAttachment(EmailContent content, Attachment attachment)
            : base(content, attachment)
        {
            this.attachment = attachment;
        }

        /// <summary>
        /// Gets or sets the name of an attachment.
        /// </summary>
        public string Name
        {
            get { return this.attachment.Name; }
            set
            {
                // A null name is rejected, but an empty string is accepted.
                ArgumentChecker.ArgumentNotNull(nameof(value), value);
                this.attachment.Name = value;
            }
        }

        /// <summary>
        /// Gets the internal attachment.
        /// </summary>
        /// <returns>Aspose.Email attachment.</returns>
        internal Attachment GetAttachment()
        {
            return this.attachment;
        }
    }
}
