using System.IO;

/// <summary>
/// Represents exporter of streams
/// </summary>
internal interface ExporterBase
{
    /// <summary>
    /// Formats stream with add password parameters
    /// </summary>
    /// <param name="stream">Input stream</param>
    /// <param name="parameters">Add password parameters</param>
    /// <returns>Result stream</returns>
    Stream FormatStream(Stream stream, AddPasswordParameters parameters);

    /// <summary>
    /// Formats stream with labeled source
    /// </summary>
    /// <param name="stream">Input stream</param>
    /// <param name="source">Labeled source</param>
    /// <returns>Result stream</returns>
    Stream FormatStream(Stream stream, LabeledSource source);

    /// <summary>
    /// Formats stream with decrypt options
    /// </summary>
    /// <param name="stream">Input stream</param>
    /// <param name="options">Decrypt options</param>
    /// <returns>Result stream</returns>
    Stream FormatStream(Stream stream, IDecryptOptions options);

    /// <summary>
    /// Checks if the format is supported
    /// </summary>
    /// <param name="stream">Input stream</param>
    /// <param name="format">File format</param>
    /// <returns>True if supported</returns>
    bool IsFormatSupported(Stream stream, FileFormat2 format);
}
