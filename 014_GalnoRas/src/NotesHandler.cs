/*
 * Enumerates the messages of a Notes storage file and saves each one with the Emlx save type into
 * its own rewound MemoryStream. Each entry is yielded under the message subject, one message per
 * MoveNext.
 */
using System.Runtime.Versioning;
using Aspose.Email;
using Aspose.Email.Storage.Nsf;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Notes messages loader.
/// </summary>
internal sealed partial class NotesHandler : ArchiveWrapper<NotesStorageFacility>, IEntryEnumerable
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        using (var enumerator = this.Source().EnumerateMessages().GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var message = enumerator.Current;
                Stream stream = new MemoryStream();
                // The message is serialized fully before yielding, so the consumer gets a
                // complete, seekable stream.
                message.Save(stream, new EmlSaveOptions(Aspose.Email.MailMessageSaveType.EmlxFormat));
                stream.Seek(0L, SeekOrigin.Begin);
                yield return new EntryStream(message.Subject, stream);
            }
        }
    }
}
