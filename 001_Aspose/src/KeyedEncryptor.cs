/*
 * Pushes a byte array through a cipher channel that writes into a ChecksumImpl buffer, and returns
 * what the channel buffered. The codec decides which channel is used.
 */
using System;

internal sealed class KeyedEncryptor : FactoryBase
{
    /// <summary>
    /// The publicKey argument is ignored; only factory and parameters are passed on.
    /// </summary>
    [Obsolete("Use constructor without 'publicKey' parameter instead")]
    public KeyedEncryptor(CryptoFactory2 factory, PrimeGroupParameters parameters, PrimeGroupParameters publicKey)
        : this(factory, parameters)
    {
    }

    public KeyedEncryptor(CryptoFactory2 factory, PrimeGroupParameters parameters)
        : base(factory, parameters)
    {
    }

    public override byte[] ProcessData(Codec codec, byte[] data)
    {
        IByteStream checksum = new ChecksumImpl();
        IBinaryChannel channel;
        if (codec != null)
        {
            // A supplied codec must report 1 from cali(), and its calh() value, converted by
            // BinaryHelper3.bhmd, configures CipherOutput. A null codec selects an AES
            // block-cipher writer instead.
            if (codec.cali() != 1)
            {
                throw new InvalidOperationException("Encryption engine only engine takes RSAKeyParamters, not " + codec);
            }
            channel = new CipherOutput(checksum, BinaryHelper3.bhmd(codec.calh()));
        }
        else
        {
            channel = new EncryptedStreamWriter(new BlockCipher(new AesEngine()), checksum);
        }
        channel.Configure(true, new CipherAlgorithm(NullStream, BufferFactory.RandomSource()));
        channel.WriteBytes(data, 0, data.Length);
        // Format failures while buffering are rethrown as ShortCodeException with code 80, keeping
        // the original as the cause.
        try
        {
            return channel.Buffer();
        }
        catch (BinaryFormatException cause)
        {
            throw new ShortCodeException(80, cause);
        }
    }
}
