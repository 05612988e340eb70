using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Represents base converter for compression file types
/// </summary>
internal abstract class CompressionConverterBase<TDocument> : ConverterBase<TDocument, CompressionConvertOptions>
    where TDocument : IDocument
{
    /// <summary>
    /// Initializes new instance of <see cref="CompressionConverterBase{TDocument}"/> class
    /// </summary>
    protected CompressionConverterBase(ConversionRequest request)
        : base(request)
    {
    }
}
