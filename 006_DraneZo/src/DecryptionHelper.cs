/*
 * Builds a Rijndael decryptor with a 128-bit block, ECB mode and no padding, and copies one stream
 * into another through a decrypting CryptoStream.
 */
using System.IO;
using System.Security.Cryptography;

internal static class DecryptionHelper
{
    public static ICryptoTransform CreateAesDecryptor(byte[] key)
    {
        RijndaelManaged aesFabric = new RijndaelManaged { BlockSize = 128 };
        // The key size follows the key in bits, so a 32-byte key gives 256.
        aesFabric.KeySize = key.Length * 8;
        aesFabric.Key = key;
        aesFabric.IV = key;
        aesFabric.Mode = CipherMode.ECB;
        // With no padding, input must come in whole 16-byte blocks.
        aesFabric.Padding = PaddingMode.None;
        return aesFabric.CreateDecryptor();
    }

    public static void DecryptStream(Stream inputStream, Stream outputStream, ICryptoTransform preciseCipher)
    {
        CryptoStream decryptionStream = new CryptoStream(inputStream, preciseCipher, CryptoStreamMode.Read);
        UtilityHelpers.CopyStream(decryptionStream, outputStream);
    }
}
