/*
 * Factory that registers no loadable types and wraps any request it is given in a
 * StreamDocumentHolder. Instances come only from CreateDefault, which supplies fresh default
 * converter settings.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class EmptyFormatLoader : ConverterFactoryBase
{
    private EmptyFormatLoader()
        : base(new ConverterSettings(), typeof(StreamDocumentHolder))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
    };

    public override IDocument CreateConverter(ConvertRequestBuilder request)
    {
        return new StreamDocumentHolder(request);
    }

    public static EmptyFormatLoader CreateDefault()
    {
        return new EmptyFormatLoader();
    }
}
