/*
 * Implements the RC4 (ARCFOUR) stream cipher behind a create, init, encode and decode API that
 * returns rtlCipherError codes instead of throwing. A caller creates a CipherARCFOUR_Impl,
 * initialises it with a key and a direction, and then passes buffers to encode or decode. Encode
 * and decode run the same keystream XOR, so they are interchangeable, and each call advances the
 * state held in the cipher's context. There are two key schedules: the standard one, which repeats
 * the key to fill 256 bytes, and a variant that consumes exactly 16 key bytes.
 */
using System.Diagnostics;

namespace Aspose.Cells.Encryption
{
	internal class Cipher
	{
		private Cipher()
		{
		}

		/// <summary>
		/// Only ARCFOUR is accepted. Any other algorithm hits Debug.Fail, which only stops debug
		/// builds, and returns null; a mode other than stream also returns null.
		/// </summary>
		public static CipherARCFOUR_Impl rtl_cipher_create(rtlCipherAlgorithm Algorithm, rtlCipherMode Mode)
		{
			CipherARCFOUR_Impl result = null;
			rtlCipherAlgorithm rtlCipherAlgorithm = Algorithm;
			if (rtlCipherAlgorithm == rtlCipherAlgorithm.rtl_Cipher_AlgorithmARCFOUR)
			{
				result = rtl_cipher_createARCFOUR(Mode);
			}
			else
			{
				Debug.Fail("Invalid Algorithm");
			}
			return result;
		}

		/// <summary>
		/// The public entry points only reject a null cipher and pass everything else on. The
		/// ARCFOUR routines repeat that check and add the algorithm and direction checks.
		/// </summary>
		public static rtlCipherError rtl_cipher_init(CipherARCFOUR_Impl Cipher, rtlCipherDirection Direction, byte[] pKeyData, uint nKeyLen, byte[] pArgData, uint nArgLen)
		{
			if (Cipher == null)
			{
				return rtlCipherError.rtl_Cipher_E_Argument;
			}
			return rtl_cipher_initARCFOUR(Cipher, Direction, pKeyData, nKeyLen, pArgData, nArgLen);
		}

		/// <summary>
		/// Runs the same checks as rtl_cipher_init but selects the 16-byte key schedule. pArgData
		/// and nArgLen are passed on, but neither schedule reads them.
		/// </summary>
		public static rtlCipherError dss_cipher_init(CipherARCFOUR_Impl Cipher, rtlCipherDirection Direction, byte[] pKeyData, uint nKeyLen, byte[] pArgData, uint nArgLen)
		{
			if (Cipher == null)
			{
				return rtlCipherError.rtl_Cipher_E_Argument;
			}
			return dssenh_cipher_initARCFOUR(Cipher, Direction, pKeyData, nKeyLen, pArgData, nArgLen);
		}

		/// <summary>
		/// Decode and encode reach the same keystream routine, so decoding means running the cipher
		/// again from the same key and stream position.
		/// </summary>
		public static rtlCipherError rtl_cipher_decode(CipherARCFOUR_Impl Cipher, byte[] pData, uint nDataOffset, uint nDatLen, byte[] pBuffer, uint nBuffOffset, uint nBufLen)
		{
			if (Cipher == null)
			{
				return rtlCipherError.rtl_Cipher_E_Argument;
			}
			return rtl_cipher_decodeARCFOUR(Cipher, pData, nDataOffset, nDatLen, pBuffer, nBuffOffset, nBufLen);
		}

		public static rtlCipherError rtl_cipher_encode(CipherARCFOUR_Impl Cipher, byte[] pData, uint nDataOffset, uint nDatLen, byte[] pBuffer, uint nBuffOffset, uint nBufLen)
		{
			if (Cipher == null)
			{
				return rtlCipherError.rtl_Cipher_E_Argument;
			}
			return rtl_cipher_encodeARCFOUR(Cipher, pData, nDataOffset, nDatLen, pBuffer, nBuffOffset, nBufLen);
		}

		/// <summary>
		/// The direction starts as Invalid, so encode and decode return E_Direction until an init
		/// call sets it. The nested initializer sets fields on the Cipher_Impl already created by
		/// the field initializer.
		/// </summary>
		private static CipherARCFOUR_Impl rtl_cipher_createARCFOUR(rtlCipherMode Mode)
		{
			if (Mode != rtlCipherMode.rtl_Cipher_ModeStream)
			{
				return null;
			}
			return new CipherARCFOUR_Impl
			{
				m_cipher = 
				{
					m_algorithm = rtlCipherAlgorithm.rtl_Cipher_AlgorithmARCFOUR,
					m_direction = rtlCipherDirection.rtl_Cipher_DirectionInvalid,
					m_mode = rtlCipherMode.rtl_Cipher_ModeStream
				}
			};
		}

