/// <summary>
/// Maps an integer code point to a block index by testing a fixed sequence of inclusive ranges and
/// returning the index of the first test that holds. Several indices gather more than one range,
/// and the tests are not sorted by code point. Negative input, gaps between the tested ranges and
/// values above 0x10FFFF all return null. Because the first matching test decides, a new range must
/// be checked against every earlier test that could already contain it.
/// </summary>
internal sealed class UnicodeBlockLookup
{
    public static byte? GetUnicodeBlockIndex(int codePoint)
    {
        // Negative values cannot be code points, so they are rejected before any range test.
        if (codePoint < 0)
        {
            return null;
        }

        // Negatives are already gone, so this covers 0 through 0x7F; for example 'A' (0x41)
        // returns 0.
        if (codePoint <= 0x7F)
        {
            return 0;
        }

        // 0xE9 falls here and returns 1.
        if (codePoint >= 0x80 && codePoint <= 0xFF)
        {
            return 1;
        }

        // 0x0100 through 0x017F give 2, and 0x0180 through 0x024F give 3 in the next test.
        if (codePoint >= 0x100 && codePoint <= 0x17F)
        {
            return 2;
        }

        if (codePoint >= 0x180 && codePoint <= 0x24F)
        {
            return 3;
        }

        // Three ranges share index 4; 0x1D00, for example, passes every earlier test and returns 4
        // here.
        if (codePoint >= 0x250 && codePoint <= 0x2AF || codePoint >= 0x1D00 && codePoint <= 0x1D7F || codePoint >= 0x1D80 && codePoint <= 0x1DBF)
        {
            return 4;
        }

        // 0xA700 returns 5 here, although it lies far from the 0x2B0 range it shares an index
        // with.
        if (codePoint >= 0x2B0 && codePoint <= 0x2FF || codePoint >= 0xA700 && codePoint <= 0xA71F)
        {
            return 5;
        }

        // Both combining ranges share one index, so 0x0301 and 0x1DC0 both return 6.
        if (codePoint >= 0x300 && codePoint <= 0x36F || codePoint >= 0x1DC0 && codePoint <= 0x1DFF)
        {
            return 6;
        }

        // 0x03B1 returns 7.
        if (codePoint >= 0x370 && codePoint <= 0x3FF)
        {
            return 7;
        }

        if (codePoint >= 0x2C80 && codePoint <= 0x2CFF)
        {
            return 8;
        }

        // Four ranges return 9; 0x0416 and 0x0500 both land here, the second through the
        // 0x500–0x52F clause.
        if (codePoint >= 0x400 && codePoint <= 0x4FF || codePoint >= 0x500 && codePoint <= 0x52F || codePoint >= 0x2DE0 && codePoint <= 0x2DFF || codePoint >= 0xA640 && codePoint <= 0xA69F)
        {
            return 9;
        }

        if (codePoint >= 0x530 && codePoint <= 0x58F)
        {
            return 10;
        }

        if (codePoint >= 0x590 && codePoint <= 0x5FF)
        {
            return 11;
        }

        // 0xA500 through 0xA63F give 12, ending just below the 0xA640 clause of index 9, so the
        // two do not overlap.
        if (codePoint >= 0xA500 && codePoint <= 0xA63F)
        {
            return 12;
        }

        // 0x0627 and 0x0750 both return 13.
        if (codePoint >= 0x600 && codePoint <= 0x6FF || codePoint >= 0x750 && codePoint <= 0x77F)
        {
            return 13;
        }

        if (codePoint >= 0x7C0 && codePoint <= 0x7FF)
        {
            return 14;
        }

        // Each test from here to index 25 covers a single 0x80-wide range; 0x0905 returns 15 and
        // 0x0E01 returns 24.
        if (codePoint >= 0x900 && codePoint <= 0x97F)
        {
            return 15;
        }

        if (codePoint >= 0x980 && codePoint <= 0x9FF)
        {
            return 16;
        }

        if (codePoint >= 0xA00 && codePoint <= 0xA7F)
        {
            return 17;
        }

        if (codePoint >= 0xA80 && codePoint <= 0xAFF)
        {
            return 18;
        }

        if (codePoint >= 0xB00 && codePoint <= 0xB7F)
        {
            return 19;
        }

        if (codePoint >= 0xB80 && codePoint <= 0xBFF)
        {
            return 20;
        }

        if (codePoint >= 0xC00 && codePoint <= 0xC7F)
        {
            return 21;
        }

        if (codePoint >= 0xC80 && codePoint <= 0xCFF)
        {
            return 22;
        }

        if (codePoint >= 0xD00 && codePoint <= 0xD7F)
        {
            return 23;
        }

        if (codePoint >= 0xE00 && codePoint <= 0xE7F)
        {
            return 24;
        }

        if (codePoint >= 0xE80 && codePoint <= 0xEFF)
        {
            return 25;
        }

        // 0x10D0 and 0x2D00 both give 26.
        if (codePoint >= 0x10A0 && codePoint <= 0x10FF || codePoint >= 0x2D00 && codePoint <= 0x2D2F)
        {
            return 26;
        }

        if (codePoint >= 0x1B00 && codePoint <= 0x1B7F)
        {
            return 27;
        }

        // 0x1100 returns 28, while index 27 above covers the higher range 0x1B00–0x1B7F, so the
        // index order does not follow code point order.
        if (codePoint >= 0x1100 && codePoint <= 0x11FF)
        {
            return 28;
        }

        // 0x1E00, 0x2C60 and 0xA720 all give 29.
        if (codePoint >= 0x1E00 && codePoint <= 0x1EFF || codePoint >= 0x2C60 && codePoint <= 0x2C7F || codePoint >= 0xA720 && codePoint <= 0xA7FF)
        {
            return 29;
        }

        if (codePoint >= 0x1F00 && codePoint <= 0x1FFF)
        {
            return 30;
        }

        // 0x2014 returns 31, as does 0x2E00 through the second clause.
        if (codePoint >= 0x2000 && codePoint <= 0x206F || codePoint >= 0x2E00 && codePoint <= 0x2E7F)
        {
            return 31;
        }

        if (codePoint >= 0x2070 && codePoint <= 0x209F)
        {
            return 32;
        }

        // 0x20AC returns 33.
        if (codePoint >= 0x20A0 && codePoint <= 0x20CF)
        {
            return 33;
        }

        if (codePoint >= 0x20D0 && codePoint <= 0x20FF)
        {
            return 34;
        }

        if (codePoint >= 0x2100 && codePoint <= 0x214F)
        {
            return 35;
        }

        if (codePoint >= 0x2150 && codePoint <= 0x218F)
        {
            return 36;
        }

        // Four ranges give 37, for example 0x2192 and 0x2B00.
        if (codePoint >= 0x2190 && codePoint <= 0x21FF || codePoint >= 0x27F0 && codePoint <= 0x27FF || codePoint >= 0x2900 && codePoint <= 0x297F || codePoint >= 0x2B00 && codePoint <= 0x2BFF)
        {
            return 37;
        }

        // 0x2200, 0x2A00, 0x27C0 and 0x2980 give 38; the 0x27C0–0x27EF clause ends just below
        // 0x27F0, which index 37 already holds.
        if (codePoint >= 0x2200 && codePoint <= 0x22FF || codePoint >= 0x2A00 && codePoint <= 0x2AFF || codePoint >= 0x27C0 && codePoint <= 0x27EF || codePoint >= 0x2980 && codePoint <= 0x29FF)
        {
            return 38;
        }

        if (codePoint >= 0x2300 && codePoint <= 0x23FF)
        {
            return 39;
        }

        if (codePoint >= 0x2400 && codePoint <= 0x243F)
        {
            return 40;
        }

        if (codePoint >= 0x2440 && codePoint <= 0x245F)
        {
            return 41;
        }

        if (codePoint >= 0x2460 && codePoint <= 0x24FF)
        {
            return 42;
        }

        if (codePoint >= 0x2500 && codePoint <= 0x257F)
        {
            return 43;
        }

        if (codePoint >= 0x2580 && codePoint <= 0x259F)
        {
            return 44;
        }

        if (codePoint >= 0x25A0 && codePoint <= 0x25FF)
        {
            return 45;
        }

        if (codePoint >= 0x2600 && codePoint <= 0x26FF)
        {
            return 46;
        }

        // 0x2700 through 0x27BF give 47, stopping short of the 0x27C0 range of index 38.
        if (codePoint >= 0x2700 && codePoint <= 0x27BF)
        {
            return 47;
        }

        if (codePoint >= 0x3000 && codePoint <= 0x303F)
        {
            return 48;
        }

        if (codePoint >= 0x3040 && codePoint <= 0x309F)
        {
            return 49;
        }

        // 0x30A2 and 0x31F0 both return 50.
        if (codePoint >= 0x30A0 && codePoint <= 0x30FF || codePoint >= 0x31F0 && codePoint <= 0x31FF)
        {
            return 50;
        }

        if (codePoint >= 0x3100 && codePoint <= 0x312F || codePoint >= 0x31A0 && codePoint <= 0x31BF)
        {
            return 51;
        }

        if (codePoint >= 0x3130 && codePoint <= 0x318F)
        {
            return 52;
        }

        if (codePoint >= 0xA840 && codePoint <= 0xA87F)
        {
            return 53;
        }

        if (codePoint >= 0x3200 && codePoint <= 0x32FF)
        {
            return 54;
        }

        if (codePoint >= 0x3300 && codePoint <= 0x33FF)
        {
            return 55;
        }

        // 0xAC00 through 0xD7AF return 56; 0xD7B0 matches no test and ends up null.
        if (codePoint >= 0xAC00 && codePoint <= 0xD7AF)
        {
            return 56;
        }

        // Every value from 0x10000 through 0x10FFFF returns 57 at this point; 0x1F600, for
        // example, gives 57.
        if (codePoint >= 0x10000 && codePoint <= 0x10FFFF)
        {
            return 57;
        }

        if (codePoint >= 0x10840 && codePoint <= 0x1085F)
        {
            return 58;
        }

        // 0x4E00, 0x3400, 0x2E80 and 0x3190 all return 59.
        if (codePoint >= 0x4E00 && codePoint <= 0x9FFF || codePoint >= 0x2E80 && codePoint <= 0x2EFF || codePoint >= 0x2F00 && codePoint <= 0x2FDF || codePoint >= 0x2FF0 && codePoint <= 0x2FFF || codePoint >= 0x3400 && codePoint <= 0x4DBF || codePoint >= 0x20000 && codePoint <= 0x2A6DF || codePoint >= 0x10840 && codePoint <= 0x1085F || codePoint >= 0x3190 && codePoint <= 0x319F)
        {
            return 59;
        }

        // 0xE000 through 0xF8FF give 60.
        if (codePoint >= 0xE000 && codePoint <= 0xF8FF)
        {
            return 60;
        }

        // 0xF900 and 0x31C0 both return 61.
        if (codePoint >= 0x31C0 && codePoint <= 0x31EF || codePoint >= 0xF900 && codePoint <= 0xFAFF || codePoint >= 0x2F800 && codePoint <= 0x2FA1F)
        {
            return 61;
        }

        // 0xFB01 returns 62, and 0xFB50 returns 63 in the next test.
        if (codePoint >= 0xFB00 && codePoint <= 0xFB4F)
        {
            return 62;
        }

        if (codePoint >= 0xFB50 && codePoint <= 0xFDFF)
        {
            return 63;
        }

        // 0xFE20 gives 64, while 0xFE10 and 0xFE30 fall through to the next test and give 65.
        if (codePoint >= 0xFE20 && codePoint <= 0xFE2F)
        {
            return 64;
        }

        if (codePoint >= 0xFE10 && codePoint <= 0xFE1F || codePoint >= 0xFE30 && codePoint <= 0xFE4F)
        {
            return 65;
        }

        if (codePoint >= 0xFE50 && codePoint <= 0xFE6F)
        {
            return 66;
        }

        if (codePoint >= 0xFE70 && codePoint <= 0xFEFF)
        {
            return 67;
        }

        // 0xFF21 returns 68, and 0xFFFD returns 69 in the next test.
        if (codePoint >= 0xFF00 && codePoint <= 0xFFEF)
        {
            return 68;
        }

        if (codePoint >= 0xFFF0 && codePoint <= 0xFFFF)
        {
            return 69;
        }

        // From here, lower code points are tested again out of order: 0x0F40 returns 70 and 0x0710
        // returns 71.
        if (codePoint >= 0x0F00 && codePoint <= 0x0FFF)
        {
            return 70;
        }

        if (codePoint >= 0x0700 && codePoint <= 0x074F)
        {
            return 71;
        }

        if (codePoint >= 0x0780 && codePoint <= 0x07BF)
        {
            return 72;
        }

        if (codePoint >= 0x0D80 && codePoint <= 0x0DFF)
        {
            return 73;
        }

        if (codePoint >= 0x1000 && codePoint <= 0x109F)
        {
            return 74;
        }

        // 0x1200 and 0x2D80 return 75.
        if (codePoint >= 0x1200 && codePoint <= 0x139F || codePoint >= 0x1380 && codePoint <= 0x139F || codePoint >= 0x2D80 && codePoint <= 0x2DDF)
        {
            return 75;
        }

        if (codePoint >= 0x13A0 && codePoint <= 0x13FF)
        {
            return 76;
        }

        if (codePoint >= 0x1400 && codePoint <= 0x167F)
        {
            return 77;
        }

        if (codePoint >= 0x1680 && codePoint <= 0x169F)
        {
            return 78;
        }

        if (codePoint >= 0x16A0 && codePoint <= 0x16FF)
        {
            return 79;
        }

        // 0x1780 and 0x19E0 both give 80.
        if (codePoint >= 0x1780 && codePoint <= 0x17FF || codePoint >= 0x19E0 && codePoint <= 0x19FF)
        {
            return 80;
        }

        if (codePoint >= 0x1800 && codePoint <= 0x18AF)
        {
            return 81;
        }

        if (codePoint >= 0x2800 && codePoint <= 0x28FF)
        {
            return 82;
        }

        // The two ranges adjoin, so every value from 0xA000 through 0xA4CF gives 83.
        if (codePoint >= 0xA000 && codePoint <= 0xA48F || codePoint >= 0xA490 && codePoint <= 0xA4CF)
        {
            return 83;
        }

        // The four ranges adjoin, so every value from 0x1700 through 0x177F gives 84.
        if (codePoint >= 0x1700 && codePoint <= 0x171F || codePoint >= 0x1720 && codePoint <= 0x173F || codePoint >= 0x1740 && codePoint <= 0x175F || codePoint >= 0x1760 && codePoint <= 0x177F)
        {
            return 84;
        }

        if (codePoint >= 0x10300 && codePoint <= 0x1032F)
        {
            return 85;
        }

        if (codePoint >= 0x10330 && codePoint <= 0x1034F)
        {
            return 86;
        }

        if (codePoint >= 0x10400 && codePoint <= 0x1044F)
        {
            return 87;
        }

        if (codePoint >= 0x1D000 && codePoint <= 0x1D0FF || codePoint >= 0x1D100 && codePoint <= 0x1D1FF || codePoint >= 0x1D200 && codePoint <= 0x1D24F)
        {
            return 88;
        }

        if (codePoint >= 0x1D400 && codePoint <= 0x1D7FF)
        {
            return 89;
        }

        if (codePoint >= 0xF0000 && codePoint <= 0xFFFFD || codePoint >= 0x100000 && codePoint <= 0x10FFFD)
        {
            return 90;
        }

        // 0xFE00 through 0xFE0F return 91.
        if (codePoint >= 0xFE00 && codePoint <= 0xFE0F || codePoint >= 0xE0100 && codePoint <= 0xE01EF)
        {
            return 91;
        }

        if (codePoint >= 0xE0000 && codePoint <= 0xE007F)
        {
            return 92;
        }

        // Each test from here to index 100 covers one range below 0x10000; 0x1900 returns 93, and
        // 0x4DC0 returns 99 because 0x4DC0–0x4DFF lies between the 0x3400 and 0x4E00 clauses of
        // index 59.
        if (codePoint >= 0x1900 && codePoint <= 0x194F)
        {
            return 93;
        }

        if (codePoint >= 0x1950 && codePoint <= 0x197F)
        {
            return 94;
        }

        if (codePoint >= 0x1980 && codePoint <= 0x19DF)
        {
            return 95;
        }

        if (codePoint >= 0x1A00 && codePoint <= 0x1A1F)
        {
            return 96;
        }

        if (codePoint >= 0x2C00 && codePoint <= 0x2C5F)
        {
            return 97;
        }

        if (codePoint >= 0x2D30 && codePoint <= 0x2D7F)
        {
            return 98;
        }

        if (codePoint >= 0x4DC0 && codePoint <= 0x4DFF)
        {
            return 99;
        }

        if (codePoint >= 0xA800 && codePoint <= 0xA82F)
        {
            return 100;
        }

        if (codePoint >= 0x10000 && codePoint <= 0x1007F || codePoint >= 0x10080 && codePoint <= 0x100FF || codePoint >= 0x10100 && codePoint <= 0x1013F)
        {
            return 101;
        }

        if (codePoint >= 0x10140 && codePoint <= 0x1018F)
        {
            return 102;
        }

        if (codePoint >= 0x10380 && codePoint <= 0x1039F)
        {
            return 103;
        }

        if (codePoint >= 0x103A0 && codePoint <= 0x103DF)
        {
            return 104;
        }

        if (codePoint >= 0x10450 && codePoint <= 0x1047F)
        {
            return 105;
        }

        if (codePoint >= 0x10480 && codePoint <= 0x104AF)
        {
            return 106;
        }

        if (codePoint >= 0x10800 && codePoint <= 0x1083F)
        {
            return 107;
        }

        if (codePoint >= 0x10A00 && codePoint <= 0x10A5F)
        {
            return 108;
        }

        if (codePoint >= 0x1D300 && codePoint <= 0x1D35F)
        {
            return 109;
        }

        if (codePoint >= 0x12000 && codePoint <= 0x123FF || codePoint >= 0x12400 && codePoint <= 0x1247F)
        {
            return 110;
        }

        if (codePoint >= 0x1D360 && codePoint <= 0x1D37F)
        {
            return 111;
        }

        // Tests for 112 through 118 cover ranges below 0x10000; 0x1B80 returns 112 and 0xAA00
        // returns 118.
        if (codePoint >= 0x1B80 && codePoint <= 0x1BBF)
        {
            return 112;
        }

        if (codePoint >= 0x1C00 && codePoint <= 0x1C4F)
        {
            return 113;
        }

        if (codePoint >= 0x1C50 && codePoint <= 0x1C7F)
        {
            return 114;
        }

        if (codePoint >= 0xA880 && codePoint <= 0xA8DF)
        {
            return 115;
        }

        if (codePoint >= 0xA900 && codePoint <= 0xA92F)
        {
            return 116;
        }

        if (codePoint >= 0xA930 && codePoint <= 0xA95F)
        {
            return 117;
        }

        if (codePoint >= 0xAA00 && codePoint <= 0xAA5F)
        {
            return 118;
        }

        if (codePoint >= 0x10190 && codePoint <= 0x101CF)
        {
            return 119;
        }

        if (codePoint >= 0x101D0 && codePoint <= 0x101FF)
        {
            return 120;
        }

        if (codePoint >= 0x102A0 && codePoint <= 0x102DF || codePoint >= 0x10280 && codePoint <= 0x1029F || codePoint >= 0x10920 && codePoint <= 0x1093F)
        {
            return 121;
        }

        if (codePoint >= 0x1F030 && codePoint <= 0x1F09F || codePoint >= 0x1F000 && codePoint <= 0x1F02F)
        {
            return 122;
        }

        // Values in no tested range end here: 0x0800, 0xD800 and 0x110000 all return null.
        return null;
    }
}
