/*
 * Creates converters for MBOX email files. Create is the only way in because the constructor is
 * private, and it binds MboxDocumentLoader as the loader type. CanLoad lists MBOX as the single
 * loadable format.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using static System.String;
using GalnoRas.Conversion.Exceptions;

internal sealed class MboxConverter : ConverterFactoryBase
{
    private MboxConverter(ConverterSettings settings)
        : base(settings, typeof(MboxDocumentLoader))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new[] { EmailFileType.Mbox };

    public static MboxConverter Create(ConverterSettings settings)
    {
        return new MboxConverter(settings);
    }
}
