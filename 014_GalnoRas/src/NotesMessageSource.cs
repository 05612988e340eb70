using System.Collections.Generic;
using System.IO;
using Aspose.Email;
using Aspose.Email.Storage.Nsf;
using GalnoRas.Conversion.Contracts;

/// <summary>
/// Handler for manipulations with Notes storage documents
/// </summary>
internal sealed class NotesMessageSource : LoadHandler<NotesStorageFacility>, IDocumentContainerLoadHandler
{
    /// <summary>
    /// Gets all messages of the storage
    /// </summary>
    /// <returns>Returns enumerable files</returns>
    public IEnumerable<FileContent> GetDocuments()
    {
        // Every message is saved as Emlx to a fresh stream and rewound before it is handed out.
        // Enumeration is lazy, one message per requested item.
        foreach (MailMessage mail in GetWrapped().EnumerateMessages())
        {
            Stream stream = new MemoryStream();
            mail.Save(stream, new EmlSaveOptions(MailMessageSaveType.EmlxFormat));
            stream.Seek(0, SeekOrigin.Begin);
            yield return new MessageContent(mail.Subject, stream);
        }
    }
}
