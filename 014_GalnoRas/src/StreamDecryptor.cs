/*
 * Wraps a source stream so that it is read through a block cipher transform. The key comes from
 * two parts: the secret bytes followed by the Base64-decoded text.
 */
using System;
using System.IO;

internal static class StreamDecryptor
{
    private static readonly BigInteger Exponent = BigInteger.ValueOf(65537ul);

    private static readonly ResultCache2 Cache = new ResultCache2();

    public static Stream DecryptStream(Stream source, byte[] secret, string encodedPart)
    {
        // Throws FormatException when the text is not valid Base64.
        var privateExponent = Convert.FromBase64String(encodedPart);
        var privateKeyBytes = new byte[secret.Length + privateExponent.Length];
        Buffer.BlockCopy(secret, 0, privateKeyBytes, 0, secret.Length);
        Buffer.BlockCopy(privateExponent, 0, privateKeyBytes, secret.Length, privateExponent.Length);

        BufferedStreamReader reader;

        // The joined bytes are read as one positive integer.
        var key = new BigInteger(1, privateKeyBytes);
        var keyParameters = new CipherParameters(false, key, Exponent);
        reader = new BufferedStreamReader(new BlockCipherTransform(false, keyParameters, false));

        RenderSettings parameters = new RenderSettings();
        // The reader's output block size reaches DecryptingStream through SetOpacity on these
        // settings.
        parameters.SetOpacity(reader.OutputBlockSize());
        RenderSettings cipherParameters = parameters;

        return new DecryptingStream(new SourceStream(source, reader), cipherParameters, Cache, false);
    }
}
