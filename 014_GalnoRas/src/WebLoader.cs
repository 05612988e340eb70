/*
 * A loader factory for HTM, HTML, MHT and MHTML; instances come only from Create, which binds the
 * settings to WebDocumentLoader2.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class WebLoader : ConverterFactoryBase
{
    private WebLoader(ConverterSettings settings)
        : base(settings, typeof(WebDocumentLoader2))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        WebFileType.Htm, WebFileType.Html, WebFileType.Mht, WebFileType.Mhtml
    };

    public static WebLoader Create(ConverterSettings settings)
    {
        return new WebLoader(settings);
    }
}
