/*
 * Loads an email file (EML, EMLX, MSG or OFT) into an Aspose.Email MailMessage and exposes its
 * sender, recipient lists, subject, bodies, attachments and embedded objects for reading and
 * editing. The constructor picks load options from the detected format and loads the message. It
 * then derives save options from the loaded message, so saving writes the same format back.
 * Attachments and embedded objects are wrapped on first access and share this object for stream
 * tracking. Direct watermarking is not supported: preparation tags the subject, previews come from
 * the message, and disposal releases the message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Mime;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Options.Email;
using GalnoRas.Watermark.Resources;
using AsposeEmailAddress = Aspose.Email.MailAddress;

namespace GalnoRas.Watermark.Contents.Email
{
    /// <summary>
    /// Email file content.
    /// </summary>
    public sealed class EmailContent : Content
    {
        /// <summary>
        /// Chosen once in the constructor from the file format and, for MSG and OFT, from the
        /// loaded message itself; both stream and file saves use it.
        /// </summary>
        private readonly Aspose.Email.SaveOptions saveOptions;
        private readonly FileFormatInfo fileFormat;
        private EmailAttachmentCollection attachments;
        private bool disposed;
        private EmailEmbeddedObjectCollection embeddedObjects;
        private EmailAddress from;
        private EmailAddressCollection to;
        private EmailAddressCollection cc;
        private EmailAddressCollection bcc;
        private MailMessage mailMessage;

        /// <summary>
        /// Create new instance.
        /// </summary>
        /// <param name="source">File content source stream.</param>
        /// <param name="context">File content context.</param>
        /// <param name="fileFormat">File format info.</param>
        /// <param name="loadOptions">File load options.</param>
        /// <param name="settings">Watermarker settings.</param>
        internal EmailContent(StreamHolder source, ContentContext<ScopeEntry> context, FileFormatInfo fileFormat, EmailLoadOptions loadOptions, WatermarkerSettings settings)
            : base(source, context, loadOptions, settings)
        {
            this.fileFormat = fileFormat;
            // The format type decides the loader options; an unsupported type is logged and throws
            // here, before anything is loaded.
            Aspose.Email.LoadOptions instanceLoadOptions = this.GetInstanceLoadOptions(fileFormat.FileFormatType);
            this.SetMailMessage(MailMessageLoader.Load(this.GetSource().GetStream(), instanceLoadOptions));
            // Must come after loading, because for MSG and OFT the save options are read from the
            // loaded message's Outlook format.
            this.saveOptions = this.GetInstanceSaveOptions(fileFormat.FileFormatType);
            this.SetTo(new EmailAddressCollection(this.GetMailMessage().To));
            this.SetCc(new EmailAddressCollection(this.GetMailMessage().CC));
            this.SetBcc(new EmailAddressCollection(this.GetMailMessage().Bcc));
            // The sender wrapper is created only when the message has one, so From stays null for
            // messages without a sender.
            if (this.GetMailMessage().From != null)
            {
                this.SetFrom(new EmailAddress(this.GetMailMessage().From));
            }
            this.GetMailMessage().IsBodyHtml = false;
        }

        /// <summary>
        /// Gets the attachments.
        /// </summary>
        public EmailAttachmentCollection Attachments
        {
            get
            {
                // Built on first access and then reused, so later reads see the same wrapper
                // objects and any additions or removals made through them.
                if (this.attachments == null)
                {
                    this.attachments = new EmailAttachmentCollection(this, this.GetMailMessage().Attachments);
                }
                return this.attachments;
            }
        }

        /// <summary>
        /// Gets the embedded objects.
        /// </summary>
        public EmailEmbeddedObjectCollection EmbeddedObjects
        {
            get
            {
                if (this.embeddedObjects == null)
                {
                    // Built on first access in the same way; creating the collection scans the
                    // message and its alternate views for linked resources.
                    this.embeddedObjects = new EmailEmbeddedObjectCollection(this);
                }
                return this.embeddedObjects;
            }
        }

        /// <summary>
        /// Gets the email sender.
        /// </summary>
        public EmailAddress From
        {
            get { return this.from; }
        }

        private void SetFrom(EmailAddress value)
        {
            this.from = value;
        }

        /// <summary>
        /// Gets the email receiver.
        /// </summary>
        public EmailAddressCollection To
        {
            get { return this.to; }
        }

        private void SetTo(EmailAddressCollection value)
        {
            this.to = value;
        }

        /// <summary>
        /// Gets the email carbon copy.
        /// </summary>
        public EmailAddressCollection Cc
        {
            get { return this.cc; }
        }

        private void SetCc(EmailAddressCollection value)
        {
            this.cc = value;
        }

        /// <summary>
        /// Gets the email blind carbon copy.
        /// </summary>
        public EmailAddressCollection Bcc
        {
            get { return this.bcc; }
        }

        private void SetBcc(EmailAddressCollection value)
        {
            this.bcc = value;
        }

        /// <summary>
        /// Gets or sets the email subject.
        /// </summary>
        public string Subject
        {
            get { return this.GetMailMessage().Subject; }
            set { this.GetMailMessage().Subject = value; }
        }

        /// <summary>
        /// Gets the email body (without HTML).
        /// </summary>
        public string Body
        {
            get
            {
                string body = this.GetMailMessage().Body;
                // A null body becomes an empty string, so this property never returns null.
                return body == null ? string.Empty : body;
            }
        }

        /// <summary>
        /// Gets the email body (HTML only).
        /// </summary>
        public string HtmlBody
        {
            get
            {
                string body = this.GetMailMessage().HtmlBody;
                return body == null ? string.Empty : body;
            }
        }

        /// <summary>
        /// Gets the type of the body.
        /// </summary>
        public EmailBodyType BodyType
        {
            get
            {
                // HtmlBody already turns null into an empty string, so a message with no HTML body
                // reports PlainText even when its plain body is also empty.
                if (!string.IsNullOrEmpty(this.HtmlBody))
                {
                    return EmailBodyType.Html;
                }
                else
                {
                    return EmailBodyType.PlainText;
                }
            }
        }

        /// <summary>
        /// Gets internal mail message.
        /// </summary>
        /// <returns>Aspose.Email mail message.</returns>
        internal MailMessage GetMailMessage()
        {
            return this.mailMessage;
        }

        private void SetMailMessage(MailMessage value)
        {
            this.mailMessage = value;
        }

        internal override void Save3(string outputFilePath)
        {
            this.Save2(outputFilePath, new EmailSaveOptions());
        }

        internal override void Save2(string outputFilePath, Options.SaveOptions options)
        {
            // Writes with the format-specific Aspose.Email options chosen at construction, so an
            // MSG input is saved as MSG and an OFT input as a template.
            this.GetMailMessage().Save(outputFilePath, this.saveOptions);
        }

        internal override void Save5(Stream outputStream)
        {
            this.Save4(outputStream, new EmailSaveOptions());
        }

        internal override void Save4(Stream outputStream, Options.SaveOptions options)
        {
            this.GetMailMessage().Save(outputStream, this.saveOptions);
        }

        internal override IDocumentInfo GetDocumentInfo()
        {
            try
            {
                // The email is described with a single PageInfo entry.
                List<PageInfo> pageInfos = new List<PageInfo>(1);
                pageInfos.Add(new PageInfo(1));
                return new DocumentInfo(base.GetDocumentInfo(), false, 1, this.GetInstanceFileType(), pageInfos);
            }
            catch
            {
                return DocumentInfo.Empty;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override FileType GetInstanceFileType()
        {
            return EmailFormatHolder.GetFileType(this.fileFormat.FileFormatType);
        }

        internal override void OnPrepare()
        {
            // Example: the subject "Report" becomes TitleFormat filled with "Report" and the
            // EnhancedWatermark text. An empty or null subject is replaced by the
            // EnhancedWatermark text alone.
            this.Subject = string.IsNullOrEmpty(this.Subject) ? InternalResources.EnhancedWatermark : string.Format(InternalResources.TitleFormat, this.Subject, InternalResources.EnhancedWatermark);
        }

        protected override void Dispose(bool disposing)
        {
            // Repeated calls return at once, so the message is disposed at most once.
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                // The message is released only when disposing is true.
                this.GetMailMessage().Dispose();
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        internal override AddWatermarkResult AddWatermark(Watermark watermark, WatermarkOptions options)
        {
            // Emails cannot take a watermark through this path; callers get NotSupportedException.
            throw new NotSupportedException();
        }

        internal override void AddGraphicsPath(PreviewOptions options)
        {
            PreviewOptions opt = options;
            // EmailPreview computes the preview information from the loaded MailMessage.
            new EmailPreview(opt, this.GetMailMessage()).UpdatePreviewInformation();
        }

        private Aspose.Email.SaveOptions GetInstanceSaveOptions(FileFormatType type)
        {
            switch (type)
            {
                case FileFormatType.Eml:
                    return new EmlSaveOptions(MailMessageSaveType.EmlFormat);
                case FileFormatType.Emlx:
                    return new EmlSaveOptions(MailMessageSaveType.EmlxFormat);
                case FileFormatType.Msg:
                case FileFormatType.Oft:
                    // A temporary MapiMessage is built only to read whether the message uses the
                    // Unicode Outlook format. The using block disposes it after the options are
                    // built.
                    using (MapiMessage mapiMessage = MapiMessage.FromMailMessage(this.GetMailMessage()))
                    {
                        MailMessageSaveType saveType = mapiMessage.MessageFormat == OutlookMessageFormat.Unicode ?
                            MailMessageSaveType.OutlookMessageFormatUnicode : MailMessageSaveType.OutlookMessageFormat;
                        // OFT always saves as OutlookTemplateFormat with SaveAsTemplate set. MSG
                        // saves as OutlookMessageFormatUnicode when the MAPI format is Unicode,
                        // and as OutlookMessageFormat otherwise. Both keep dates and signature.
                        return new MsgSaveOptions(type == FileFormatType.Oft ? MailMessageSaveType.OutlookTemplateFormat : saveType)
                        {
                            PreserveOriginalDates = true,
                            PreserveSignature = true,
                            SaveAsTemplate = type == FileFormatType.Oft
                        };
                    }
            }

            // Reached for any type outside the four handled cases; the error is logged with the
            // type before it is thrown.
            UnsupportedFileTypeException exception = new UnsupportedFileTypeException();
            this.GetSettings2().LogError(exception, InternalResources.ErrorLoadingFile, new object[] { type });
            throw exception;
        }

        private Aspose.Email.LoadOptions GetInstanceLoadOptions(FileFormatType type)
        {
            Aspose.Email.LoadOptions loadOptions;
            switch (type)
            {
                case FileFormatType.Eml:
                    // EML loading keeps TNEF attachments.
                    loadOptions = new EmlLoadOptions
                    {
                        PreserveTnefAttachments = true
                    };
                    break;
                case FileFormatType.Emlx:
                    loadOptions = new EmlxLoadOptions();
                    break;
                case FileFormatType.Msg:
                case FileFormatType.Oft:
                    loadOptions = new MsgLoadOptions();
                    break;
                default:
                    UnsupportedFileTypeException exception = new UnsupportedFileTypeException();
                    this.GetSettings2().LogError(exception, InternalResources.ErrorLoadingFile, new object[] { type });
                    throw exception;
            }
            // Applied to every supported format, since unsupported ones have already thrown.
            loadOptions.PreserveEmbeddedMessageFormat = true;
            return loadOptions;
        }
    }
}
