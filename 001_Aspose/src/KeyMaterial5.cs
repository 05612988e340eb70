/*
 * Holds one key as bytes. FromPublicKey sets only the public key and FromPrivateKey only the
 * private key, which must be exactly 32 bytes, and both reject null with ArgumentNullException.
 * The getters and ZeroizePrivateKey pass the stored arrays to ArrayCopier.acrp.
 */
using System;

internal sealed class KeyMaterial5 : CipherParameters
{
    private byte[] privateKey;

    private byte[] publicKey;

    public KeyMaterial5()
    {
    }

    public static KeyMaterial5 FromPublicKey(byte[] k0)
    {
        if (k0 == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301848575));
        }
        return new KeyMaterial5
        {
            publicKey = ArrayCopier.acrp(k0)
        };
    }

    public static KeyMaterial5 FromPrivateKey(byte[] k1)
    {
        if (k1 == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301848450));
        }
        if (k1.Length != 32)
        {
            throw new ArgumentException(StringTable.xjd(-301848469), StringTable.xjd(-301848494));
        }

        return new KeyMaterial5
        {
            privateKey = ArrayCopier.acrp(k1)
        };
    }

    public byte[] GetPrivateKey()
    {
        return ArrayCopier.acrp(privateKey);
    }

    public void ZeroizePrivateKey()
    {
        ArrayCopier.acrp(privateKey, 0);
    }

    public byte[] GetPublicKey()
    {
        return ArrayCopier.acrp(publicKey);
    }
}
