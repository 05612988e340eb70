/*
 * Exposes a Zstandard archive as one entry with an empty name by decompressing its whole content
 * into memory when enumerated.
 */
using System.Collections.Generic;
using System.IO;
using Aspose.Zip.Zstandard;

internal sealed class ZstandardArchiveHandler : ArchiveHandlerBase<ZstandardArchive>, IArchiveReader, IArchiveWriter, IExtractable
{
	internal IEnumerable<ArchiveEntry> GetEntries()
	{
		MemoryStream outputStream = new MemoryStream();
		GetArchive().Extract(outputStream);
		// Extract leaves the position at the end, so it is rewound so that readers of the entry
		// start at the first byte.
		outputStream.Position = 0;
		yield return new NamedStream(string.Empty, outputStream);
	}
}
