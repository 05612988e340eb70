/*
 * Creates and checks password verifier strings laid out as '$', an algorithm id, '$', a two-digit
 * spin count, '$', 22 characters of encoded salt and 31 of encoded hash. HashPasswordWithAlgorithm
 * validates its inputs and turns the password into a key for ComputeVerifier, which runs
 * HashEngine.Compute and builds the string with AppendEncoded. VerifyPassword parses the id, count
 * and salt back out, with DecodeSalt reversing the salt encoding, then rebuilds the verifier and
 * compares the two strings. The static constructor builds the 64-character alphabet, its reverse
 * table and the set of accepted ids.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class PasswordHashCodec
{
	public PasswordHashCodec()
	{
	}

	private static string ComputeVerifier(string algorithm, byte[] key, byte[] salt, int spinCount)
	{
		if (!PasswordHashCodec.SupportedAlgorithms.Contains(algorithm))
		{
			throw new ArgumentException("'" + algorithm + "' is not a valid algorithm identifier.", "algorithm");
		}
		// The id only affects validation and the text of the string; it is not passed to
		// HashEngine.Compute.
		byte[] hash = HashEngine.Compute(key, salt, spinCount, false);
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(60);
		stringBuilder.Append('$');
		stringBuilder.Append(algorithm);
		stringBuilder.Append('$');
		// Counts below 10 get a leading zero so the count always takes two characters; for example
		// 4 becomes "04".
		stringBuilder.Append((spinCount < 10) ? ("0" + spinCount) : spinCount.ToString());
		stringBuilder.Append('$');
		PasswordHashCodec.AppendEncoded(stringBuilder, salt);
		PasswordHashCodec.AppendEncoded(stringBuilder, hash);
		return stringBuilder.ToString();
	}

	public static string HashPassword(char[] password, byte[] salt, int spinCount)
	{
		return PasswordHashCodec.HashPasswordWithAlgorithm(PasswordHashCodec.DefaultAlgorithm, password, salt, spinCount);
	}

	public static string HashPasswordWithAlgorithm(string algorithm, char[] password, byte[] salt, int spinCount)
	{
		if (!PasswordHashCodec.SupportedAlgorithms.Contains(algorithm))
		{
			throw new ArgumentException("'" + algorithm + "' is not a valid algorithm identifier.", "algorithm");
		}
		if (password == null)
		{
			throw new ArgumentNullException("pwd");
		}
		if (salt == null)
		{
			throw new ArgumentNullException("saltValue");
		}
		if (salt.Length != 16)
		{
			throw new ProcessingBaseException("Invalid saltValue length: " + salt.Length);
		}
		if (spinCount < 4 || spinCount > 31)
		{
			throw new ArgumentException("Invalid spinCount amount, the valid range is 4 to 31.", "spinCount");
		}
		byte[] bytes = TextCodec2.GetBytes(password);
		// The key is one byte longer than the encoded password, capped at 72. For example, 5 bytes
		// give a 6-byte key and 100 bytes give 72.
		byte[] key = ArrayCopier.CopyOf(bytes, global::System.Math.Min(72, bytes.Length + 1));
		string result;
		// Both buffers are cleared in the finally block, even when hashing throws.
		try
		{
			result = PasswordHashCodec.ComputeVerifier(algorithm, key, salt, spinCount);
		}
		finally
		{
			ArrayCopier.Clear(bytes);
			ArrayCopier.Clear(key);
		}
		return result;
	}

	public static bool VerifyPassword(string verifier, char[] password)
	{
		// With the default id "sha512", a verifier is 8 + 2 + 1 + 22 + 31 = 64 characters long;
		// anything shorter than 60 is rejected before parsing.
		if (verifier.Length < 60)
		{
			throw new ProcessingBaseException("The verifier string must be at least 60 bytes in size, the length was '" + verifier.Length + "'. Are you sure the response string was complete?");
		}
		// The id runs from 1 up to the second '$', which sits 57 characters before the end; two
		// count digits follow it, then a third '$'. The header plus 22 + 31 make the whole length.
		int idEnd = verifier.Length - 57;
		if (verifier[0] != '$' || verifier[idEnd] != '$' || verifier[idEnd + 3] != '$')
		{
			throw new ArgumentException("The protection string is not valid, expected the '$' character around the algorithm id and the spin count", "verifier");
		}
		string algorithm = verifier.Substring(1, idEnd - 1);
		if (!PasswordHashCodec.SupportedAlgorithms.Contains(algorithm))
		{
			throw new ArgumentException("'" + algorithm + "' is not a valid algorithm identifier.", "verifier");
		}
		int spinCount;
		if (!int.TryParse(verifier.Substring(idEnd + 1, 2), out spinCount))
		{
			throw new ArgumentException("Invalid spinCount amount: " + verifier.Substring(idEnd + 1, 2), "verifier");
		}
		if (spinCount < 4 || spinCount > 31)
		{
			throw new ArgumentException("Invalid spinCount amount: " + spinCount + ". The valid range is 4 to 31.");
		}
		// The password is checked for null only after every format check has passed.
		if (password == null)
		{
			throw new ArgumentNullException("pwd", "A null value cannot be used to check an encrypted verifier. Empty strings however are valid.");
		}
		// The alphabet has no '$', so the last '$' is the one after the spin count; in a
		// 64-character verifier the salt spans indexes 11 to 32.
		int saltStart = verifier.LastIndexOf('$') + 1;
		int saltEnd = verifier.Length - 31;
		byte[] salt = PasswordHashCodec.DecodeSalt(verifier.Substring(saltStart, saltEnd - saltStart));
		string expected = PasswordHashCodec.HashPasswordWithAlgorithm(algorithm, password, salt, spinCount);
		// The whole rebuilt string, id and count included, must equal the input under ordinal
		// comparison.
		return verifier.Equals(expected);
	}

	private static void AppendEncoded(System.Text.StringBuilder builder, byte[] input)
	{
		// Only 16-byte salts and 24-byte hashes are accepted. A salt is extended to 18 bytes,
		// which gives 24 characters of which 22 are kept. A hash has its last byte zeroed in the
		// caller's array, which gives 32 characters of which 31 are kept.
		if (input.Length != 24 && input.Length != 16)
		{
			throw new ProcessingBaseException("Invalid length of given input: " + input.Length + ". The input must be 24 or 16 bytes in size.");
		}
		bool isSalt = false;
		if (input.Length == 16)
		{
			isSalt = true;
			input = ArrayCopier.CopyOf(input, 18);
		}
		else
		{
			input[input.Length - 1] = 0;
		}
		MemoryStream memoryStream = new MemoryStream();
		for (int i = 0; i < input.Length; i += 3)
		{
			// Each three bytes become four characters of six bits each, high bits first.
			uint first = (uint)input[i];
			uint second = (uint)input[i + 1];
			uint third = (uint)input[i + 2];
			memoryStream.WriteByte(PasswordHashCodec.EncodingTable[(int)(first >> 2)]);
			memoryStream.WriteByte(PasswordHashCodec.EncodingTable[((int)(first << 4 & 63U | second >> 4))]);
			memoryStream.WriteByte(PasswordHashCodec.EncodingTable[((int)(second << 2 & 63U | third >> 6))]);
			memoryStream.WriteByte(PasswordHashCodec.EncodingTable[(int)(third & 63U)]);
		}
		byte[] buffer = memoryStream.GetBuffer();
		int length = Convert.ToInt32(memoryStream.Length);
		int count = isSalt ? 22 : (length - 1);
		TextCodec2.AppendString(builder, buffer, 0, count);
	}

	private static byte[] DecodeSalt(string text)
	{
		if (text.Length != 22)
		{
			throw new ProcessingBaseException("The input element must be 22 bytes in size, input given: " + text.Length + ".");
		}
		// Two trailing '\0' characters pad the 22 to a multiple of four. Their table value only
		// reaches bytes 16 and 17, which are dropped.
		char[] chars = new char[24];
		text.CopyTo(0, chars, 0, 22);
		// Only characters from '.' to 'z', excluding ':' to '@', pass this check.
		for (int i = 0; i < 22; i++)
		{
			int code = Convert.ToInt32(chars[i]);
			if (code > 122 || code < 46 || (code > 57 && code < 65))
			{
				throw new ArgumentException("The value is not a valid base64 string char, the given char was: " + code, "input");
			}
		}
		MemoryStream memoryStream = new MemoryStream(16);
		for (int j = 0; j < 24; j += 4)
		{
			byte b = PasswordHashCodec.DecodingTable[(int)chars[j]];
			byte b2 = PasswordHashCodec.DecodingTable[(int)chars[j + 1]];
			byte b3 = PasswordHashCodec.DecodingTable[(int)chars[j + 2]];
			byte b4 = PasswordHashCodec.DecodingTable[(int)chars[j + 3]];
			memoryStream.WriteByte((byte)(b << 2 | b2 >> 4));
			memoryStream.WriteByte((byte)(b2 << 4 | b3 >> 2));
			memoryStream.WriteByte((byte)(b3 << 6 | b4));
		}
		// The six groups give 18 bytes, of which the first 16 are the salt.
		return ArrayCopier.CopyOf(memoryStream.GetBuffer(), 16);
	}

	static PasswordHashCodec()
	{
		// The alphabet runs '.', '/', 'A' to 'Z', 'a' to 'z', then '0' to '9'. DecodingTable maps
		// each of these back to its position and every other ASCII code to 0xFF.
		byte[] table = new byte[64];
		table[0] = 46;
		table[1] = 47;
		for (int i = 0; i <= 25; i++)
		{
			table[i + 2] = (byte)(65 + i);
		}
		for (int j = 0; j <= 25; j++)
		{
			table[j + 28] = (byte)(97 + j);
		}
		for (int k = 0; k <= 9; k++)
		{
			table[k + 54] = (byte)(48 + k);
		}
		PasswordHashCodec.EncodingTable = table;
		PasswordHashCodec.DecodingTable = new byte[128];
		PasswordHashCodec.DefaultAlgorithm = "sha512";
		PasswordHashCodec.SupportedAlgorithms = new HashSet<string>();
		// The repeated Add is ignored, so the set holds two ids, "sha512" and "SHA512", and
		// lookups are case-sensitive.
		PasswordHashCodec.SupportedAlgorithms.Add("sha512");
		PasswordHashCodec.SupportedAlgorithms.Add("sha512");
		PasswordHashCodec.SupportedAlgorithms.Add("SHA512");
		ArrayCopier.Fill(PasswordHashCodec.DecodingTable, byte.MaxValue);
		for (int l = 0; l < PasswordHashCodec.EncodingTable.Length; l++)
		{
			PasswordHashCodec.DecodingTable[(int)PasswordHashCodec.EncodingTable[l]] = (byte)l;
		}
	}

	private static readonly byte[] EncodingTable;

	private static readonly byte[] DecodingTable;

	private static readonly string DefaultAlgorithm;

	private static readonly HashSet<string> SupportedAlgorithms;
}
