/*
 * Callback type that receives a single stream and returns nothing.
 */
using System.IO;

namespace GalnoRas.Conversion.Contracts;

public delegate void CompressedDocumentStream(Stream stream);
