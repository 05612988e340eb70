/*
 * Encrypts and decrypts strings through native Tclib32 calls, passing each call a 16-word
 * authentication block held in static fields. Every public path runs ClientAuthentication first,
 * which derives that block once from a fixed array and eight words from a native helper. The
 * decrypt variants all go through DecryptAsCharArray, which keeps the text up to the first NUL and
 * wipes its work buffer. Native int results are cast straight to ResultFlags.
 */
using System;
using System.Security;
using Encryption = Galtarix.Security.Encryption;

namespace Galtarix.Security
{
	internal class Encryption
	{
		/// <summary>
		/// Replaced by the derived block on the first ClientAuthentication call and reused by every
		/// later native call.
		/// </summary>
		private static uint[] M_cauth_blk = new uint[16];
		/// <summary>
		/// Set only after the block is assigned, so if the native helper throws, the flag stays
		/// false and the next call tries again.
		/// </summary>
		private static bool M_cauth_set = false;

		/// <summary>
		/// Encryption conversion rules
		/// </summary>
		[FlagsAttribute()]
		public enum ConvFlags
		{
			READ_STD = 0x0001,
			READ_STD_W = 0x0002,
			READ_BF = 0x0004,
			NO_AES = 0x0008,
			NO_UPGRADE = 0x0010,
			CREATE_DEF = 0x0020,
			EMPTY_VALUE = 0x0040,
			SHORT_CIPHER = 0x0080,
			WRITE_NEVER = 0x0100,
			WRITE_AMBIG = 0x0200,
			SHORT_PREFIX = 0x0400,
			DETECT_PREFIX = 0x0800,
		}

		/// <summary>
		/// Result codes
		/// </summary>
		[FlagsAttribute()]
		public enum ResultFlags
		{
			ERROR = 0x0001,
			WRITE_PREVENTED = 0x0002,
			AMBIGUOUS = 0x0004,
			FALLBACK_TO_COMMON = 0x0010,
			FALLBACK_TO_HKLM = 0x0020,
			FALLBACK_TO_DEFAULT = 0x0100
		}

		public static ResultFlags EncryptString(string s_decrypted, out string s_encrypted, 
			ConvFlags flags = ConvFlags.SHORT_PREFIX)
		{
			ClientAuthentication();
			uint bufferSize = Tclib32.GetEncryptionBufSizeW(s_decrypted, (int)flags);
			System.Text.StringBuilder buffer = new System.Text.StringBuilder((int)bufferSize);
			int result = Tclib32.EncryptStringExW("", s_decrypted, buffer, bufferSize, M_cauth_blk, 64, (int)flags, 0);
			s_encrypted = buffer.ToString();
			return (ResultFlags)result;
		}

		public static ResultFlags DecryptAsCharArray(string s_encrypted, out char[] arr_decrypted, 
			ConvFlags flags = ConvFlags.SHORT_PREFIX)
		{
			ClientAuthentication();
			uint bufferSize = Tclib32.GetDecryptionBufSizeW(s_encrypted, (int)flags);
			char[] buffer = new char[(int)bufferSize];
			int result = Tclib32.DecryptStringExW("", s_encrypted, buffer, bufferSize, M_cauth_blk, 64, (int)flags);
			// The scan stops at the first NUL or at bufferSize; a 10-char buffer holding "abc"
			// then NUL gives a 3-char result.
			int length = 0;
			while (length < bufferSize && buffer[length] != 0)
				++length;
			arr_decrypted = new char[length];
			Array.Copy(buffer, arr_decrypted, length);
			// Wipes the whole work buffer, including the part past the text.
			Array.Clear(buffer, 0, buffer.Length);
			return (ResultFlags)result;
		}

		public static ResultFlags DecryptAsSecureString(string s_encrypted, out SecureString s_decrypted, 
			ConvFlags flags = ConvFlags.SHORT_PREFIX)
		{
			char[] arr;
			ResultFlags retval = DecryptAsCharArray(s_encrypted, out arr, flags);
			s_decrypted = new SecureString();
			foreach (char ch in arr)
				s_decrypted.AppendChar(ch);
			Array.Clear(arr, 0, arr.Length);
			return retval;
		}

		public static ResultFlags DecryptAsString(string s_encrypted, out string s_decrypted, 
			ConvFlags flags = ConvFlags.SHORT_PREFIX)
		{
			char[] arr;
			ResultFlags retval = DecryptAsCharArray(s_encrypted, out arr, flags);
			s_decrypted = new string(arr);
			Array.Clear(arr, 0, arr.Length);
			return retval;
		}

		public static void ClientAuthentication()
		{
			if (!M_cauth_set)
			{
				uint[] buf = new uint[8];
				uint[] cauth = new uint[] {
					0x00000000, 0x00000000, 0x00000000, 0x00000000, 
					0x00000000, 0x00000000, 0x00000000, 0x00000000, 
					0x00000000, 0x00000000, 0x00000000, 0x00000000, 
					0x00000000, 0x00000000, 0x00000000, 0x00000000
				};
				// Only the low byte of the return value is used as the round count, so it ranges
				// from 0 to 255; a return of 0x1234 gives 0x34, which is 52 rounds.
				int rounds = Tclib32.tcLibHelper1(0x0100, buf, 32);

				EncryptCauth(cauth, buf, rounds & 0xFF);
				M_cauth_blk = cauth;
				M_cauth_set = true;
			}
		}

		/// <summary>
		/// Mixes data in place. Each round adds the constant to sum, then updates the 16 words in
		/// order. Each word is mixed with the word just updated (word 15 for the first) and with
		/// the key word at (sum + p) &amp; 7. uint arithmetic wraps, and zero rounds leave data
		/// unchanged.
		/// </summary>
		private static void EncryptCauth(uint[] data, uint[] key, int rounds)
		{
			uint sum = 0;
			const uint delta = 0x9e3779b9;
			while (rounds-- > 0)
			{
				sum += delta;
				uint y, z = data[16 - 1];
				for (int p = 0; p < 16; ++p)
				{
					y = data[p];
					y += (((z << 4) ^ (z >> 5)) + z) ^ (sum + key[(sum + p) & 7]);
					data[p] = y;
					z = data[p];
				}
			}
		}
	}
}
