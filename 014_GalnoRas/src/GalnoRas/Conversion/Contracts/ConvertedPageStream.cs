/*
 * Callback type that receives a page number, that page's stream and the source file name.
 */
using System.IO;

namespace GalnoRas.Conversion.Contracts;

public delegate void ConvertedPageStream(int pageNumber, Stream stream, string sourceFileName);
