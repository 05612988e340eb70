using System.Collections.Generic;

namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    /// <summary>
    /// Document conversion through the communication server (convert, extract, combine), as a
    /// document converter script receives it.
    /// </summary>
    public interface IDocumentConverter
    {
        ConversionResult Convert(out List<Attachment> output, Attachment input, string destinationName);
        ConversionResult Convert(out List<Attachment> output, List<Attachment> input, string destinationName);
        ConversionResult Convert(out List<Attachment> output, Attachment input, DocumentConversionOptions converstionOptions);
        ConversionResult Convert(out List<Attachment> output, List<Attachment> input, DocumentConversionOptions converstionOptions);
        ConversionResult Extract(out List<Attachment> output, Attachment input, DocumentExtractOptions options);
        ConversionResult CombineBinaries(out Attachment output, List<Attachment> input, DocumentCombineOptions options);
        ConversionResult CombineBodyWithAttachments(out List<Attachment> output, Attachment body, List<Attachment> input, DocumentCombineOptions options, bool appendBodyFirst);
        ConversionResult GetConversionOptionsFromDestination(out DocumentConversionOptions conversionOptions, string destinationName);
    }
}
