/*
 * Compresses or decompresses whole byte arrays in memory through ProxyStream, set to Deflate
 * format. Decompress wraps the input in a ProxyStream and reads it out in 1024-byte chunks.
 * Compress writes the input in chunks into a ProxyStream over the destination.
 */
using System.IO;

internal sealed class CompressionCodec {

        public CompressionCodec()
        {
        }

        internal static byte[] Decompress(byte[] decompressedBytes)
        {
            using (MemoryStream source = new MemoryStream(decompressedBytes))
            {
                using (MemoryStream destination = new MemoryStream())
                {
                    // Here the ProxyStream wraps the source for reading, while in Compress it
                    // wraps the destination for writing.
                    using (ProxyStream deflateStream = new ProxyStream(source, CompressionMode.Decompress, CompressionMethod.Default, StreamFormat.Deflate, false))
                    {
                        byte[] buffer = new byte[1024];
                        int nRead;
                        while ((nRead = deflateStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            destination.Write(buffer, 0, nRead);
                        }
                    }
                    // ToArray runs after the ProxyStream's block ends, so anything it writes on
                    // disposal is included. A MemoryStream still returns its bytes after being
                    // closed.
                    destination.Flush();
                    return destination.ToArray();
                }
            }
        }

        internal static byte[] Compress(byte[] destimationBytes)
        {
            using (MemoryStream source = new MemoryStream(destimationBytes))
            {
                using (MemoryStream destination = new MemoryStream())
                {
                    using (ProxyStream deflateStream = new ProxyStream(destination, CompressionMode.Compress, CompressionMethod.Default, StreamFormat.Deflate, false))
                    {
                        byte[] buffer = new byte[1024];
                        int nRead;
                        while ((nRead = source.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            deflateStream.Write(buffer, 0, nRead);
                        }
                    }
                    destination.Flush();
                    return destination.ToArray();
                }
            }
        }
    }
