/*
 * Declares conversions from every type LzmaLoader.CanLoad lists to UUE. WriteOutput extracts the
 * source archive's content into memory, then saves it as a UUE archive into the output stream.
 */
using Aspose.Zip.Uue;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed class UueSaver : CompressionConverterBase<LzmaArchiveConverter2>
{
	public UueSaver(ConversionRequest request) : base(request)
	{
	}

	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<LzmaArchiveConverter2, CompressionConvertOptions>.CreateSourceTargetPairs(LzmaLoader.CanLoad, new FileType[]
	{
		CompressionFileType.Uue
	});

	protected override void WriteOutput(LzmaArchiveConverter2 config, Stream fs, CancellationToken cancellationToken = default(CancellationToken))
	{
		LzmaArchiveConverter2 source = config;
		using (UueArchive uueArchive = DocumentLoader2.CreateUueArchive())
		{
			MemoryStream memoryStream = new MemoryStream();
			try
			{
				source.GetDocument().Extract(memoryStream);
				// Extract leaves the position at the end of the data, so it is rewound before
				// SetSource or the archive would read nothing.
				memoryStream.Position = 0L;
				uueArchive.SetSource(memoryStream);
				uueArchive.Save(fs, null);
			}
			finally
			{
				// The memory stream is disposed only after Save, because the UUE archive reads
				// from it during saving.
				memoryStream.Dispose();
			}
		}
	}
}
