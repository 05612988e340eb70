/// <summary>
/// Maps a code from 0 to 127 to a CodeEntry of level, primary and secondary bit widths, offset,
/// step and two flag bits, all computed arithmetically within six bands: 0–9, 10–19, 20–83, 84–119,
/// 120–123 and 124–127. Fields a band does not assign keep the struct default of zero.
/// </summary>
internal sealed class CodeTable
{
    public struct CodeEntry
    {
        public byte Level;
        public byte PrimaryBits;
        public byte SecondaryBits;
        public ushort Offset;
        public ushort Step;
        public bool HasLowBit;
        public bool HasHighBit;
    }
    public static CodeTable.CodeEntry GetEntry(int code)
    {
        // Codes outside 0..127 raise IndexOutOfRangeException, not an argument exception.
        if (code > 127 || code < 0)
        {
            throw new System.IndexOutOfRangeException(StringDecoder.GetString(1905205617));
        }
        // Pairs of codes share a Step and differ only in HasHighBit. Example: code 5 gives Step
        // 256*(5/2)=512 and HasHighBit false, because 5 is odd.
        if (code < 10)
        {
            return new CodeTable.CodeEntry
            {
                Level = 2,
                SecondaryBits = 8,
                Step = (ushort)(256 * (code / 2)),
                HasHighBit = (code & 0x1) == 0
            };
        }
        if (code < 20)
        {
            return new CodeTable.CodeEntry
            {
                Level = 2,
                PrimaryBits = 8,
                Offset = (ushort)((code - 10) / 2 * 256),
                HasLowBit = (code & 0x1) == 0
            };
        }
        if (code < 84)
        {
            // Example for code 37: offset=(17/16)*16+1=17, Step=((37-20-17+1)/4)*16+1=1, HasLowBit
            // false because 37 is odd, and HasHighBit true because (17/2)=8 is even.
            ushort offset = (ushort)(((code - 20) / 16) * 16 + 1);
            return new CodeTable.CodeEntry
            {
                Level = 2,
                PrimaryBits = 4,
                SecondaryBits = 4,
                Offset = offset,
                Step = (ushort)(((code - 20 - offset + 1) / 4) * 16 + 1),
                HasLowBit = (code & 0x1) == 0,
                HasHighBit = (((code - 20) / 2) & 0x1) == 0
            };
        }
        if (code < 120)
        {
            // Example for code 100: offset=(16/12)*256+1=257 and Step=((16-12)/4)*256+1=257;
            // HasLowBit is true and HasHighBit is true because (16/2)=8 is even.
            ushort offset = (ushort)(((code - 84) / 12) * 256 + 1);
            return new CodeTable.CodeEntry
            {
                Level = 3,
                PrimaryBits = 8,
                SecondaryBits = 8,
                Offset = offset,
                Step = (ushort)(((code - 84 - (offset - 1) / 256 * 12) / 4) * 256 + 1),
                HasLowBit = (code & 0x1) == 0,
                HasHighBit = (((code - 84) / 2) & 0x1) == 0
            };
        }
        if (code < 124)
        {
            return new CodeTable.CodeEntry
            {
                Level = 4,
                PrimaryBits = 12,
                SecondaryBits = 12,
                HasLowBit = (code & 0x1) == 0,
                HasHighBit = (((code - 120) / 2) & 0x1) == 0
            };
        }
        else
        {
            return new CodeTable.CodeEntry
            {
                Level = 5,
                PrimaryBits = 16,
                SecondaryBits = 16,
                HasLowBit = (code & 0x1) == 0,
                HasHighBit = (((code - 124) / 2) & 0x1) == 0
            };
        }
    }
}
