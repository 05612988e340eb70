/*
 * Creates the loader for NSF database sources. It passes the settings and NsfMessageExporter to
 * the factory base class, and CanLoad names Nsf as its only source type.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class NsfLoader : ConverterFactoryBase
{
    private NsfLoader(ConverterSettings settings) : base(settings, typeof(NsfMessageExporter))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = [DatabaseFileType.Nsf];

    public static NsfLoader Create(ConverterSettings settings)
    {
        return new NsfLoader(settings);
    }
}
