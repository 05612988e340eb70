using GalnoRas.Merger.Domain;
using GalnoRas.Merger.Domain.Options;
using System.IO;

/// <summary>
/// Represents detector of supported file types
/// </summary>
internal interface IFileTypeDetector
{
    /// <summary>
    /// Detects the file type
    /// </summary>
    /// <param name="stream">Input stream</param>
    /// <param name="options">Load options</param>
    /// <returns>Identified file type</returns>
    FileType DetectType(Stream stream, ILoadOptions options);
}
