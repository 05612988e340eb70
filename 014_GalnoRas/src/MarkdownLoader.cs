/*
 * A factory for Markdown documents that can load only the Md type; its private constructor leaves
 * Create as the only way to build one.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class MarkdownLoader : ConverterFactoryBase
{
    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        WordProcessingFileType.Md
    };

    private MarkdownLoader(ConverterSettings settings)
        : base(settings, typeof(MarkdownDocument))
    {
    }

    public override IDocument CreateConverter(ConvertRequestBuilder request)
    {
        // Only wraps the request; no loading is started here.
        return new MarkdownDocument(request);
    }

    public static MarkdownLoader Create(ConverterSettings settings) => new MarkdownLoader(settings);
}