		private static rtlCipherError rtl_cipher_initARCFOUR(CipherARCFOUR_Impl Cipher, rtlCipherDirection Direction, byte[] pKeyData, uint nKeyLen, byte[] pArgData, uint nArgLen)
		{
			CipherARCFOUR_Impl cipherARCFOUR_Impl = Cipher;
			if (cipherARCFOUR_Impl == null || pKeyData == null)
			{
				return rtlCipherError.rtl_Cipher_E_Argument;
			}
			if (cipherARCFOUR_Impl.m_cipher.m_algorithm != rtlCipherAlgorithm.rtl_Cipher_AlgorithmARCFOUR)
			{
				return rtlCipherError.rtl_Cipher_E_Algorithm;
			}
			// The direction is recorded before the key schedule runs. Any value other than Invalid
			// works, because encode and decode only check that it is not Invalid.
			if (Direction != rtlCipherDirection.rtl_Cipher_DirectionInvalid)
			{
				cipherARCFOUR_Impl.m_cipher.m_direction = Direction;
			}
			else
			{
				return rtlCipherError.rtl_Cipher_E_Direction;
			}
			return rtl_cipherARCFOUR_init_Impl(cipherARCFOUR_Impl.m_context, pKeyData, nKeyLen, pArgData, nArgLen);
		}

		private static rtlCipherError dssenh_cipher_initARCFOUR(CipherARCFOUR_Impl Cipher, rtlCipherDirection Direction, byte[] pKeyData, uint nKeyLen, byte[] pArgData, uint nArgLen)
		{
			CipherARCFOUR_Impl cipherARCFOUR_Impl = Cipher;
			if (cipherARCFOUR_Impl == null || pKeyData == null)
			{
				return rtlCipherError.rtl_Cipher_E_Argument;
			}
			if (cipherARCFOUR_Impl.m_cipher.m_algorithm != rtlCipherAlgorithm.rtl_Cipher_AlgorithmARCFOUR)
			{
				return rtlCipherError.rtl_Cipher_E_Algorithm;
			}
			if (Direction != rtlCipherDirection.rtl_Cipher_DirectionInvalid)
			{
				cipherARCFOUR_Impl.m_cipher.m_direction = Direction;
			}
			else
			{
				return rtlCipherError.rtl_Cipher_E_Direction;
			}
			return dssenh_cipherARCFOUR_init_Impl(cipherARCFOUR_Impl.m_context, pKeyData, nKeyLen, pArgData, nArgLen);
		}

		/// <summary>
		/// This key schedule sets S to the identity and then runs the swap pass in 16 groups of 16,
		/// using the position within the group as the key index. pKeyData must therefore hold at
		/// least 16 bytes, and nKeyLen is never read.
		/// </summary>
		private static rtlCipherError dssenh_cipherARCFOUR_init_Impl(ContextARCFOUR_Impl ctx, byte[] pKeyData, uint nKeyLen, byte[] pArgData, uint nArgLen)
		{
			uint[] s = ctx.m_S;
			for (uint num = 0u; num < 256u; num += 1u)
			{
				s[(int)num] = num;
			}
			byte b = 0;
			for (uint num = 0u; num < 256u; num += 16u)
			{
				for (uint num2 = 0u; num2 < 16u; num2 += 1u)
				{
					// b is a byte, so in the default unchecked context the running index wraps
					// modulo 256 by itself; for example, 250 + 10 stores 4.
					b += (byte)((s[(int)(num + num2)] + (uint)pKeyData[(int)num2]) % 256u);
					byte b2 = (byte)s[(int)(num + num2)];
					s[(int)(num + num2)] = s[(int)b];
					s[(int)b] = (uint)b2;
				}
			}
			// X and Y restart at zero, so the next encode or decode begins a fresh keystream for
			// this key.
			ctx.m_X = 0u;
			ctx.m_Y = 0u;
			return rtlCipherError.rtl_Cipher_E_None;
		}

		/// <summary>
		/// Standard key schedule: the key is repeated into a 256-byte array and then mixed into the
		/// identity permutation with one swap per position.
		/// </summary>
		private static rtlCipherError rtl_cipherARCFOUR_init_Impl(ContextARCFOUR_Impl ctx, byte[] pKeyData, uint nKeyLen, byte[] pArgData, uint nArgLen)
		{
			byte[] array = new byte[256];
			uint[] s = ctx.m_S;
			for (uint num = 0u; num < 256u; num += 1u)
			{
				s[(int)num] = num;
			}
			uint num2 = 0u;
			uint num3 = 256u;
			// Whole copies of the key are written while more than nKeyLen bytes remain, and the
			// following loop fills the tail. With nKeyLen 5 that gives 51 copies reaching index
			// 254, then pKeyData[0] at index 255. With nKeyLen 16 it gives 15 copies, then a full
			// 16th.
			while (num3 > nKeyLen)
			{
				for (uint num4 = 0u; num4 < nKeyLen; num4 += 1u)
				{
					array[(int)(num2 + num4)] = pKeyData[(int)num4];
				}
				num2 += nKeyLen;
				num3 -= nKeyLen;
			}
			for (uint num4 = 0u; num4 < num3; num4 += 1u)
			{
				array[(int)(num2 + num4)] = pKeyData[(int)num4];
			}
			uint num5 = 0u;
			for (uint num = 0u; num < 256u; num += 1u)
			{
				// j accumulates modulo 256, so every swap index stays inside S.
				num5 = (num5 + s[(int)num] + (uint)array[(int)num]) % 256u;
				uint num7 = s[(int)num];
				s[(int)num] = s[(int)num5];
				s[(int)num5] = num7;
			}
			ctx.m_X = 0u;
			ctx.m_Y = 0u;
			return rtlCipherError.rtl_Cipher_E_None;
		}

