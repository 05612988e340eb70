/*
 * Converter that repackages the content of a loaded archive document as a Z archive. Z is the only
 * declared target.
 */
using System.Collections.Generic;
using System.IO;
using Aspose.Zip.Z;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion
{
    internal sealed class ZCompressionConverter : CompressionConverterBase<UueArchiveSource>
    {
        public ZCompressionConverter(ConversionRequest a) : base(a)
        {
        }

        public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(DjVuSource.CanLoad, new FileType[] { CompressionFileType.Z });

        /// <summary>
        /// The content is extracted into memory and rewound, because Extract leaves the position at
        /// the end. Save runs inside both using blocks, since the archive reads from the memory
        /// stream that is disposed right after.
        /// </summary>
        protected override void WriteOutput(UueArchiveSource a,System.IO.Stream b, System.Threading.CancellationToken c = default(System.Threading.CancellationToken))
        {
            UueArchiveSource source = a;
            using (ZArchive archive = DocumentLoader2.CreateZArchive())
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    source.GetDocument().Extract(memoryStream);
                    memoryStream.Position = 0;
                    archive.SetSource(memoryStream);
                    archive.Save(b, null);
                }
            }
        }
    }
}
