using System.IO.Compression;

using DraneZo;

/// <summary>
/// Compress is zero, so an unset value reads as Compress.
/// </summary>
internal enum CompressionDirection
{
    Compress = 0,
    Decompress = 1
}
