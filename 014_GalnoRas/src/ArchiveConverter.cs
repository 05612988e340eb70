/*
 * Repackages a document read with the Aspose.Zip 7z API as a zip archive. WriteOutput walks the
 * source entries in order: files have their bytes copied into a memory buffer and added under the
 * same name, and directories become empty entries whose name gets a suffix. The zip is saved to
 * the output stream only after every entry has been added. A non-empty password in the convert
 * options applies traditional zip encryption through the entry settings shared by all entries.
 */
using System.IO;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Threading;
using Aspose.Zip;
using Aspose.Zip.Saving;
using Aspose.Zip.SevenZip;


#nullable enable
internal sealed class ArchiveConverter : CompressionConverterBase<SevenZipDocument>
{
	public ArchiveConverter(ConversionRequest settings)
		: base(settings)
	{
	}

	public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(SevenZipLoader.CanLoad, new FileType[1] { CompressionFileType.Zip });

	protected override void WriteOutput(SevenZipDocument file, Stream output, CancellationToken cancellationToken = default(CancellationToken))
	{
		SevenZipDocument obj = file;
		CompressionConvertOptions convertOptions = GetConvertOptions();
		TraditionalEncryptionSettings? val = null;
		// A null or empty password leaves the encryption settings null, so the archive is written
		// unencrypted.
		if (!string.IsNullOrEmpty(convertOptions.Password))
		{
			val = new TraditionalEncryptionSettings(convertOptions.Password);
		}

		ArchiveEntrySettings val2 = new ArchiveEntrySettings(null, val);
		Archive val3 = DocumentLoader2.CreateZipArchive(val2);
		try
		{
			foreach (SevenZipArchiveEntry entry in obj.GetDocument().Entries)
			{
				if (!entry.IsDirectory)
				{
					Stream stream = entry.Open(null);
					try
					{
						// The bytes are copied out before the finally block disposes the entry
						// stream, so the zip entry no longer depends on that stream.
						MemoryStream val4 = new MemoryStream(ReadAllBytes(stream));
						val3.CreateEntry(entry.Name, val4, null);
					}
					finally
					{
						if (stream != null)
						{
							stream.Dispose();
						}
					}
				}
				else
				{
					// The suffix comes from a resource string. The entry content is Stream.Null,
					// so the directory is recorded with no data.
					string name = entry.Name + string.Format("{0}", ResourceStrings.dgc(1061117492));
					Stream stream2 = Stream.Null;
					val3.CreateEntry(name, stream2, null);
				}
			}

			// The finally block disposes the archive whether Save succeeds or an entry fails part
			// way through.
			val3.Save(output, null);
		}
		finally
		{
			if (val3 != null)
			{
				val3.Dispose();
			}
		}
	}
}
