using Aspose.Email;
using Aspose.Email.Mapi;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents Email File information
    /// </summary>
    public class EmailDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Flag whether email is signed
        /// </summary>
        private bool _isSigned;
        /// <summary>
        /// Flag whether email is encrypted
        /// </summary>
        private bool _isEncrypted;
        /// <summary>
        /// Flag whether email body is html
        /// </summary>
        private bool _isHtml;
        /// <summary>
        /// Number of attachments
        /// </summary>
        private int _attachmentsCount;
        /// <summary>
        /// List of attachments names
        /// </summary>
        private IList<string> _attachmentsNames;

        /// <summary>
        /// Initializes a new instance of the EmailDocumentInfo class
        /// </summary>
        internal EmailDocumentInfo(MailMessage message, FileType format, long size) : base(format, size)
        {
            // The count comes from the collection itself, so it always matches the number of names
            // gathered below.
            AttachmentsCount = message.Attachments.Count;

            var attachmentsNames = new List<string>();
            foreach (Attachment attachment in message.Attachments)
            {
                attachmentsNames.Add(attachment.Name);
            }
            AttachmentsNames = attachmentsNames;
            IsHtml = message.IsBodyHtml;
            IsEncrypted = message.IsEncrypted;
            IsSigned = message.IsSigned;
            // The message date replaces the base default time.
            CreationDate = message.Date;
        }

        /// <summary>
        /// Initializes a new instance of the EmailDocumentInfo class
        /// </summary>
        internal EmailDocumentInfo(MapiMessage message, FileType format, long size) : base(format, size)
        {
            AttachmentsCount = message.Attachments.Count;

            var attachmentsNames = new List<string>();
            foreach (MapiAttachment attachment in message.Attachments)
            {
                attachmentsNames.Add(attachment.FileName);
            }

            AttachmentsNames = attachmentsNames;
            // Only an HTML body type counts; plain text and RTF both report false.
            IsHtml = message.BodyType == BodyContentType.Html;
            IsEncrypted = message.IsEncrypted;
            IsSigned = message.IsSigned;
            // The client submit time is used as the creation date for MAPI messages.
            CreationDate = message.ClientSubmitTime;
        }

        /// <summary>
        /// Gets a flag whether email is signed.
        /// </summary>
        public bool IsSigned
        {
            get => _isSigned;
            private set => _isSigned = value;
        }

        /// <summary>
        /// Gets a flag whether email is encrypted.
        /// </summary>
        public bool IsEncrypted
        {
            get => _isEncrypted;
            private set => _isEncrypted = value;
        }

        /// <summary>
        /// Gets a flag whether email body is html.
        /// </summary>
        public bool IsHtml
        {
            get => _isHtml;
            private set => _isHtml = value;
        }

        /// <summary>
        /// Gets number of attachments.
        /// </summary>
        public int AttachmentsCount
        {
            get => _attachmentsCount;
            private set => _attachmentsCount = value;
        }

        /// <summary>
        /// Gets a list of attachments names.
        /// </summary>
        public IList<string> AttachmentsNames
        {
            get => _attachmentsNames;
            private set => _attachmentsNames = value;
        }
    }
}
