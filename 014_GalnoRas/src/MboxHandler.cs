/*
 * Reads mbox messages one at a time until the reader returns null. Each message is saved with the
 * Emlx save type into a rewound MemoryStream and yielded under its subject, so only one message is
 * read ahead of the consumer.
 */
using System.Runtime.Versioning;
using Aspose.Email;
using Aspose.Email.Storage.Mbox;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Represents mbox files loader
/// </summary>
internal sealed partial class MboxHandler : ArchiveWrapper<MboxrdStorageReader>, IEntryEnumerable
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        var message = this.Source().ReadNextMessage();
        while (message != null)
        {
            Stream stream = new MemoryStream();
            message.Save(stream, new EmlSaveOptions(Aspose.Email.MailMessageSaveType.EmlxFormat));
            stream.Seek(0L, SeekOrigin.Begin);
            // Subjects can repeat or be empty, so entry names are not guaranteed to be unique.
            yield return new EntryStream(message.Subject, stream);
            // The next message is fetched only after the consumer resumes, which keeps reading
            // lazy.
            message = this.Source().ReadNextMessage();
        }
    }
}
