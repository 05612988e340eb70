/*
 * Callback type that returns a stream for the given file type.
 */
using System.IO;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts;

public delegate Stream SaveDocumentStreamForFileType(FileType fileType);
