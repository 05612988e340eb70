/*
 * Picks a BlockInfo layout for a code from 0 to 127 by fixed ranges. Codes 0–9 and 10–19 give
 * depth 2 with one 8-bit part, 20–83 give depth 2 with two 4-bit parts, and 84–119 give depth 3
 * with two 8-bit parts. Codes 120–123 give depth 4 with 12-bit parts and 124–127 give depth 5 with
 * 16-bit parts. Fields a range does not set keep their zero or false defaults, and FirstFlag is
 * true for every even code.
 */
using System;

/// <summary>
/// Maps a code to its block layout.
/// </summary>
internal sealed class BlockSizeTable
{
    /// <summary>
    /// Maps a code to its block layout.
    /// </summary>
    /// <param name="charCode">Code to map, from 0 to 127.</param>
    /// <returns>Block layout of the code.</returns>
    public static BlockInfo GetBlockInfo(int charCode)
    {
        BlockInfo result;
        // Check, whether char code is correct.
        if (charCode > 127 || charCode < 0)
        {
            // Codes outside 0 to 127 throw before any layout is built; the message text comes from
            // StringDecoder2.
            throw new IndexOutOfRangeException(StringDecoder2.GetString(1580595129));
        }

        // Only the second part is set here. Code 7 gives SecondStart (7 / 2) * 256 = 768, and
        // SecondFlag is false because 7 is odd.
        if (charCode < 10)
        {
            result = new BlockInfo();
            result.Depth = 2;
            result.SecondBits = 8;
            result.SecondStart = (ushort)((charCode / 2) * 256);
            result.SecondFlag = (charCode & 1) == 0 ? true : false;
        }
        else
        {
            // This mirrors the case above on the first part. Code 13 gives FirstStart ((13 - 10) /
            // 2) * 256 = 256.
            if (charCode < 20)
            {
                result = new BlockInfo();
                result.Depth = 2;
                result.FirstBits = 8;
                result.FirstStart = (ushort)(((charCode - 10) / 2) * 256);
                result.FirstFlag = (charCode & 1) == 0 ? true : false;
            }
            else
            {
                if (charCode < 84)
                {
                    // Codes here come in groups of 16 that share initial. Code 45 gives ((45 - 20)
                    // / 16) * 16 + 1 = 17.
                    ushort initial = (ushort)(((charCode - 20) / 16) * 16 + 1);
                    result = new BlockInfo();
                    result.Depth = 2;
                    result.FirstBits = 4;
                    result.SecondBits = 4;
                    result.FirstStart = initial;
                    // Within a group, every 4 codes step SecondStart by 16. Code 45 gives ((45 -
                    // 20 - 17 + 1) / 4) * 16 + 1 = 33. SecondFlag alternates every 2 codes and is
                    // true here because 25 / 2 = 12 is even.
                    result.SecondStart = (ushort)(((charCode - 20 - initial + 1) / 4) * 16 + 1);
                    result.FirstFlag = (charCode & 1) == 0 ? true : false;
                    result.SecondFlag = (((charCode - 20) / 2) & 1) == 0 ? true : false;
                }
                else
                {
                    if (charCode < 120)
                    {
                        // Groups of 12 codes step initial by 256. Code 100 gives (16 / 12) * 256 +
                        // 1 = 257, and its SecondStart is ((16 - 12) / 4) * 256 + 1 = 257.
                        ushort initial = (ushort)(((charCode - 84) / 12) * 256 + 1);
                        result = new BlockInfo();
                        result.Depth = 3;
                        result.FirstBits = 8;
                        result.SecondBits = 8;
                        result.FirstStart = initial;
                        result.SecondStart = (ushort)(((charCode - 84 - (initial - 1) / 256 * 12) / 4) * 256 + 1);
                        result.FirstFlag = (charCode & 1) == 0 ? true : false;
                        result.SecondFlag = (((charCode - 84) / 2) & 1) == 0 ? true : false;
                    }
                    else
                    {
                        // The last eight codes set no starts, so both FirstStart and SecondStart
                        // stay 0.
                        if (charCode < 124)
                        {
                            result = new BlockInfo();
                            result.Depth = 4;
                            result.FirstBits = 12;
                            result.SecondBits = 12;
                            result.FirstFlag = (charCode & 1) == 0 ? true : false;
                            result.SecondFlag = (((charCode - 120) / 2) & 1) == 0 ? true : false;
                        }
                        else
                        {
                            result = new BlockInfo();
                            result.Depth = 5;
                            result.FirstBits = 16;
                            result.SecondBits = 16;
                            result.FirstFlag = (charCode & 1) == 0 ? true : false;
                            result.SecondFlag = (((charCode - 124) / 2) & 1) == 0 ? true : false;
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Block layout of a code.
    /// </summary>        
    public struct BlockInfo
    {
        public byte Depth;

        public byte FirstBits;

        public byte SecondBits;

        public ushort FirstStart;

        public ushort SecondStart;

        public bool FirstFlag;

        public bool SecondFlag;
    }
}
