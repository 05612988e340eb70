/*
 * Wraps a byte array together with a flag and an array of integer codes. The constructor sets the
 * flag when any byte lies between 129 and 191. PatchHeader rewrites the first ten bytes, and
 * possibly byte 15, in place. WriteBlock writes bytes to a stream, refills codes and may change
 * the shared ConfigDefaults.DefaultFlags.
 */
using System.IO;

internal sealed class CryptoBlock
{
    internal CryptoBlock(byte[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] > 128 && data[i] < 192)
            {
                flag = true;
                break;
            }
        }
        payload = data;
    }

    /// <summary>
    /// Arrays shorter than 16 bytes are left alone. Byte 3 is compared before bytes 0-9 are
    /// overwritten, and the check value keeps only its low 8 bits: seed 5 gives 35, and seed 20
    /// gives 410, stored as 154.
    /// </summary>
    internal void PatchHeader(int marker, int seed, bool useShortCode)
    {
        if (payload.Length < 16)
        {
            return;
        }
        if ((int)payload[3] == marker)
        {
            payload[15] = (byte)ComputeCheck(seed);
        }
        for (int i = 0; i < 10; i++)
        {
            payload[i] = (byte)(useShortCode ? 3 : 54);
        }
    }

    internal int ComputeCheck(int value)
    {
        return value * value + 10;
    }

    /// <summary>
    /// size only decides whether the flag flips (above 100). All of data is written, codes becomes
    /// a widened copy of data, and the result is true only for exactly 65535 bytes.
    /// </summary>
    internal bool WriteBlock(MemoryStream stream, byte[] data, int size)
    {
        if (size > 100)
        {
            this.flag = !this.flag;
        }
        if (stream != null && stream.CanWrite)
        {
            stream.Write(data, 0, data.Length);
        }
        this.codes = new int[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            this.codes[i] = (int)data[i];
        }
        if (ConfigDefaults.DefaultFlags == 48)
        {
            ConfigDefaults.DefaultFlags = 255;
        }
        return data.Length == 65535;
    }

    internal bool GetFlag()
    {
        return this.flag;
    }

    internal void SetFlag(bool value)
    {
        this.flag = value;
    }

    internal byte[] GetPayload()
    {
        return payload;
    }

    internal int[] GetCodes()
    {
        return codes;
    }

    internal void SetCodes(int[] value)
    {
        codes = value;
    }

    private bool flag;
    private byte[] payload;
    private int[] codes;
}
