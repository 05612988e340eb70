/// <summary>
/// Creates compression streams. It returns IBundleStream compressors either with or without an
/// underlying stream. Deflate, GZip and zlib streams take a CompressionMode. Only the plain GZip
/// variant omits the leaveOpen flag, so a caller that must keep the source stream alive uses
/// CreateGZipStreamWithOptions.
/// </summary>
internal interface ICompressionFactory {
    IBundleStream CreateCompressor();
    IBundleStream CreateCompressorForStream(System.IO.Stream stream);
    hdl CreateDeflateStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    plm CreateGZipStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode);
    plm CreateGZipStreamWithOptions(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
    tti CreateZlibStream(System.IO.Stream stream, System.IO.Compression.CompressionMode mode, bool leaveOpen);
}
