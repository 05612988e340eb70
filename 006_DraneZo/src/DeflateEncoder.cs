/*
 * Inflates and deflates data streams. TransformStream rewinds the source, reads four optional
 * integer settings from the resolved parameter dictionary, and returns a 4096-byte buffered
 * InflaterStream; Transform drains that stream into the destination in 4096-byte chunks.
 * DeflateBytes goes the other way and builds a zlib-framed buffer: a two-byte header, the raw
 * output of DeflateStream, and a four-byte big-endian checksum trailer.
 */
using System;
using System.IO;
using System.IO.Compression;

internal sealed class DeflateEncoder : IStreamFilter2, ByteCodec2
{
    private object syncRoot = new object();

    public DeflateEncoder()
    {
    }

    internal static bool Enabled = true;

    public ObjectKind3 CreateContext
    {
        get { return ObjectKind3.Flate; }
    }

    public void Transform(Stream source, Stream destination, int objNumber, params object[] p)
    {
        INamedValueMap args = null;
        if (p[0] is INamedValueMap)
            args = (INamedValueMap)p[0];

        using (var sourceWrapperStream = TransformStream(source, objNumber, p))
        {
            try
            {
                var buffer = new byte[4096];
                int readBytes;
                while ((readBytes = sourceWrapperStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    destination.Write(buffer, 0, readBytes);
                }
            }
            catch (OutOfMemoryException)
            {
                // An out-of-memory failure while copying is swallowed, and whatever was already
                // written stays in destination. It is rethrown only when a dictionary was supplied
                // and the ImageDownscaler context from its logger reports IsScoped.
                if (args != null && ImageDownscaler.FromContext(args.GetLogger()).IsScoped())
                    throw;
            }
        }
    }

    public Stream TransformStream(Stream source, int objNumber, params object[] p)
    {
        source.Seek(0, SeekOrigin.Begin);

        // These defaults, 1, 1, 1 and 8, go to InflaterStream in the order k, j, c, v whenever the
        // dictionary is absent or lacks the matching key.
        int k = 1;
        int j = 1;
        int c = 1;
        int v = 8;

        if (p[0] is INamedValueMap args)
        {
            args = ResultFactory3.ResolveTypeArgument(args, objNumber);

            if (args.ContainsKey(StringDecoder2.GetString(1581141245)))
                k = args.GetChild(StringDecoder2.GetString(1581141245)).GetSm().ToInt();
            if (args.ContainsKey(StringDecoder2.GetString(1581235617)))
                j = args.GetChild(StringDecoder2.GetString(1581235617)).GetSm().ToInt();
            if (args.ContainsKey(StringDecoder2.GetString(1581141133)))
                c = args.GetChild(StringDecoder2.GetString(1581141133)).GetSm().ToInt();
            if (args.ContainsKey(StringDecoder2.GetString(1580231550)))
                v = args.GetChild(StringDecoder2.GetString(1580231550)).GetSm().ToInt();
        }

        InflaterStream wrapperStream = new InflaterStream(source, k, j, c, v);
        wrapperStream.Reset();
        wrapperStream.SetInputState(InflaterStream.InflaterState.Read);

        return new BufferedStream(wrapperStream, 4096);
    }
    public bool IsReversible
    {
        get { return Enabled; }
    }
    public byte[] DeflateBytes(byte[] sourceData, params object[] p)
    {
        // Empty input returns an empty array, with no header or checksum.
        if (sourceData.Length == 0)
        {
            return System.Array.Empty<byte>();
        }

        using (MemoryStream stream = new MemoryStream())
        {
            // 0x78 0x9C is the standard zlib header for default compression; DeflateStream itself
            // writes only the raw deflate data.
            stream.WriteByte(0x78);
            stream.WriteByte(0x9C);

            // leaveOpen is true, so disposing the DeflateStream, which flushes its final block,
            // does not close the MemoryStream that still needs the trailer.
            using (DeflateStream deflate_stream = new DeflateStream(stream, CompressionMode.Compress, true))
            {
                deflate_stream.Write(sourceData, 0, sourceData.Length);
            }

            Adler32Checksum2 xd_crc = new Adler32Checksum2();
            long mdigest = xd_crc.Update(1L, sourceData, 0, sourceData.Length);

            uint hi = 0;
            uint lo = 0;

            // Adler32Checksum2 runs over the uncompressed input starting from 1, and the result is
            // written in 16-bit halves, high byte first: 0x12345678 gives hi 0x1234, lo 0x5678 and
            // bytes 12 34 56 78.
            hi = (uint)(mdigest & 0xFFFF0000) >> 16;
            lo = (uint)(mdigest & 0x0000FFFF);

            stream.WriteByte((byte)(hi >> 8));
            stream.WriteByte((byte)hi);
            stream.WriteByte((byte)(lo >> 8));
            stream.WriteByte((byte)lo);

            return stream.ToArray();
        }
    }
}
