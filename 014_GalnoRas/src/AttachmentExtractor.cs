/*
 * Lazily turns each mail attachment into a named in-memory stream, appending an extension derived
 * from its media type and re-saving some content as EML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email;

internal sealed class AttachmentExtractor : AttachmentSourceBase, ExtractableSource
{
	public IEnumerable<ArchiveItem> ExtractItems()
	{
		AttachmentCollection attachments;
		// Kept outside the loop since C# forbids yield return inside try-catch; any failure yields
		// an empty sequence.
		try
		{
			attachments = GetContainer().Attachments;
		}
		catch
		{
			yield break;
		}
		foreach (Attachment attachment in attachments)
		{
			MemoryStream memoryStream = new MemoryStream();
			string text = attachment.Name;
			string text2 = MediaTypeResolver.GetExtension(attachment.ContentType.MediaType);
			if (text2 == StringTable.Get(-1638200697) || text2 == StringTable.Get(-1638200644))
			{
				text2 = StringTable.Get(-1638192312) + ((ArchiveReaderBase<MailMessage>)this).GetFileType().Extension;
			}
			// Appended only when missing, ignoring case: with ".pdf", "a" becomes "a.pdf" but
			// "A.PDF" stays.
			if (!text.EndsWith(text2, StringComparison.OrdinalIgnoreCase))
			{
				text += text2;
			}
			if (text2 == StringTable.Get(-1638200644))
			{
				MessageLoader.Load(attachment.ContentStream, new EmlLoadOptions()).Save(memoryStream, SaveOptions.DefaultEml);
			}
			else
			{
				attachment.ContentStream.CopyTo(memoryStream, StreamLengthResolver.GetBufferSize(attachment.ContentStream));
			}
			// Rewound so readers start at byte zero.
			memoryStream.Seek(0L, SeekOrigin.Begin);
			yield return new NamedStreamItem(text, memoryStream);
		}
	}
}
