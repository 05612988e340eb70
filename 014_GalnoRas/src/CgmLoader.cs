/*
 * Factory that registers CGM as its one loadable type and hands the base class CgmDocumentLoader
 * as its document type. Instances come only from Create because the constructor is private, and
 * each CreateConverter call builds a fresh loader for the given request builder.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Collections.Generic;
using System.IO.Compression;

internal sealed class CgmLoader : ConverterFactoryBase
{
    private CgmLoader(ConverterSettings converterSettings) : base(converterSettings, typeof(CgmDocumentLoader))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        PageDescriptionLanguageFileType.Cgm
    };

    public override IDocument CreateConverter(ConvertRequestBuilder requestBuilder)
    {
        return new CgmDocumentLoader(requestBuilder);
    }

    public static CgmLoader Create(ConverterSettings converterSettings)
    {
        return new CgmLoader(converterSettings);
    }
}
