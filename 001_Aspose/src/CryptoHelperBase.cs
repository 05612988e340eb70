/*
 * Static helpers for writing and checking encryption records. They check that a payload starts
 * with expected bytes, size a buffer from a power-of-two exponent, turn options or chunks into
 * byte arrays through a MemoryStream, and write an encryption record, then keep the options used.
 */
using System.IO;
using System.Collections.Generic;

internal abstract class CryptoHelperBase
{
    internal CryptoHelperBase()
    {
    }

    internal virtual void VerifyPayload(byte[] data, byte[] expected)
    {
        // Reads expected.Length bytes from a read-only stream over data, passes the stream to
        // bnyx, and throws ShortCodeException(40) when the bytes differ.
        MemoryStream memoryStream = new MemoryStream(data, false);
        byte[] actual = BinaryHelper3.bhly(expected.Length, memoryStream);
        StreamUtil2.bnyx(memoryStream);
        if (!ArrayCopier.acrq(expected, actual))
        {
            throw new ShortCodeException(40);
        }
    }

    internal static void ApplyDictionarySize(BitBuffer buffer, short exponent)
    {
        // A negative exponent leaves the buffer alone. Otherwise + binds before <<, so size is 1
        // << (8 + exponent), e.g. exponent 4 gives 4096.
        if (exponent >= 0)
        {
            if (!ValidationHelper.beph(exponent))
            {
                throw new ShortCodeException(80);
            }
            int size = 1 << 8 + exponent;
            buffer.zvx(size);
        }
    }

    internal static byte[] SerializeWithOptions(ReadContext context, EncryptionOptions options, Stream input)
    {
        MemoryStream memoryStream = new MemoryStream();
        options.bbxf(context, memoryStream, input);
        return memoryStream.ToArray();
    }

    internal static byte[] SerializeItems(IList<CipherChunk> chunks)
    {
        MemoryStream memoryStream = new MemoryStream();
        StreamUtil2.bnxx(memoryStream, chunks);
        return memoryStream.ToArray();
    }

    internal static void WriteEncryptionRecord(ReadContext context, RecordWriter4 writer, EncryptionOptions options, Stream input)
    {
        // Throws when border.afmw() is already set and falls back to EncryptionOptions.bbxa when
        // options is null. It writes the serialized options as record 11 and only afterwards
        // stores them on the border.
        CellBorder border = context.mud();
        if (border.afmw() != null)
        {
            throw new ShortCodeException(80);
        }
        if (options == null)
        {
            options = EncryptionOptions.bbxa;
        }
        byte[] data = CryptoHelperBase.SerializeWithOptions(context, options, input);
        writer.blem(11, data);
        border.aflk = options;
    }

    internal static int ValidateCount(int value, short errorCode)
    {
        // Returns value unchanged. It throws with the caller's error code only when bhmj gives a
        // nonzero header whose bhmk length is zero or negative.
        int header = BinaryHelper3.bhmj(value);
        if (header != 0)
        {
            int length = BinaryHelper3.bhmk(header);
            if (length < 0 || length == 0)
            {
                throw new ShortCodeException(errorCode);
            }
        }
        return value;
    }
}
