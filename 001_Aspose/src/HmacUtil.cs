/*
 * Builds hashes over IBlockStream2 streams. A secret is written with a pad of one fill value and
 * that result is read out; then the secret, a pad of a second fill value and the first result are
 * written. ComputeMarkedHash instead appends a four-byte label, chosen by a flag, to a detached
 * stream and reads the stream out.
 */
using System.IO;
using System.Text;

internal abstract class HmacUtil
{
    private static readonly byte[] ClientLabel = new byte[]
    {
        67,
        76,
        78,
        84
    };

    private static readonly byte[] ServerLabel = new byte[]
    {
        83,
        82,
        86,
        82
    };

    /// <summary>
    /// Both pads are 48 bytes long, so ApplyPads accepts any padLength up to 48. The two callers
    /// use 48 and 40.
    /// </summary>
    private static readonly byte[] InnerPad = HmacUtil.CreateFilled(54, 48);

    private static readonly byte[] OuterPad = HmacUtil.CreateFilled(92, 48);

    internal static byte[] ComputeMarkedHash(IStreamWriter writer, bool isServer)
    {
        IBlockStream2 stream = writer.Detach();
        // The label is picked by isServer and appended after whatever the detached stream already
        // holds.
        byte[] label = isServer ? HmacUtil.ServerLabel : HmacUtil.ClientLabel;
        stream.Write(label, 0, label.Length);
        return stream.ReadAll();
    }

    internal static void ComputeHmacPads(ReadContext context, IBlockStream2 first, IBlockStream2 second)
    {
        Decoder decoder = context.mud().afmy();
        byte[] secret = context.mub().lmm(decoder).ahkj();
        // Both streams receive the same secret; only the pad length differs.
        HmacUtil.ApplyPads(secret, first, 48);
        HmacUtil.ApplyPads(secret, second, 40);
    }

    private static void ApplyPads(byte[] secret, IBlockStream2 stream, int padLength)
    {
        stream.Write(secret, 0, secret.Length);
        stream.Write(HmacUtil.InnerPad, 0, padLength);
        // The inner result is read out before the second pass starts. The second pass is written
        // but not read here, so the caller reads the final value from the stream.
        byte[] innerHash = stream.ReadAll();
        stream.Write(secret, 0, secret.Length);
        stream.Write(HmacUtil.OuterPad, 0, padLength);
        stream.Write(innerHash, 0, innerHash.Length);
    }

    private static byte[] CreateFilled(byte value, int length)
    {
        byte[] array = new byte[length];
        ArrayCopier.acrp(array, value);
        return array;
    }

    internal static byte[] ReadAll(Stream stream)
    {
        return StreamUtil.axgf(stream);
    }

    internal static void WriteAll(byte[] data, Stream stream)
    {
        stream.Write(data, 0, data.Length);
    }

    protected HmacUtil()
    {
    }
}