		private static rtlCipherError rtl_cipher_decodeARCFOUR(CipherARCFOUR_Impl Cipher, byte[] pData, uint nDataOffset, uint nDatLen, byte[] pBuffer, uint nBuffOffset, uint nBufLen)
		{
			CipherARCFOUR_Impl cipherARCFOUR_Impl = Cipher;
			if (cipherARCFOUR_Impl == null)
			{
				return rtlCipherError.rtl_Cipher_E_Argument;
			}
			if (cipherARCFOUR_Impl.m_cipher.m_algorithm != rtlCipherAlgorithm.rtl_Cipher_AlgorithmARCFOUR)
			{
				return rtlCipherError.rtl_Cipher_E_Algorithm;
			}
			if (cipherARCFOUR_Impl.m_cipher.m_direction == rtlCipherDirection.rtl_Cipher_DirectionInvalid)
			{
				return rtlCipherError.rtl_Cipher_E_Direction;
			}
			return rtl_cipherARCFOUR_update_Impl(cipherARCFOUR_Impl.m_context, pData, nDataOffset, nDatLen, pBuffer, nBuffOffset, nBufLen);
		}

		/// <summary>
		/// For each byte, X steps by one and Y by S[X]. The two entries are swapped and the input
		/// is XORed with S[(S[X]+S[Y]) mod 256]. X and Y are written back every byte, so a later
		/// call continues the same stream.
		/// </summary>
		private static rtlCipherError rtl_cipherARCFOUR_update_Impl(ContextARCFOUR_Impl ctx, byte[] pData, uint nDataOffset, uint nDatLen, byte[] pBuffer, uint nBuffOffset, uint nBufLen)
		{
			if (pData == null || pBuffer == null)
			{
				return rtlCipherError.rtl_Cipher_E_Argument;
			}
			// A zero length is rejected as a buffer-size error, and so is input longer than
			// nBufLen. Offsets are not checked, so an out-of-range offset raises
			// IndexOutOfRangeException.
			if (0u >= nDatLen || nDatLen > nBufLen)
			{
				return rtlCipherError.rtl_Cipher_E_BufferSize;
			}
			uint[] s = ctx.m_S;
			for (uint num = 0u; num < nDatLen; num += 1u)
			{
				uint x = ctx.m_X;
				uint y = ctx.m_Y;
				x = (x + 1u) % 256u;
				y = (y + s[(int)x]) % 256u;
				ctx.m_X = x;
				ctx.m_Y = y;
				uint num2 = s[(int)x];
				s[(int)x] = s[(int)y];
				s[(int)y] = num2;
				num2 = (s[(int)x] + s[(int)y]) % 256u;
				// pData and pBuffer may be the same array at the same offset, because each byte is
				// read before it is overwritten.
				pBuffer[(int)(nBuffOffset + num)] = (byte)(pData[(int)(nDataOffset + num)] ^ (byte)(s[(int)num2] & 255u));
			}
			return rtlCipherError.rtl_Cipher_E_None;
		}

		/// <summary>
		/// Same path as decode, because XOR with the same keystream undoes itself.
		/// </summary>
		private static rtlCipherError rtl_cipher_encodeARCFOUR(CipherARCFOUR_Impl Cipher, byte[] pData, uint nDataOffset, uint nDatLen, byte[] pBuffer, uint nBuffOffset, uint nBufLen)
		{
			CipherARCFOUR_Impl cipherARCFOUR_Impl = Cipher;
			if (cipherARCFOUR_Impl == null)
			{
				return rtlCipherError.rtl_Cipher_E_Argument;
			}
			if (cipherARCFOUR_Impl.m_cipher.m_algorithm != rtlCipherAlgorithm.rtl_Cipher_AlgorithmARCFOUR)
			{
				return rtlCipherError.rtl_Cipher_E_Algorithm;
			}
			if (cipherARCFOUR_Impl.m_cipher.m_direction == rtlCipherDirection.rtl_Cipher_DirectionInvalid)
			{
				return rtlCipherError.rtl_Cipher_E_Direction;
			}
			return rtl_cipherARCFOUR_update_Impl(cipherARCFOUR_Impl.m_context, pData, nDataOffset, nDatLen, pBuffer, nBuffOffset, nBufLen);
		}
	}
}
