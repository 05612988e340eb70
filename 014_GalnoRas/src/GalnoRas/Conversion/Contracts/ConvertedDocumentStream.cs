/*
 * Callback type that receives a stream together with its source file name.
 */
using System.IO;

namespace GalnoRas.Conversion.Contracts;

public delegate void ConvertedDocumentStream(Stream stream, string sourceFileName);
