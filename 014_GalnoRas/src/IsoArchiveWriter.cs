/*
 * Writes an ISO image by copying every entry of a loaded CAB archive into a new IsoArchive and
 * saving it to the output stream. The ISO archive is disposed even if extraction or saving throws.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
internal sealed class IsoArchiveWriter : CompressionConverterBase<CabArchiveSource>
{
    public IsoArchiveWriter(ConversionRequest request) : base(request)
    {
    }
    /// <summary>
    /// Pairs every type in IsoLoadFormats.CanLoad with the single target Iso.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<CabArchiveSource, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(IsoLoadFormats.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.CompressionFileType.Iso
    });
    protected override void WriteOutput(CabArchiveSource source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default)
    {
        Aspose.Zip.Iso.IsoArchive isoArchive = DocumentLoader2.CreateIsoArchive();
        try
        {
            foreach (Aspose.Zip.Cab.CabEntry entry in source.GetDocument().Entries)
            {
                // Cancellation is checked once per entry, before that entry's data is extracted.
                cancellationToken.ThrowIfCancellationRequested();
                // Each entry's bytes are buffered whole in memory before being added under the
                // entry's original name.
                System.IO.MemoryStream entryStream = new System.IO.MemoryStream();
                entry.Extract(entryStream);
                isoArchive.CreateEntry(entry.Name, entryStream);
            }
            // Saving happens once, after all entries have been added, with null save options.
            isoArchive.Save(output, null);
        }
        finally
        {
            if (isoArchive != null)
            {
                isoArchive.Dispose();
            }
        }
    }
}
