using System.Collections.Generic;
using System.IO;
using Aspose.Email;
using GalnoRas.Conversion.Contracts;

/// <summary>
/// Handler for manipulations with mail message attachments
/// </summary>
internal sealed class AttachmentSource : MailLoadHandler, IDocumentContainerLoadHandler
{
    /// <summary>
    /// Gets all attachments of the message
    /// </summary>
    /// <returns>Returns enumerable files</returns>
    public IEnumerable<FileContent> GetDocuments()
    {
        // Each attachment is saved to its own stream, rewound to the start, so items can be read
        // independently of one another.
        foreach (Attachment attachment in GetWrapped().Attachments)
        {
            MemoryStream ms = new MemoryStream();
            attachment.Save(ms);
            ms.Seek(0, SeekOrigin.Begin);
            yield return new AttachmentContent(attachment.Name, ms);
        }
    }
}
