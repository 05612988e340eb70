/*
 * Re-compresses an Lzip source as Xz. The whole decompressed payload is extracted into a memory
 * stream, rewound, and set as the source of a new XZ archive, which is then saved to the output.
 */
using Aspose.Zip.Xz;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class XzCompressionConverter2 : CompressionConverterBase<LzipDocument>
{
    public XzCompressionConverter2(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Sources are whatever LzipLoader.CanLoad lists, and the only target is Xz.
    /// </summary>
    public static readonly global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<LzipDocument, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(LzipLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[] { GalnoRas.Conversion.FileTypes.CompressionFileType.Xz });
    protected override void WriteOutput(LzipDocument source, global::System.IO.Stream output, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
    {
        LzipDocument lzipDocument = source;
        // The archive is saved before the using block disposes it, and the finally block releases
        // the extracted stream whether extraction or saving succeeds or fails.
        using (Aspose.Zip.Xz.XzArchive xzArchive = DocumentLoader2.CreateXzArchive())
        {
            System.IO.MemoryStream extracted = new System.IO.MemoryStream();
            try
            {
                lzipDocument.GetDocument().Extract((System.IO.Stream)extracted);
                ((System.IO.Stream)extracted).Position = 0L;
                xzArchive.SetSource((System.IO.Stream)extracted);
                xzArchive.Save(output);
                return;
            }
            finally
            {
                ((System.IDisposable)extracted).Dispose();
            }
        }
    }
}
