/*
 * Recompresses an archive source as Zstandard. The source is extracted into a memory buffer, which
 * becomes the archive's input, and the archive is then saved to the output stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Zstandard;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ZstdConverter : CompressionConverterBase<LzmaArchiveConverter2>
{
  public ZstdConverter(ConversionRequest request) : base(request)
  {
  }
  public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<LzmaArchiveConverter2, CompressionConvertOptions>.CreateSourceTargetPairs(LzmaLoader.CanLoad, new FileType[] { CompressionFileType.Zst });
  protected override void WriteOutput(LzmaArchiveConverter2 source, Stream output, CancellationToken cancellationToken = default)
  {
    LzmaArchiveConverter2 archiveSource = source;
    using (ZstandardArchive archive = DocumentLoader2.CreateZstandardArchive())
    {
      var buffer = new MemoryStream();
      try
      {
        archiveSource.GetDocument().Extract(buffer);
        // Rewinding is needed so the archive reads the extracted data from its start. The buffer
        // is disposed only after Save has consumed it.
        buffer.Position = 0L;
        archive.SetSource(buffer);
        archive.Save(output, null);
        return;
      }
      finally
      {
        buffer.Dispose();
      }
    }
  }
}
