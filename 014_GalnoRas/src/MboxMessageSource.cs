using Aspose.Email;
using Aspose.Email.Storage.Mbox;
using GalnoRas.Conversion.Contracts;

/// <summary>
/// Handler for manipulations with Mbox documents
/// </summary>
internal sealed class MboxMessageSource : LoadHandler<MboxrdStorageReader>, IDocumentContainerLoadHandler
{
    /// <summary>
    /// Gets all conteiner documents
    /// </summary>
    /// <returns>Returns enumerable files</returns>
    public System.Collections.Generic.IEnumerable<FileContent> GetDocuments()
    {
        MailMessage mail;
        // Messages are read one at a time until the reader returns null, and the next message is
        // read only when the caller asks for the next item.
        while (null != (mail = GetWrapped().ReadNextMessage()))
        {
            System.IO.Stream stream = new System.IO.MemoryStream();
            mail.Save(stream, new EmlSaveOptions(MailMessageSaveType.EmlxFormat));
            // The stream is rewound so the consumer reads the saved message from its first byte.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            yield return new MessageContent(mail.Subject, stream);
        }
    }
}
