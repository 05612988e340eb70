/*
 * Repackages the entries of a CabArchiveSource as tar entries. The archive is then saved by
 * TarArchiveSaveExtensions, which also receives the convert options for the plain tar and
 * compressed targets listed. Each entry is extracted into its own memory buffer and added under
 * its original name. The tar archive is disposed even when extraction, cancellation or saving
 * fails.
 */
using Aspose.Zip.Tar;
using System.IO;
using Aspose.Zip.Cab;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.Threading;


#nullable enable
internal sealed class TarConverter2 : CompressionConverterBase<CabArchiveSource>
{
	public TarConverter2(ConversionRequest settings)
		: base(settings)
	{
	}

	/// <summary>
	/// The sources are the types IsoLoadFormats can load, while the targets are tar and its bz2,
	/// gz, gzip, lz, xz and Z forms.
	/// </summary>
	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(IsoLoadFormats.CanLoad, new FileType[7]
	{
		CompressionFileType.Tar,
		CompressionFileType.Bz2,
		CompressionFileType.Gz,
		CompressionFileType.Gzip,
		CompressionFileType.Lz,
		CompressionFileType.Xz,
		CompressionFileType.Z
	});

	protected override void WriteOutput(CabArchiveSource file, Stream output, CancellationToken cancellationToken = default(CancellationToken))
	{
		CabArchiveSource obj = file;
		TarArchive val = DocumentLoader2.CreateTarArchive();
		try
		{
			foreach (CabEntry entry in obj.GetDocument().Entries)
			{
				// Cancellation is checked once before each entry, so a cancelled request stops
				// between entries and never in the middle of an extract.
				cancellationToken.ThrowIfCancellationRequested();
				MemoryStream val2 = new MemoryStream();
				// The buffer is rewound after the extract so the tar entry reads it from the start.
				entry.Extract(val2);
				val2.Position = 0;
				val.CreateEntry(entry.Name, val2, null);
			}

			// Saving happens only after every entry has been added, so a cancellation during the
			// loop never produces partial output.
			TarArchiveSaveExtensions.SaveTarArchive(val, GetConvertOptions(), output);
		}
		finally
		{
			if (val != null)
			{
				val.Dispose();
			}
		}
	}
}
