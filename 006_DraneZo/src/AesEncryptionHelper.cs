/*
 * Encrypts and decrypts byte arrays with AES. Each call sets up a new AesCipher and feeds it the
 * data through a MemoryStream. The Encrypt overloads all lead to the five-argument version, which
 * fills in padding on and CBC mode as defaults. The two-argument Encrypt puts a random 16-byte IV
 * in front of the ciphertext, and Decrypt(data, key, usePadding) reads the first 16 bytes back as
 * the IV. Decryption always uses CBC.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;

internal sealed class AesEncryptionHelper
{
	public static byte[] Encrypt(byte[] data, byte[] iv, byte[] key, bool usePadding, CipherMode mode)
	{
		// Empty input returns early only when padding is off. With padding on, an empty array
		// still goes through the cipher.
		bool flag = data == null || (data.Length == 0 && !usePadding);
		byte[] result;
		if (flag)
		{
			result = new byte[0];
		}
		else
		{
			bool flag2 = iv == null;
			if (flag2)
			{
				// A null IV is replaced by a new 16-byte array, so callers may omit it.
				iv = new byte[16];
			}
			AesCipher cipher = new AesCipher();
			cipher.SetMode(mode);
			cipher.SetInitVector(iv);
			cipher.SetUsePadding(usePadding);
			cipher.SetKey(key);
			using (MemoryStream memoryStream = new MemoryStream(data))
			{
				result = cipher.EncryptStream(memoryStream);
			}
		}
		return result;
	}

	public static byte[] Encrypt(byte[] data, byte[] iv, byte[] key, CipherMode mode)
	{
		return AesEncryptionHelper.Encrypt(data, iv, key, true, mode);
	}

	public static byte[] Encrypt(byte[] data, byte[] iv, byte[] key, bool usePadding)
	{
		return AesEncryptionHelper.Encrypt(data, iv, key, usePadding, CipherMode.CBC);
	}

	private static byte[] Encrypt(byte[] data, byte[] iv, byte[] key)
	{
		return AesEncryptionHelper.Encrypt(data, iv, key, true);
	}

	public static byte[] Encrypt(byte[] data, byte[] key)
	{
		byte[] iv = new byte[16];
		new RNGCryptoServiceProvider().GetBytes(iv);
		byte[] encrypted = AesEncryptionHelper.Encrypt(data, iv, key);
		// The output is the 16 IV bytes followed by the ciphertext, which is the layout the
		// IV-splitting Decrypt overload expects.
		byte[] result = new byte[iv.Length + encrypted.Length];
		Array.Copy(iv, 0, result, 0, iv.Length);
		Array.Copy(encrypted, 0, result, iv.Length, encrypted.Length);
		return result;
	}

	public static byte[] Decrypt(byte[] data, byte[] iv, byte[] key, bool usePadding)
	{
		bool flag = data == null || data.Length == 0;
		byte[] result;
		if (flag)
		{
			result = new byte[0];
		}
		else
		{
			bool flag2 = iv == null;
			if (flag2)
			{
				iv = new byte[16];
			}
			AesCipher cipher = new AesCipher();
			cipher.SetMode(CipherMode.CBC);
			cipher.SetInitVector(iv);
			cipher.SetUsePadding(usePadding);
			cipher.SetKey(key);
			using (MemoryStream memoryStream = new MemoryStream(data))
			{
				result = cipher.DecryptStream(memoryStream);
			}
		}
		return result;
	}

	public static byte[] Decrypt(byte[] data, byte[] key, bool usePadding)
	{
		byte[] payload;
		// data must not be null, because its Length is read before any check. For 48 bytes the IV
		// is bytes 0–15 and the payload is the other 32. Input of 16 bytes or fewer is kept whole
		// as the payload and also copied into the start of the IV.
		bool flag = data.Length <= 16;
		if (flag)
		{
			payload = new byte[data.Length];
			Array.Copy(data, 0, payload, 0, payload.Length);
		}
		else
		{
			payload = new byte[data.Length - 16];
			Array.Copy(data, 16, payload, 0, payload.Length);
		}
		byte[] iv = new byte[16];
		Array.Copy(data, 0, iv, 0, (data.Length <= 16) ? data.Length : iv.Length);
		return AesEncryptionHelper.Decrypt(payload, iv, key, usePadding);
	}
}
