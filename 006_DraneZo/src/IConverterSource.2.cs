/*
 * Service with three Convert overloads that send a ConversionInput to a stream factory, a file
 * path or a Stream. Each returns an Outcome of status and input.
 */
using System.IO;

[ExtensionKind(ElementKind.Service)]
internal interface IConverterSource
{
    Outcome<ConversionResult.Status, ConversionInput> Convert(ConversionInput input, IStreamFactory output);
    Outcome<ConversionResult.Status, ConversionInput> Convert(ConversionInput input, string outputPath);
    Outcome<ConversionResult.Status, ConversionInput> Convert(ConversionInput input, Stream output);
}
