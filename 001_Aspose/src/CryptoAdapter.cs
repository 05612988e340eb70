/*
 * Produces and checks a tag over a byte array, using a cipher taken from the configured
 * parameters. Configure must run first. Passing true stores the ahq parameters that Process reads,
 * and passing false stores the ByteArrayWrapper key that Verify reads. A parameter of the wrong
 * type fails the cast.
 */
using System;

internal sealed class CryptoAdapter : IBlockProcessor
{
    private ahq encryptParameters;

    private ByteArrayWrapper decryptKey;

    public CryptoAdapter()
        : base()
    {
    }

    public void Configure(bool forEncryption, CipherParameters parameters)
    {
        if (forEncryption)
        {
            this.encryptParameters = (ahq)parameters;
            return;
        }
        this.decryptKey = (ByteArrayWrapper)parameters;
    }

    public byte[] Process(byte[] data)
    {
        CipherParams cipher = this.encryptParameters.blvr().bvaa();
        byte[] output = new byte[cipher.akae(data.Length)];
        cipher.akag(output, data, this.encryptParameters.thr());
        byte[] tag = new byte[cipher.akag()];
        // The tag is the akag() bytes of output that start right after the first data.Length + 4
        // bytes.
        Array.Copy(output, data.Length + 4, tag, 0, cipher.akag());
        return tag;
    }

    public bool Verify(byte[] expected, byte[] data)
    {
        CipherParams cipher = this.decryptKey.blvr().bvaa();
        byte[] decrypted = new byte[expected.Length];
        byte[] input = ArrayCopier.acro(new byte[][]
        {
                    ByteConverter2.bujl((uint)data.Length),
                    expected,
                    data
        });
        // The input is an encoding of data.Length, then expected, then data. Acceptance also needs
        // the cipher output to equal expected.
        bool valid = cipher.akae(decrypted, input, this.decryptKey.GetBytes());
        if (!ArrayCopier.acro(expected, decrypted))
        {
            return false;
        }
        return valid;
    }
}
