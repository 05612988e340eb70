/*
 * Exposes each attachment of a loaded mail message as a named, rewound in-memory stream. The
 * enumerator fixes each attachment's file name from its media type. It either converts the content
 * through DocumentLoader2 or copies the bytes unchanged. The inner attachment enumerator opens on
 * the first MoveNext and is released when it runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Aspose.Email;

internal sealed partial class EmailDocumentLoader : EmailDocumentBase<MailMessage>, IArchiveDocument
{
	private sealed partial class AttachmentEnumerator : IEnumerable<ArchiveEntry2>, IEnumerable, IEnumerator<ArchiveEntry2>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public AttachmentEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			// completed is left false only when an exception escapes, so the finally block
			// disposes this enumerator on that path.
			bool completed = false;
			try
			{
				switch (state)
				{
					case 0:
						state = -1;
						AttachmentCollection attachments;
						try
						{
							// If reading the attachments throws, the exception is swallowed and
							// the sequence is empty.
							attachments = owner.GetDocument().Attachments;
						}
						catch
						{
							completed = true;
							return false;
						}
						attachmentEnumerator = attachments.GetEnumerator();
						state = -3;
						break;
					case 1:
						state = -3;
						break;
					default:
						completed = true;
						return false;
				}

				if (attachmentEnumerator.MoveNext())
				{
					Attachment attachment = attachmentEnumerator.Current;
					MemoryStream stream = new MemoryStream();
					string name = attachment.Name;
					// The extension comes from the media type; for the two resource-string values
					// checked here, it is replaced by a resource-string prefix joined to the
					// extension reported by the owner's GetPageCount2().
					string extension = TextMappings.TranslateName(attachment.ContentType.MediaType);
					if (extension == ResourceStrings.Get(1061120329) || extension == ResourceStrings.Get(1061120370))
					{
						extension = string.Concat(ResourceStrings.Get(1061111942), ((LoadedDocument<MailMessage>)owner).GetPageCount2().Extension);
					}
					// The name is extended only when it does not already end with the extension,
					// compared without case, so a name that already ends with ".X" keeps its form.
					if (!name.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
					{
						name = string.Concat(name, extension);
					}
					// This test reads extension after any replacement above, and on a match the
					// content is loaded with EmlLoadOptions and saved as EML rather than copied.
					if (extension == ResourceStrings.Get(1061120370))
					{
						DocumentLoader2.LoadCadWithOptions(attachment.ContentStream, new EmlLoadOptions()).Save(stream, SaveOptions.DefaultEml);
					}
					else
					{
						attachment.ContentStream.CopyTo(stream, StreamUtilities.GetBufferSize(attachment.ContentStream));
					}
					// Rewinding puts the consumer at the first byte of the stream that was just
					// written.
					stream.Seek(0L, SeekOrigin.Begin);
					current = new NamedStream(name, stream);
					state = 1;
					completed = true;
					return true;
				}

				DisposeAttachmentEnumerator();
				attachmentEnumerator = null;
				completed = true;
				return false;
			}
			finally
			{
				if (!completed)
				{
					((IDisposable)this).Dispose();
				}
			}
		}
	}
}
