/*
 * Callback type that takes no arguments and returns a stream.
 */
using System.IO;

namespace GalnoRas.Conversion.Contracts;

public delegate Stream SaveDocumentStream();
