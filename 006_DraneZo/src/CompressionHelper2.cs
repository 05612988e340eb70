/*
 * Compresses and decompresses data through a stream wrapper picked by a CompressionAlgorithm
 * value. Each byte-array overload wraps its input in a MemoryStream and hands it to the matching
 * Stream overload. Every path builds its wrapper through CreateStream: decompression reads from
 * the source into a buffer, and compression writes through the wrapper into an output stream. The
 * CompressTo overloads report how many bytes were added to the output, measured from its position.
 */
using System;
using System.IO;

internal static class CompressionHelper2
{

        public static byte[] Decompress(
          byte[] stream,
          int size,
          CompressionAlgorithm chooseCompression)
        {
            // The temporary stream is disposed in the finally block, so it is released even when
            // decompression throws.
            MemoryStream memoryStream = new MemoryStream(stream);
            byte[] numArray;
            try
            {
                numArray = Decompress((Stream)memoryStream, size, chooseCompression);
            }
            finally
            {
                ((IDisposable)memoryStream).Dispose();
            }
            return numArray;
        }

        public static byte[] Decompress(
          Stream stream,
          int size,
          CompressionAlgorithm chooseCompression)
        {
            // A size of zero means "use the input length". The value only sets the starting
            // capacity of the buffer, which still grows as needed; for example, size 0 with a
            // 100-byte input starts at capacity 100.
            if (size == 0)
                size = (int)stream.Length;
            MemoryStream memoryStream = new MemoryStream(size);
            // The wrapper is disposed at the end of the using block, before the buffer is copied
            // into the returned array.
            using (Stream output = CreateStream(chooseCompression, stream, CompressionMode3.Decompress))
            {
                UtilityHelpers.CopyStream(output, memoryStream);
            }
            return memoryStream.ToArray();
        }

        public static byte[] Compress(byte[] stream, CompressionAlgorithm chooseCompression)
        {
            MemoryStream memoryStream = new MemoryStream(stream);
            byte[] numArray;
            try
            {
                numArray = Compress((Stream)memoryStream, chooseCompression);
            }
            finally
            {
                ((IDisposable)memoryStream).Dispose();
            }
            return numArray;
        }

        public static byte[] Compress(Stream stream, CompressionAlgorithm chooseCompression)
        {
            MemoryStream memoryStream = new MemoryStream();
            byte[] numArray;
            try
            {
                CompressTo(stream, memoryStream, chooseCompression);
                numArray = memoryStream.ToArray();
            }
            finally
            {
                ((IDisposable)memoryStream).Dispose();
            }
            return numArray;
        }

        public static int CompressTo(Stream stream, Stream output, CompressionAlgorithm chooseCompression)
        {
            // The position is recorded before writing, so the result counts only this call's
            // bytes; for example, output at position 10 and ending at 42 returns 32. The wrapper
            // is disposed inside the using block before the end position is read, so anything it
            // writes on dispose is counted too.
            int position = (int)output.Position;
            using (Stream destination = CreateStream(chooseCompression, output, CompressionMode3.Compress))
            {
                Stream stream1 = stream;
                Stream destination1 = destination;
                UtilityHelpers.CopyStream(stream1, destination1);
            }
            return (int)output.Position - position;
        }

        public static int CompressTo(
          byte[] bytes,
          int offset,
          int count,
          Stream output,
          CompressionAlgorithm chooseCompression)
        {
            // This works the same way as the stream overload, but it writes count bytes starting
            // at offset straight into the compressing wrapper.
            int position = (int)output.Position;
            using (Stream stream = CreateStream(chooseCompression, output, CompressionMode3.Compress))
            {
                stream.Write(bytes, offset, count);
            }
            return (int)output.Position - position;
        }

        private static Stream CreateStream(CompressionAlgorithm type, Stream str, CompressionMode3 action)
        {
            // The two known algorithms map to their own wrapper types, and any other enum value
            // throws InvalidOperationException.
            switch (type)
            {
                case CompressionAlgorithm.internalZlib:
                    return (Stream)new DeflateStreamAdapter(str, action, true);
                case CompressionAlgorithm.flateFilter:
                    return (Stream)new CompressionStream3(str, action, true);
                default:
                    throw new InvalidOperationException(StringDecoder2.GetString(1580464653));
            }
        }
}
