/*
 * Derives an elliptic-curve product point, writes its coordinates into an IByteStream and then
 * reads them out to the caller. Initialize must run first: it stores the EcDomain and a positive
 * multiplier built from the ByteBlockWrapper's bytes. SignBlock then checks that the public key's
 * domain matches, multiplies the normalized key point by a scalar built from the multiplier and
 * the stored key value, and copies the result from the stream into the buffer.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class HandlerSpecImpl : BaseWriter
{
    private readonly IByteStream output;

    private EcDomain keyDomain;

    private BigInteger multiplier;

    public HandlerSpecImpl(IByteStream output)
    {
        this.output = output ?? throw new ArgumentNullException(StringTable.xjd(-301816289));
    }

    public int BlockSize()
    {
        return output.Position();
    }

    public void Initialize(CipherParameters parameters)
    {
        ByteBlockWrapper wrapper = parameters as ByteBlockWrapper;
        if (wrapper == null)
        {
            throw new ArgumentException(StringTable.xjd(-301816300));
        }
        EcDomain domain = wrapper.GetInnerStream() as EcDomain;
        if (domain == null)
        {
            throw new ArgumentException(StringTable.xjd(-301816219));
        }
        keyDomain = domain;
        multiplier = new BigInteger(1, wrapper.adlm(), false);
    }

    public void SignBlock(CipherParameters parameters, byte[] buffer, int offset)
    {
        WriteSharedPoint(parameters);
        output.ReadBytes(buffer, offset);
    }

    private void WriteSharedPoint(CipherParameters parameters)
    {
        NamedReference publicKey = (NamedReference)(object)parameters;
        EcDomain2 domain = keyDomain.bhky();
        if (!domain.Equals(publicKey.bhky()))
        {
            throw new InvalidOperationException(StringTable.xjd(-301815895));
        }
        BigInteger scalar = domain.atjd().cjln(multiplier).cjln(keyDomain.GetKeyValue()).cjlc(domain.atjc());
        IPoint point = PointMath.NormalizeOnCurve(domain.atja(), publicKey.GetReference());
        if (point.acdi())
        {
            throw new InvalidOperationException(StringTable.xjd(-301815810));
        }
        IPoint product = point.accu(scalar).acdh();
        if (product.acdi())
        {
            throw new InvalidOperationException(StringTable.xjd(-301815869));
        }
        byte[] encoded = product.accu(false);
        // The first byte of the encoding is skipped. For a 65-byte encoding half is 32, each
        // 32-byte half is passed through acrv, and bytes 1 to 64 are written.
        int half = encoded.Length / 2;
        ArrayCopier.acrv(encoded, 1, half);
        ArrayCopier.acrv(encoded, 1 + half, half);
        output.WriteBytes(encoded, 1, half * 2);
    }
}
