using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion.Contracts;

/// <summary>
/// Chooses options per source document; returning null leaves that document without explicit
/// options.
/// </summary>
public delegate ConvertOptions? ConvertOptionsProvider(string sourceDocumentName, FileType sourceType);
