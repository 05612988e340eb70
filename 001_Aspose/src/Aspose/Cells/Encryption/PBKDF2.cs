/*
 * Derives keys by PBKDF2 with HMAC-SHA1 as the pseudorandom function. DeriveKey works out how many
 * MAC-sized blocks cover the requested length and fills each one with F. Each block is the XOR of
 * a chain of HMAC outputs, seeded with the salt followed by the 4-byte block index. The output is
 * cut to the requested length when the last block is only partly needed.
 */
using Aspose.Cells.Internal.Porting;
using System;

namespace Aspose.Cells.Encryption
{
    internal class PBKDF2
    {
        /// <summary>
        ///  https://www.ietf.org/rfc/rfc2898.txt
        /// </summary>
        /// <param name="iterationCount">iterator times</param>
        /// <param name="dkLen">desired length in bytes of the derived key DK.</param>
        [JavaThrows(true)]
        public static byte[] DeriveKey(byte[] password, byte[] salt, int iterationCount, int dkLen)
        {
            PalMAC hmac = new PalMAC("HmacSHA1");
            hmac.Init(password);
            int macLen = hmac.GetMacLength();

            // With dkLen 32 and a 20-byte SHA-1 MAC, l = 2 and lastLength = 12, so 40 bytes are
            // computed and cut to 32; with dkLen 20, l = 1, lastLength = 20, and the buffer is
            // returned whole.
            int l = Ceil(dkLen, macLen);

            int lastLength = dkLen - (l - 1) * macLen;
            byte[] result = new byte[l * macLen];

            int offset = 0;
            for (int i = 1; i <= l; i++)
            {
                F(result, offset, hmac, salt, iterationCount, i);
                offset += macLen;
            }

            if (lastLength < macLen)
            {
                byte[] dk = new byte[dkLen];
                Array.Copy(result, 0, dk, 0, dkLen);
                return dk;

            }

            return result;
        }

        /// <summary>
        /// Integer ceiling for positive values: (32, 20) gives 1 + 1 = 2, and (40, 20) gives 2 + 0
        /// = 2.
        /// </summary>
        public static int Ceil(int a, int b)
        {
            int m = 0;
            if (a % b > 0)
            {
                m = 1;
            }
            return a / b + m;
        }

        /// <summary>
        /// U1 = PRF(s || INT(blockIndex)), then each later U is the PRF of the one before, and all
        /// are XORed into block; with c = 0 the block stays all zeros.
        /// </summary>
        private static void F(byte[] dest, int offset, PalMAC prf, byte[] s, int c, int blockIndex)
        {
            int hLen = prf.GetMacLength();

            byte[] block = new byte[hLen];

            byte[] sInt = new byte[s.Length + 4];

            byte[] U;

            Array.Copy(s, 0, sInt, 0, s.Length);
            INT(sInt, s.Length, blockIndex);
            U = sInt;
            for (int i = 0; i < c; i++)
            {
                U = prf.DoFinal(U);
                Xor(block, U);
            }

            Array.Copy(block, 0, dest, offset, hLen);
        }

        private static void Xor(byte[] dest, byte[] src)
        {
            for (int i = 0; i < dest.Length; i++)
            {
                dest[i] = (byte)(dest[i] ^ src[i]);
            }
        }

        /// <summary>
        /// Writes i big-endian; the byte cast keeps the low 8 bits of each quotient, so i = 258
        /// gives 00 00 01 02.
        /// </summary>
        private static void INT(byte[] dest, int offset, int i)
        {
            dest[offset] = (byte)(i / (256 * 256 * 256));
            dest[offset + 1] = (byte)(i / (256 * 256));
            dest[offset + 2] = (byte)(i / (256));
            dest[offset + 3] = (byte)(i);
        }


    }
}
