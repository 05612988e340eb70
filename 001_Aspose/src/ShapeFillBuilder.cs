/*
 * Returns a FillWriter over a CipherBuffer set up with true and adax, but only for a codec whose
 * code is 0x807; null or any other code throws InvalidOperationException.
 */
using System;

internal class ShapeFillBuilder : FactoryBase
{
    public ShapeFillBuilder(CryptoFactory2 rRoot, CryptoKeyBlock parentSb) : base(rRoot, parentSb)
    {
    }

    public override IStreamSource CreateFill(Codec codec)
    {
        if (codec == null || CodecHelper.GetCode(codec) != 0x807)
        {
            throw new InvalidOperationException("Unexpected Record Code :" + codec);
        }
        CipherBuffer cipher = new CipherBuffer();
        cipher.Configure(true, (CipherParameters)adax);
        return new FillWriter(cipher);
    }
}
