/*
 * Builds Rijndael ECB decryptors from raw keys and streams decrypted data into an output stream
 * through edn.bhgp.
 */
using System.IO;
using System.Security.Cryptography;

internal static class RijndaelDecryption
{
    public static ICryptoTransform CreateDecryptor(byte[] key)
    {
        RijndaelManaged algorithm = new RijndaelManaged();
        algorithm.BlockSize = 128;
        algorithm.KeySize = key.Length * 8;
        algorithm.Key = key;
        // The key doubles as the IV, which must be 16 bytes for a 128-bit block, so only 16-byte
        // keys get past this line; ECB then ignores the IV.
        algorithm.IV = key;
        algorithm.Mode = CipherMode.ECB;
        algorithm.Padding = PaddingMode.None;
        ICryptoTransform result = algorithm.CreateDecryptor();
        return result;
    }

    public static void CopyDecrypted(Stream input, Stream output, ICryptoTransform transform)
    {
        CryptoStream cryptoStream = new CryptoStream(input, transform, CryptoStreamMode.Read);
        edn.bhgp(cryptoStream, output);
    }
}
