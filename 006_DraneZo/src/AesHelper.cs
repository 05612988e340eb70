/*
 * Runs byte arrays through a qih provider: each path that reaches it sets mode, IV, padding flag
 * and key on a new instance, wraps the input in a MemoryStream and returns the output of ehzx or
 * ehzy. AesEncrypt draws a random 16-byte IV and returns it ahead of the padded CBC output.
 * AesDecrypt reads input in that same layout and passes the leading 16 bytes as the IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;

internal sealed class AesHelper
{
    /// <summary>
    /// Null data, or empty data without padding, returns an empty array without creating a provider. A null IV is replaced
    /// by a new 16-byte array, one AES block.
    /// </summary>
    public static byte[] AesProcess(byte[] data, byte[] iv, byte[] key, bool pad, CipherMode mode)
    {
        if (data == null || (data.Length == 0 && !pad))
        {
            return new byte[0];
        }

        if (iv == null)
        {
            iv = new byte[16];
        }

        qih provider = new qih();
        provider.ehzv(mode);
        provider.ehzr(iv);
        provider.ehzt(pad);
        provider.ehzw(key);

        using (MemoryStream stream = new MemoryStream(data))
        {
            return provider.ehzx(stream);
        }
    }

    public static byte[] AesProcessWithMode(byte[] data, byte[] iv, byte[] key, CipherMode mode)
    {
        return AesProcess(data, iv, key, true, mode);
    }

    public static byte[] AesProcessCbc(byte[] data, byte[] iv, byte[] key, bool pad)
    {
        return AesProcess(data, iv, key, pad, CipherMode.CBC);
    }

    private static byte[] AesProcessPadded(byte[] data, byte[] iv, byte[] key)
    {
        return AesProcessCbc(data, iv, key, true);
    }

    public static byte[] AesEncrypt(byte[] data, byte[] key)
    {
        byte[] iv = new byte[16];
        new RNGCryptoServiceProvider().GetBytes(iv);
        byte[] encryptedData = AesProcessPadded(data, iv, key);

        // The output is the 16 IV bytes followed by the processed data, which is the layout
        // AesDecrypt splits apart.
        byte[] vivi = new byte[iv.Length + encryptedData.Length];
        Array.Copy(iv, 0, vivi, 0, iv.Length);
        Array.Copy(encryptedData, 0, vivi, iv.Length, encryptedData.Length);
        return vivi;
    }

    public static byte[] AesDecryptCbc(byte[] data, byte[] iv, byte[] key, bool pad)
    {
        // Unlike AesProcess, empty data returns an empty array here even when padding is
        // requested.
        if (data == null || data.Length == 0)
        {
            return new byte[0];
        }

        if (iv == null)
        {
            iv = new byte[16];
        }

        qih provider = new qih();
        provider.ehzv(CipherMode.CBC);
        provider.ehzr(iv);
        provider.ehzt(pad);
        provider.ehzw(key);

        using (MemoryStream stream = new MemoryStream(data))
        {
            return provider.ehzy(stream);
        }
    }

    public static byte[] AesDecrypt(byte[] data, byte[] key, bool pad)
    {
        byte[] iv;
        // Null data throws here. For input over 16 bytes, the local iv gets everything after the
        // first 16 bytes and truedata gets the first 16. The final call passes them as data and
        // IV, in that order, so a 48-byte input yields 32 data bytes under the leading 16.
        if (data.Length <= 16)
        {
            iv = new byte[data.Length];
            Array.Copy(data, 0, iv, 0, iv.Length);
        }
        else
        {
            iv = new byte[data.Length - 16];
            Array.Copy(data, 16, iv, 0, iv.Length);
        }

        byte[] truedata = new byte[16];
        Array.Copy(data, 0, truedata, 0, data.Length <= 16 ? data.Length : truedata.Length);

        return AesDecryptCbc(iv, truedata, key, pad);
    }
}
