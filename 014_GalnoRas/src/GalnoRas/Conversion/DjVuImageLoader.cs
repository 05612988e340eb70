/*
 * Factory tying DjVu loading to the DjvuDocumentLoader type. Instances are created only through
 * Create, and CanLoad lists DjVu as the only loadable type.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion
{
    internal sealed class DjVuImageLoader : ConverterFactoryBase
    {
        private DjVuImageLoader(ConverterSettings a) : base(a, typeof(DjvuDocumentLoader))
        {
        }

        public static readonly IEnumerable<FileType> CanLoad = new[] { ImageFileType.DjVu };

        public static DjVuImageLoader Create(ConverterSettings a)
        {
            return new DjVuImageLoader(a);
        }
    }
}
