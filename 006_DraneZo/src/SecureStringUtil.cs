/*
 * Provides separate helpers that convert between string and SecureString, draw random integers
 * from a cryptographic generator, and validate a file path.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;

internal static class SecureStringUtil
{
	public static SecureString ToSecureString(string text)
	{
		SecureString secureString = new SecureString();
		// An empty string gives an empty SecureString. A null string throws at the Length access.
		if (text.Length > 0)
		{
			char[] array = text.ToCharArray();
			foreach (char c in array)
			{
				secureString.AppendChar(c);
			}
		}
		return secureString;
	}

	public static string ToPlainString(SecureString secureStr)
	{
		IntPtr intPtr = IntPtr.Zero;
		try
		{
			intPtr = Marshal.SecureStringToGlobalAllocUnicode(secureStr);
			return Marshal.PtrToStringUni(intPtr);
		}
		finally
		{
			// The unmanaged copy is zeroed and freed in finally, even if the string conversion
			// throws.
			Marshal.ZeroFreeGlobalAllocUnicode(intPtr);
		}
	}

	public static int NextRandomInt(int minValue, int maxValue)
	{
		if (minValue > maxValue)
		{
			throw new ArgumentException(StringTable5.Lookup(-845041085));
		}
		byte[] array = new byte[4];
		new RNGCryptoServiceProvider().GetBytes(array);
		// The four random bytes, read as a uint and divided by 4294967295, give a fraction from 0
		// to 1. With min 10, max 20 and a fraction of 0.5, the result is 10 + (int)(10 * 0.5) =
		// 15.
		double num = BitConverter.ToUInt32(array, 0) / 4294967295.0;
		return minValue + (int)((double)(maxValue - minValue) * num);
	}

	public static int NextRandomIntFrom(RNGCryptoServiceProvider rng, int minValue, int maxValue)
	{
		if (minValue > maxValue)
		{
			throw new ArgumentException(StringTable5.Lookup(-845041085));
		}
		byte[] array = new byte[4];
		rng.GetBytes(array);
		// The supplied generator is used in place of a new one; the scaling is the same as in
		// NextRandomInt.
		double num = BitConverter.ToUInt32(array, 0) / 4294967295.0;
		return minValue + (int)((double)(maxValue - minValue) * num);
	}

	public static string NormalizeFilePath(string filePath)
	{
		if (string.IsNullOrEmpty(filePath))
		{
			throw new ArgumentNullException();
		}
		filePath = filePath.Replace(StringTable5.Lookup(-844715376), StringTable5.Lookup(-845124656));
		filePath = Uri.UnescapeDataString(filePath);
		// After replacement and unescaping, the path must equal its own full local path with
		// trailing separators trimmed. The file name must also contain no invalid characters,
		// otherwise FileNotFoundException is thrown. A relative path makes the Uri constructor
		// throw.
		if (!Path.GetFullPath(new Uri(filePath).LocalPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Equals(filePath) || string.IsNullOrEmpty(filePath) || Path.GetFileName(filePath).IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
		{
			throw new FileNotFoundException(StringTable5.Lookup(-845124634));
		}
		return filePath;
	}
}
