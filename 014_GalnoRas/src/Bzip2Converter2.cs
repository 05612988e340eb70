/*
 * Recompresses a ZstandardArchiveSource as bzip2. The source's content is extracted into a memory
 * buffer, rewound, set as the bzip2 archive's source and saved to the output, and the buffer is
 * disposed afterwards even if saving fails.
 */
using System.IO;
using Aspose.Zip.Bzip2;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Threading;


#nullable enable
internal sealed class Bzip2Converter2 : CompressionConverterBase<ZstandardArchiveSource>
{
	public Bzip2Converter2(ConversionRequest settings)
		: base(settings)
	{
	}

	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(ZstLoader.CanLoad, new FileType[1] { CompressionFileType.Bz2 });

	protected override void WriteOutput(ZstandardArchiveSource file, Stream output, CancellationToken cancellationToken = default(CancellationToken))
	{
		ZstandardArchiveSource obj = file;
		using Bzip2Archive val = DocumentLoader2.CreateBzip2Archive();
		MemoryStream val2 = new MemoryStream();
		try
		{
			obj.GetDocument().Extract(val2);
			// Extract leaves the position at the end of the buffer, so without rewinding the bzip2
			// archive would start reading past the data.
			val2.Position = 0L;
			val.SetSource(val2);
			val.Save(output);
		}
		finally
		{
			if (val2 != null)
			{
				val2.Dispose();
			}
		}
	}
}
