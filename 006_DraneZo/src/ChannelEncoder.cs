/*
 * Turns the plane at index 3 of a frame buffer into a byte array that starts with a one-byte
 * header. TryGetEncoded picks an operation code from the settings and calls EncodeAlpha.
 * EncodeAlpha checks the gpts range, copies the strided plane into a packed width-by-height array
 * and passes it to EncodeBytes. WritePayload then writes the packed bytes raw, or, when gptq is
 * set, runs them through CompressPlane and keeps the compressed form unless it is larger than the
 * raw plane.
 */
using System;
internal sealed class ChannelEncoder
{
    private readonly FrameBuffer2 frame;

    private RenderSettings9 settings;

    public ChannelEncoder(RenderSettings9 format, FrameBuffer2 image)
    {
        settings = format;
        frame = image;
    }

    #region Internal methods

    /// <summary>
    /// With isOrdinalCoding false nothing is encoded: the count is 0 and data is null. Otherwise
    /// gptr 0 selects gclc, 1 selects gcld and any other value selects gcle, and gpua is passed
    /// down as the count that CompressPlane puts into its coder settings.
    /// </summary>
    public void TryGetEncoded(bool isOrdinalCoding, out long bytesCount, out byte[] data)
    {
        if (!isOrdinalCoding)
        {
            bytesCount = 0L;
            data = null;
            return;
        }

        long encodedCount = 0L;
        int context = settings.gpua;
        jox operation = ((settings.gptr == 0) ? jox.gclc : ((settings.gptr == 1) ? jox.gcld : jox.gcle));

        EncodeAlpha((int)operation, context, frame, out data, out encodedCount);

        bytesCount = (uint)encodedCount;
    }

    #endregion

    #region Utility methods

    private void EncodeBytes(byte[] array, int opId, bool isArithmetic, int count, out byte[] resultArray, out long bytesCount)
    {
        BitStreamWriter writer = new BitStreamWriter();
        WritePayload(array, opId, isArithmetic, count, writer);
        bytesCount = writer.GetByteLength();
        resultArray = writer.ToArray();
    }

    /// <summary>
    /// Copies height rows of width bytes, advancing the source by countIn and the destination by
    /// countOut per row, so a padded source stride is packed into rows exactly width bytes long.
    /// </summary>
    private void CopyPlane(IBinaryBuffer arrayIn, int countIn, byte[] arrayOut, int countOut, int width, int height)
    {
        int inOffset = 0;
        int outOffset = 0;
        while (height-- > 0)
        {
            MemoryBuffer.CopyBlock(arrayIn, inOffset, arrayOut, outOffset, width);
            inOffset += countIn;
            outOffset += countOut;
        }
    }

    private void CopyToPixels(IBinaryBuffer src, int countSrc, IIndexedValues dst, int countDst)
    {
        int srcOffset = 0;
        int dstOffset = 0;
        for (int i = 0; i < frame.GetHeight(); i++)
        {
            for (int j = 0; j < frame.GetWidth(); j++)
            {
                // Each byte moves into the upper 8 bits of the destination value, so 0x7F becomes
                // 0x7F00.
                dst[dstOffset + j] = src[srcOffset + j] << 8;
            }

            srcOffset += countSrc;
            dstOffset += countDst;
        }
    }

    private void EncodeAlpha(int opId, int context, FrameBuffer2 image, out byte[] resultArray, out long bytesCount)
    {
        long size = image.GetWidth() * image.GetHeight();
        bool isArithmetic = settings.gpts < 100;
        bytesCount = 0L;
        resultArray = null;

        // A gpts value outside 0 to 100 gives null data and a count of 0. Values 0 to 99 set the
        // 0x10 header bit; exactly 100 leaves it clear.
        if (settings.gpts < 0 || settings.gpts > 100)
        {
            return;
        }

        byte[] alpha = new byte[size];

        CopyPlane(image.GetPlanes()[3], image.GetStrides()[3], alpha, image.GetWidth(), image.GetWidth(), image.GetHeight());
        EncodeBytes(alpha, opId, isArithmetic, context, out resultArray, out bytesCount);
    }

    private void WritePayload(byte[] src, int opId, bool isAritmeticCoded, int count, BitStreamWriter dst)
    {
        if (settings.gptq)
        {
            int total = frame.GetWidth() * frame.GetHeight();
            BitWriter3 coder = new BitWriter3(total);
            try
            {
                CompressPlane(new BinaryBuffer(src), count, coder);
                coder.WriteBytes();
                int length = coder.GetLength();
                // If compression came out larger than the raw plane, the flag is turned off in the
                // header bit and the raw plane is written instead.
                bool compressed = true;
                if (length > total)
                {
                    compressed = false;
                }

                // Bit 0 is the compressed flag, opId is shifted left by 2, and 0x10 marks gpts
                // below 100; for example, compressed with opId 1 and that bit set gives 0x01 |
                // 0x04 | 0x10 = 0x15.
                byte header = (byte)(System.Convert.ToByte(compressed) | (opId << 2));
                if (isAritmeticCoded)
                {
                    header |= 0x10;
                }

                dst.Write([header]);
                if (compressed)
                {
                    dst.Write(coder.GetBuffer(), 0, length);
                }
                else
                {
                    dst.Write(src);
                }
            }
            finally
            {
                coder.Dispose();
            }
        }
        else
        {
            // gptq is false on this branch, so bit 0 is clear and the raw plane follows the
            // header.
            byte rawHeader = (byte)(System.Convert.ToByte(settings.gptq) | (opId << 2));

            if (isAritmeticCoded)
            {
                rawHeader |= 0x10;
            }

            dst.Write([rawHeader]);
            dst.Write(src);
        }
    }

    /// <summary>
    /// Loads the packed bytes into a pixel layer and builds a fresh RenderSettings9 with gptz on,
    /// gpua set to countSrc and gpuh set to eight times that value (a count of 3 gives 24). A
    /// PaletteEncoder then writes into dst, and the nested finally blocks dispose the encoder
    /// before the layer.
    /// </summary>
    private void CompressPlane(IBinaryBuffer src, int countSrc, BitWriter3 dst)
    {
        PixelLayer layer = new PixelLayer();

        try
        {
            layer.Resize(frame.GetWidth(), frame.GetHeight());

            CopyToPixels(src, layer.GetWidth(), layer.GetPixels(), layer.GetWidth());

            RenderSettings9 coderSettings = new RenderSettings9(default(AlphaMode));
            coderSettings.gptz = true;
            coderSettings.gpua = countSrc;
            coderSettings.gpuh = (8f * countSrc);

            PaletteEncoder encoder = new PaletteEncoder(null, coderSettings);
            try
            {
                encoder.StartWithCoder(layer, dst);

                return;
            }
            finally
            {
                encoder.Dispose();
            }
        }
        finally
        {
            layer.Dispose();
        }
    }

    #endregion
}
