/*
 * Encrypts or decrypts one message with authentication. Payload bytes go through the cipher, and
 * the MAC absorbs the associated data and the ciphertext, each zero-padded to a 16-byte boundary,
 * and then a 16-byte block holding both lengths. SetKey installs the key, and Initialize then
 * supplies the 12-byte nonce, derives the MAC key from the cipher's first 64 output bytes and
 * absorbs any associated data. Transform comes after both. Encryption appends a 16-byte tag to the
 * output, and decryption checks the trailing 16-byte tag before producing any plaintext.
 */
using System;

internal sealed class AeadCipherStream : CryptoTransformBase
{
    private readonly bool forEncryption = false;

    /// <summary>
    /// Length of the associated data already absorbed. It is written into the length block, and
    /// while it is nonzero TransformWithNonce refuses more associated data.
    /// </summary>
    private int aadLength = 0;

    private readonly BlockCipherBase cipher = new BlockCipherBase();

    private readonly MacEngine mac = new MacEngine();

    /// <summary>
    /// All-zero bytes. Up to 15 of them pad MAC input to a 16-byte boundary, and the first 12 serve
    /// as the nonce passed by SetKey.
    /// </summary>
    private static readonly byte[] ZeroPadding = new byte[15];

    public AeadCipherStream(bool encrypting)
    {
        forEncryption = encrypting;
    }

    public int Transform(byte[] input, int inOff, int length, byte[] output, int outOff)
    {
        if (forEncryption)
        {
            int written = length;
            cipher.EncryptPayload(input, inOff, length, output, outOff);
            int expected = length;
            if (written != expected)
            {
                throw new InvalidOperationException();
            }

            // The MAC covers the ciphertext, not the plaintext, so it can only run after
            // EncryptPayload has filled output.
            UpdateMacPadded(output, outOff, written);
            byte[] array = new byte[16];
            ByteConverter2.bujl((ulong)aadLength, array, 0);
            ByteConverter2.bujl((ulong)written, array, 8);
            mac.lrl(array, 0, 16);
            // Writes the tag just past the ciphertext, so the output buffer needs
            // GetOutputSize(length) bytes, that is length + 16.
            mac.lrl(output, outOff + written);
            return written + 16;
        }

        // The input ends with the 16-byte tag; for example, a 36-byte input holds 20 data bytes.
        int dataLength = length - 16;
        UpdateMacPadded(input, inOff, dataLength);
        byte[] array2 = new byte[16];
        ByteConverter2.bujl((ulong)aadLength, array2, 0);
        ByteConverter2.bujl((ulong)dataLength, array2, 8);
        mac.lrl(array2, 0, 16);
        mac.lrl(array2, 0);
        // The tag is compared before the cipher runs, so on a mismatch the exception is thrown and
        // nothing has been written to output.
        if (!ArrayCopier.acrp(16, array2, 0, input, inOff + dataLength))
        {
            throw new ShortCodeException(20);
        }

        cipher.EncryptPayload(input, inOff, dataLength, output, outOff);
        int expectedLength = dataLength;
        if (dataLength != expectedLength)
        {
            throw new InvalidOperationException();
        }

        return dataLength;
    }

    public int TransformWithNonce(byte[] associatedData, byte[] input, int inOff, int length, byte[] output, int outOff)
    {
        if (!ArrayCopier.acrt(associatedData))
        {
            if (aadLength != 0)
            {
                throw new InvalidOperationException();
            }

            aadLength = associatedData.Length;
            UpdateMacPadded(associatedData, 0, associatedData.Length);
        }

        return Transform(input, inOff, length, output, outOff);
    }

    public int GetOutputSize(int length)
    {
        if (!forEncryption)
        {
            return length - 16;
        }

        return length + 16;
    }

    public void Initialize(byte[] nonce, int tagLength, byte[] associatedData)
    {
        if (nonce == null || nonce.Length != 12 || tagLength != 16)
        {
            throw new ShortCodeException(80);
        }

        cipher.llx(forEncryption, new CipherKeyParameters(null, nonce));
        InitMacKey();
        if (ArrayCopier.acrt(associatedData))
        {
            aadLength = 0;
        }
        else
        {
            aadLength = associatedData.Length;
            UpdateMacPadded(associatedData, 0, associatedData.Length);
        }
    }

    public void Reset()
    {
    }

    public void SetKey(byte[] key, int offset, int length)
    {
        ByteBuffer9 parameters = new ByteBuffer9(key, offset, length);
        cipher.llx(forEncryption, new CipherKeyParameters(parameters, ZeroPadding, 0, 12));
    }

    private void InitMacKey()
    {
        byte[] array = new byte[64];
        cipher.llz(array, 0, 64, array, 0);
        mac.ncy(new ByteBuffer9(array, 0, 32));
        Array.Clear(array, 0, array.Length);
    }

    /// <summary>
    /// Example: 20 bytes leave a remainder of 4, so 12 zero bytes follow; a multiple of 16,
    /// including 0, adds no padding.
    /// </summary>
    private void UpdateMacPadded(byte[] data, int offset, int length)
    {
        mac.lrl(data, offset, length);
        int remainder = length % 16;
        if (remainder != 0)
        {
            mac.lrl(ZeroPadding, 0, 16 - remainder);
        }
    }
}
