/*
 * Declares two loader factories, one for the Iso type and one for the Cpio type. Each passes its
 * settings and the document type it loads to ConverterFactoryBase, and lists its single loadable
 * type in CanLoad. Each can be built only through its static Create method, because its
 * constructor is private.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

#region Conversion groups

internal sealed class IsoLoaderFactory : ConverterFactoryBase
{
    private IsoLoaderFactory(ConverterSettings settings) : base(settings, typeof(IsoArchiveDocument)) { }
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { CompressionFileType.Iso };
    public static IsoLoaderFactory Create(ConverterSettings settings) => new IsoLoaderFactory(settings);
}

internal sealed class CpioLoaderFactory : ConverterFactoryBase
{
    private CpioLoaderFactory(ConverterSettings settings) : base(settings, typeof(CpioArchiveSource)) { }
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { CompressionFileType.Cpio };
    public static CpioLoaderFactory Create(ConverterSettings settings) => new CpioLoaderFactory(settings);
}

#endregion Conversion groups
