/*
 * Callback type that returns a stream for the given page number.
 */
using System.IO;

namespace GalnoRas.Conversion.Contracts;

public delegate Stream SavePageStream(int pageNumber);
