using System.Collections.Generic;
using System.IO;
using Aspose.Zip.Uue;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Converts an XZ archive to the UUE archive type.
/// </summary>
internal sealed class UueSaveConverter : CompressionConverterBase<XzArchiveDocument>
{
    public UueSaveConverter(ConversionRequest loadSettings) : base(loadSettings)
    {
    }

    /// <summary>
    /// Lists all possible target file types supported for source.
    /// </summary>
    /// <hidden />
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<XzArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(XzConverter2.CanLoad, new FileType[]
        {
            CompressionFileType.Uue
        });

    /// <summary>
    /// Converts the source file to the target UUE format
    /// </summary>
    /// <param name="input">Archive</param>
    /// <param name="output">Output stream to save the converted result</param>
    protected override void WriteOutput(XzArchiveDocument input, Stream output, System.Threading.CancellationToken cancellationToken = default)
    {
        // The archive is taken to hold a single entry, which becomes the sole source of the UUE
        // output.
        XzArchiveDocument archive = input;
        using (UueArchive outputArchive = DocumentLoader2.CreateUueArchive())
        {
            // Reading the only file from archive and writing to memory stream.
            using (MemoryStream stream = new MemoryStream())
            {
                // Extracted into memory first because the UUE archive reads its source from a
                // stream; the whole entry is held in memory at once.
                archive.GetDocument().Extract(stream);
                // Rewind after writing, otherwise the UUE archive would read from the end and
                // encode nothing.
                stream.Position = 0;
                // The buffer must stay open until Save finishes, which is why Save sits inside the
                // same using block.
                outputArchive.SetSource(stream);
                outputArchive.Save(output);
            }
        }
    }
}
