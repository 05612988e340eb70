/*
 * Copies each mail attachment into its own rewound MemoryStream and yields it under the
 * attachment's name. The copying happens lazily, one attachment per MoveNext.
 */
using System.Runtime.Versioning;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Mail message attachments loader.
/// </summary>
internal sealed partial class AttachmentHandler : MessageSourceBase, IEntryEnumerable
{
    public IEnumerable<ConvertibleEntry> GetEntries()
    {
        using (var enumerator = this.Source().Attachments.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var attachment = enumerator.Current;
                var memoryStream = new MemoryStream();
                attachment.Save(memoryStream);
                // Save leaves the position at the end; rewinding lets the consumer read the
                // attachment from its first byte.
                memoryStream.Seek(0L, SeekOrigin.Begin);
                yield return new AttachmentStream(attachment.Name, memoryStream);
            }
        }
    }
}
