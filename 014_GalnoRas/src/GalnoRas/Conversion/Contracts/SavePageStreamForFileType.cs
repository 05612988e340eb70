/*
 * Callback type that returns a stream for a given page number and file type.
 */
using System.IO;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts;

public delegate Stream SavePageStreamForFileType(int pageNumber, FileType fileType);
