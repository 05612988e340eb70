/*
 * Factory that wraps a given Stream in compression-related objects, each built with a
 * CompressionMode and, in most overloads, a leaveOpen flag; the two CreateBuffer overloads build a
 * file collection with or without a backing stream.
 */
using System.IO;
using System.IO.Compression;


internal interface ICompressionFactory {
  IFileCollection CreateBuffer (                                   ) ; 
  IFileCollection CreateBuffer              ( Stream     stream                      ) ; 
  djx CreateDeflate ( Stream stream, CompressionMode mode, bool leaveOpen) ; 
  /// <summary>
  /// This overload has no leaveOpen argument, so the implementation decides it.
  /// </summary>
  zjv CreateCodec ( Stream stream, CompressionMode mode    ) ; 
  zjv CreateCodec ( Stream stream, CompressionMode mode, bool leaveOpen) ; 
  abde CreateFilter ( Stream stream, CompressionMode mode, bool leaveOpen) ; 
  BufferedWriteStream CreateStream ( Stream stream, CompressionMode mode, bool leaveOpen) ; 
}
