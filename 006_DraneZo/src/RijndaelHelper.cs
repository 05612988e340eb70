using System.IO;
using System.Security.Cryptography;

/// <summary>
/// Internal additional methods of cryptograpfic algorithms.
/// </summary>
internal static class RijndaelHelper
{
    /// <summary>
    /// Gets AES-decrypting transform with defined key.
    /// </summary>
    public static ICryptoTransform CreateDecryptor(byte[] key)
    {
        var provider = new RijndaelManaged();
        //AES(Rijndael) uses 128-bit blocks for all supported key lengths.
        provider.BlockSize = 128;
        provider.KeySize = key.Length * 8;
        provider.Key = key;
        provider.IV = key;
        provider.Mode = CipherMode.ECB;
        provider.Padding = PaddingMode.None;
        
        return provider.CreateDecryptor();
    }

    /// <summary>
    /// Transforms input stream and writes into output.
    /// </summary>
    public static void DecryptStream(Stream str, Stream outStr, ICryptoTransform transform)
    {
        DataHelpers.CopyStream(new CryptoStream(str, transform, CryptoStreamMode.Read), outStr);
    }
}
