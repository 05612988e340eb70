using System;
using System.Collections.Generic;
using System.Text;

namespace RightFaxDotNet
{
    public class FletcherChecksum
    {
        // Convert input as bytearray to block of blockSize bits ...
        private static IEnumerable<UInt64> Blockify(Byte[] inputAsBytes, int blockSize)
        {
            int index = 0;
            UInt64 block = 0;

            while (index < inputAsBytes.Length)
            {
                block = (block << 8) | inputAsBytes[index];
                ++index;
                if ((index % blockSize == 0) || (index == inputAsBytes.Length))
                {
                    yield return block;
                    block = 0;
                }
            }
        }

        /// <summary>
        ///     GetChecksum calculates the checksum of inputWord for n-bit blocks.
        ///     Valid values for blocksize n: 16, 32 and 64.
        /// </summary>
        /// <param name="inputWord">Input string of which checksum should be calculated</param>
        /// <param name="n">Unit size of processing in bits. Valid values: 16, 32, 64</param>
        /// <returns>n/2 Hex coded string of Fletcher checksum</returns>
        public static string GetChecksum(string inputWord, int n)
        {
            int blockSize = n / 16;

            UInt64 m = (ulong) (Math.Pow(2, 8 * blockSize) - 1);

            byte[] barray = Encoding.ASCII.GetBytes(inputWord);

            UInt64 sum1 = 0;
            UInt64 sum2 = 0;

            foreach (UInt64 elem in Blockify(barray, blockSize))
            {
                sum1 = (sum1 + elem) % m;
                sum2 = (sum2 + sum1) % m;
            }

            UInt64 checksum = sum1 + sum2 * (m + 1);

            return checksum.ToString("X8");
        }
    }
}
