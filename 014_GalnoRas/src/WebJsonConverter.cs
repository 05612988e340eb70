/*
 * Factory for JSON web documents whose CanLoad lists only Json. Instances come from Create, since
 * the constructor is private. CreateConverter builds a StreamDocumentLoader for each request.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;

internal sealed class WebJsonConverter : ConverterFactoryBase
{
    private WebJsonConverter(ConverterSettings settings) : base(settings, typeof(StreamDocumentLoader))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
                                                           {
                                                               WebFileType.Json
                                                           };

    public override IDocument CreateConverter(ConvertRequestBuilder request)
    {
        // The request gets new WebLoadOptions with Format set to Json before the loader is built,
        // so each loader this factory creates is told to read JSON.
        return new StreamDocumentLoader(request.WithLoadOptions(new WebLoadOptions { Format = WebFileType.Json }));
    }

    public static WebJsonConverter Create(ConverterSettings settings)
    {
        return new WebJsonConverter(settings);
    }
}
