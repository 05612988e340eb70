/*
 * Email search over the embedded objects of an EmailContent. It reports EmbeddedImages as its
 * searchable kind, takes its candidates from content.EmbeddedObjects, and wraps each one as an
 * EmailEmbeddedImagePossibleWatermark.
 */
using GalnoRas.Watermark.Contents.Email;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.Watermarks;

internal sealed class EmbeddedImageSearch : EmailSearchBase
{
    protected override EmailSearchableObjects GetSearchableObjects()
    {
        return EmailSearchableObjects.EmbeddedImages;
    }

    protected override IPageList<EmailAttachmentBase> GetAttachments(EmailContent content)
    {
        return content.EmbeddedObjects;
    }

    protected override PossibleWatermark GetAttachmentWatermark(EmailContent content, EmailAttachmentBase attachment)
    {
        // The cast throws InvalidCastException if an item in the list is an EmailAttachmentBase of
        // any type other than EmailEmbeddedObject.
        return new EmailEmbeddedImagePossibleWatermark(content, (EmailEmbeddedObject)attachment);
    }
}
