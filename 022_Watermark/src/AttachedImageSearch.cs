/*
 * Email search over the attachments of an EmailContent. It reports AttachedImages as its
 * searchable kind, takes its candidates from content.Attachments, and wraps each one as an
 * EmailAttachedImagePossibleWatermark.
 */
using GalnoRas.Watermark.Contents.Email;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.Watermarks;

internal sealed class AttachedImageSearch : EmailSearchBase
{
    protected override EmailSearchableObjects GetSearchableObjects()
    {
        return EmailSearchableObjects.AttachedImages;
    }

    protected override IPageList<EmailAttachmentBase> GetAttachments(EmailContent content)
    {
        return content.Attachments;
    }

    protected override PossibleWatermark GetAttachmentWatermark(EmailContent content, EmailAttachmentBase attachment)
    {
        // The cast throws InvalidCastException if an item in the list is an EmailAttachmentBase of
        // any type other than EmailAttachment.
        return new EmailAttachedImagePossibleWatermark(content, (EmailAttachment)attachment);
    }
}
