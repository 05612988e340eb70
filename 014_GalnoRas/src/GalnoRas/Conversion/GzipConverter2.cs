/*
 * Converter that repackages the content of a loaded archive document as a gzip archive. Gz and
 * Gzip are the only declared targets.
 */
using System.Collections.Generic;
using System.IO;
using Aspose.Zip.Gzip;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion
{
    internal sealed class GzipConverter2 : CompressionConverterBase<LzmaArchiveConverter2>
    {
        public GzipConverter2(ConversionRequest a) : base(a)
        {
        }

        public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(LzmaLoader.CanLoad, new FileType[] { CompressionFileType.Gz, CompressionFileType.Gzip });

        /// <summary>
        /// The whole extracted content is buffered in memory first. Rewinding is needed because
        /// Extract leaves the position at the end, and without it the gzip source would read
        /// nothing. Save runs inside both using blocks because the archive reads from the memory
        /// stream that is disposed right after.
        /// </summary>
        protected override void WriteOutput(LzmaArchiveConverter2 a,System.IO.Stream b, System.Threading.CancellationToken c = default(System.Threading.CancellationToken))
        {
            LzmaArchiveConverter2 source = a;
            using (GzipArchive splitArchive = DocumentLoader2.CreateGzipArchive())
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    source.GetDocument().Extract(memoryStream);
                    memoryStream.Position = 0;
                    splitArchive.SetSource(memoryStream);
                    splitArchive.Save(b);
                }
            }
        }
    }
}
