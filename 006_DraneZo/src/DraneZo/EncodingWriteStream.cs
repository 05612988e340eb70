/*
 * Each Write builds and configures a fresh FrameEncoder and hands it the written bytes with the
 * options, ratio and level fixed at construction.
 */
using System;
using System.IO;

namespace DraneZo;

internal sealed class EncodingWriteStream : ProcessingStream
{
    private readonly EncodingOptions options;

    private readonly float ratio;

    private readonly int level;

    internal EncodingWriteStream(Stream stream, EncodingOptions options, float ratio, int level)
        : base(stream)
    {
        this.options = options;
        this.ratio = ratio;
        this.level = level;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        // A new encoder per call means nothing carries over between Write calls.
        FrameEncoder encoder = new FrameEncoder();
        encoder.gdsn((CompressionMode2)1);
        encoder.gdsj(enableErrorConcealment: false);
        encoder.gdsl(useAnnexB: false);
        // Copies only when the range is a slice. Offset 0 with count equal to buffer.Length reuses
        // the array, while offset 2 with count 3 copies three bytes.
        byte[] data = (offset == 0 && count == buffer.Length) ? buffer : buffer.AsSpan(offset, count).ToArray();
        encoder.gdqz(data, options, ratio, level, esae);
    }
}
