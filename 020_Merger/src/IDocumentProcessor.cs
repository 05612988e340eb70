using GalnoRas.Merger;
using System.IO;

/// <summary>
/// Represents processor of documents
/// </summary>
internal interface IDocumentProcessor
{
    /// <summary>
    /// Processes given stream by range options
    /// </summary>
    /// <param name="stream">Input stream</param>
    /// <param name="options">Range options</param>
    /// <returns>Result stream</returns>
    Stream Process(Stream stream, RangeOptions options);
}
