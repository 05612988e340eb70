/*
 * Re-encodes key information blobs. EncryptWithPassword parses the data, replaces the key data's
 * second part with an encoding of its own content bytes and, when parameters exist, encrypts those
 * bytes with the password. The algorithm and iteration count for that step are read from the
 * parameters. ReadCount and CheckLength make sure the count is one integer from zero up to a
 * configurable maximum.
 */
using System;
using System.IO;

internal sealed class CmsCodec
{
    // Methods
    public static byte[] ToBlob(byte[] data)
    {
        return Encode((KeyAlgorithmInfo2.FromObject(data)));
    }

    /// <summary>
    /// Encrypts the specified data using the provided password.
    /// </summary>
    /// <param name="data">The data to encrypt.</param>
    /// <param name="password">The password.</param>
    /// <returns>The encrypted byte array.</returns>
    public static byte[] EncryptWithPassword(byte[] data, char[] password)
    {
        var info = KeyAlgorithmInfo2.FromObject(data);
        var keyData = info.GetKeyData();
        // plain is the encoding of the key data's content bytes. It becomes the new second part of
        // keyData and is also the input that gets encrypted.
        var plain = Encode(BinaryObject.FromBytes(ExtractBytes(keyData)));
        keyData = new ElementItem(keyData.GetFirst(), BigIntegerValue.bbqz(plain));
        var parameters = info.GetParameters();
        if (parameters != null)
        {
            // A password is only required when parameters are present. Without them the re-encoded
            // data is returned unencrypted, and password may be null.
            if (password == null)
            {
                throw new ArgumentNullException("passPhrase", "passPhrase should not be null when the public key is set.");
            }

            try
            {
                FunctionWrapper algorithm = parameters.the().aucg();
                int iterations = ReadCount(parameters.thh());
                byte[] encrypted = dav.ajko(algorithm, parameters.thi().annh(), iterations, password, false, plain);
                parameters = new AlgorithmParameters2(new BaseNodeType(algorithm, BigIntegerValue.bbqz(encrypted)), parameters.thi(), parameters.thh());
            }
            catch (Exception ex)
            {
                throw new IOException("Fail to encrypt data with the password:" + ex.ToString());
            }
        }

        return Encode(new KeyAlgorithmInfo2(keyData, parameters));
    }

    internal static WritableContent RequireContent(ElementItem item)
    {
        // A missing second part stops processing with a DataStateException rather than returning
        // null.
        return item.GetSecond() ?? throw new DataStateException("");
    }

    internal static byte[] ExtractBytes(ElementItem item)
    {
        return BodyBlock.annf(RequireContent(item)).annh();
    }

    internal static BodyBlock RequireValue(gog source)
    {
        return source.bdbq() ?? throw new DataStateException("");
    }

    internal static int ReadCount(Asn1Integer data)
    {
        if (data == null)
        {
            throw new ArgumentNullException("data");
        }

        // Fails unless axfu can produce the value as a single int.
        if (!data.axfu(out var value))
        {
            throw new InvalidOperationException("Expected single value.");
        }

        return CheckLength(value);
    }

    internal static int CheckLength(int size)
    {
        if (size < 0)
        {
            throw new InvalidOperationException("Size is negative.");
        }

        // The limit comes from CipherModes.blca with a default of 5000000. Under the default,
        // 10000 passes and 6000000 throws.
        int maximum = CipherModes.GetInt(CipherModes.blca, 5000000);
        if (size > maximum)
        {
            throw new InvalidOperationException(string.Format("Size of {0} is greater than the allowed maximum value of {1}.", size, maximum));
        }

        return size;
    }

    private static byte[] Encode(WritableContent content)
    {
        return content.ToBytesOf("");
    }
}
