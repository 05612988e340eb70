using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// A factory to create Xps converter.
/// </summary>
internal sealed class XpsLoader : ConverterFactoryBase
{
    private XpsLoader(ConverterSettings settings) : base(settings, typeof(XpsDocumentLoader)) { }

    /// <summary>
    /// An xps document can be converted.
    /// </summary>
    public static readonly IEnumerable<FileType> CanLoad = new[]
    {
        PageDescriptionLanguageFileType.Xps,
        PageDescriptionLanguageFileType.Oxps
    };

    public override IDocument CreateConverter(ConvertRequestBuilder builder)
    {
        return new XpsDocumentLoader(builder);
    }

    public static XpsLoader Create(ConverterSettings settings)
    {
        return new XpsLoader(settings);
    }
}
