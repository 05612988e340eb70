/*
 * Writes an image into a stream inside a container. WriteContainer picks the chunk type from the
 * options and writes the header at the position captured by the constructor. EncodeImage then
 * writes the pixel data in the matching encoding, and FinalizeRiffSize patches the size field.
 * They must run in that order, because EncodeImage depends on the source type that WriteContainer
 * leaves in the options.
 */
using System;
using System.IO;

internal sealed class WebpEncoder
{
    private readonly Stream stream;
    private readonly BinaryWriter writer;
    private readonly long startPosition;
    private DeviceState options;

    public WebpEncoder(Stream entryStream, DeviceState image)
    {
        this.stream = entryStream;
        this.startPosition = entryStream.Position;
        this.writer = new BinaryWriter(this.stream);
        this.SetOptions(image);
    }

    internal DeviceState GetOptions()
    {
        return this.options;
    }

    internal void SetOptions(DeviceState value)
    {
        this.options = value;
    }

    /// <summary>
    /// Chooses Lossless when IsReady() is true and Lossy otherwise, then upgrades to Extended when
    /// IsSelected() or IsVisible() holds. After that it writes two fixed 32-bit constants around a
    /// zero size placeholder.
    /// </summary>
    public void WriteContainer()
    {
        if (this.GetOptions().IsReady())
        {
            this.GetOptions().SetSource(WebpChunkType.Lossless);
        }
        else
        {
            this.GetOptions().SetSource(WebpChunkType.Lossy);
        }
        bool flag = this.GetOptions().IsSelected() || this.GetOptions().IsVisible();
        if (flag)
        {
            this.GetOptions().SetSource(WebpChunkType.Extended);
        }
        this.stream.Position = this.startPosition;
        this.writer.Write(1179011410);
        this.writer.Write(ByteConversions.SwapInt32Bytes(0));
        this.writer.Write(1346520407);
        bool flag2 = this.GetOptions().GetSource() == WebpChunkType.Extended;
        if (flag2)
        {
            this.writer.Write(ByteConversions.SwapInt32Bytes((int)this.GetOptions().GetSource()));
            // The 10 matches what WriteExtendedHeader writes: one flag byte, three zero bytes and
            // two three-byte dimensions.
            this.writer.Write(10);
            this.WriteExtendedHeader();
            this.WriteIccProfile();
            bool flag3 = this.GetOptions().IsSelected();
            if (flag3)
            {
                new WebpContainerWriter(this.stream).WriteRiffHeader(this.GetOptions());
            }
            else
            {
                // Without the container writer, the source drops back to Lossless or Lossy, so
                // EncodeImage writes a plain bitstream after the extended header.
                bool flag4 = this.GetOptions().IsReady();
                if (flag4)
                {
                    this.GetOptions().SetSource(WebpChunkType.Lossless);
                }
                else
                {
                    this.GetOptions().SetSource(WebpChunkType.Lossy);
                }
            }
        }
    }

    public void EncodeImage(PixelLayer image)
    {
        WebpChunkType fpp = this.GetOptions().GetSource();
        if (fpp != WebpChunkType.Lossy)
        {
            if (fpp == WebpChunkType.Lossless)
            {
                RenderSettings9 settings = new RenderSettings9(AlphaMode.None);
                settings.UseExactColors = true;
                settings.Ratio = this.GetOptions().ResolveRatio(true);
                // Large images switch to Method 0. For example, GetWidth() 4000 and GetIndex()
                // 3000 give 12,000,000, which is above the 10,000,000 limit.
                bool flag = this.GetOptions().GetIndex() * this.GetOptions().GetWidth() > 10000000;
                if (flag)
                {
                    settings.Method = 0;
                }
                using (PaletteEncoder encoder = new PaletteEncoder(this.stream, settings))
                {
                    encoder.Start(image, this.GetOptions().GetWidth(), this.GetOptions().GetIndex());
                }
                return;
            }
            if (fpp == WebpChunkType.Extended)
            {
                new WebpContainerWriter(this.stream).WriteImageChunk(image, this.GetOptions());
            }
            return;
        }
        using (ByteSource2 source = new ByteSource2(this.stream, this.GetOptions().ResolveRatio(false)))
        {
            source.Encode((IIndexedValues)image.GetPixels(), this.GetOptions().GetWidth(), this.GetOptions().GetIndex());
        }
    }

    /// <summary>
    /// Stores the byte count that follows the first eight bytes; for example, start 0 and length
    /// 1000 give 992. It then moves back to the end of the stream for further writes.
    /// </summary>
    public void FinalizeRiffSize()
    {
        this.stream.Position = this.startPosition + 4L;
        this.writer.Write((int)(this.stream.Length - this.startPosition - 8L));
        this.stream.Position = this.stream.Length;
    }

    private void WriteExtendedHeader()
    {
        this.writer.Write(new byte[]
        {
        this.GetOptions().PackFlags()
        });
        this.writer.Write(new byte[3]);
        // Each dimension is stored minus one, using the first three bytes of BitConverter's
        // output, so it must fit in 24 bits; a width of 640 is stored as 639.
        byte[] bytes = BitConverter.GetBytes(this.GetOptions().GetWidth() - 1);
        this.writer.Write(bytes, 0, 3);
        bytes = BitConverter.GetBytes(this.GetOptions().GetIndex() - 1);
        this.writer.Write(bytes, 0, 3);
    }

    /// <summary>
    /// Writes nothing unless IsVisible() is true and the payload is non-null and non-empty.
    /// Otherwise it writes a fixed big-endian tag, then the GetDelay() length, then that many
    /// payload bytes, so GetDelay() must not exceed the payload length.
    /// </summary>
    private void WriteIccProfile()
    {
        bool flag = !this.GetOptions().IsVisible();
        if (!flag)
        {
            bool flag2 = this.GetOptions().GetPayload() == null;
            if (!flag2)
            {
                bool flag3 = this.GetOptions().GetPayload().Length == 0;
                if (!flag3)
                {
                    this.writer.Write(ByteConversions.ToBytesBigEndian(1229144912), 0, 4);
                    this.writer.Write(this.GetOptions().GetDelay());
                    this.writer.Write(this.GetOptions().GetPayload(), 0, this.GetOptions().GetDelay());
                }
            }
        }
    }
}
