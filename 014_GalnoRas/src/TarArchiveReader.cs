/*
 * Lazily extracts every non-directory tar entry into its own rewound MemoryStream and yields it
 * with the entry's name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Zip.Tar;

internal sealed class TarArchiveReader : ArchiveReaderBase<TarArchive>, ExtractableSource, IExportable, IReadableSource, IDisposable, DisposableSource, ConvertibleSource
{
	public IEnumerable<ArchiveItem> ExtractItems()
	{
		foreach (TarEntry tarEntry in GetContainer().Entries)
		{
			if (tarEntry.IsDirectory)
			{
				continue;
			}
			// A fresh stream per entry is handed to the consumer and is not disposed here.
			MemoryStream memoryStream = new MemoryStream();
			tarEntry.Extract(memoryStream);
			memoryStream.Seek(0L, SeekOrigin.Begin);
			yield return new ExtractedFile(tarEntry.Name, memoryStream);
		}
	}
}
