/// <summary>
/// Maps one UTF-16 char to a numeric code from 0 to 122 by testing it against hard-coded
/// hexadecimal ranges, with one group of ranges per code. Tests run in a fixed sequence and the
/// first match returns, so a range's code depends on where its test sits. Several codes collect
/// more than one range. A char that lies in none of the ranges yields null, so callers must handle
/// a missing value.
/// </summary>
internal sealed class GlyphBlockClassifier
{
	/// <summary>
	/// The argument is a single UTF-16 code unit in 0x0000-0xFFFF; code points above that arrive as
	/// two surrogate halves, and each half is classified on its own.
	/// </summary>
	public static byte? GetUnicodeBlock(char ch)
	{
		// 'A' (0x41) stops here with 0; the lower bound always holds for a char, so only the upper
		// bound decides.
		if (ch >= '\u0000' && ch <= '\u007F')
		{
			return 0;
		}
		if (ch >= '\u0080' && ch <= '\u00FF')
		{
			return 1;
		}
		if (ch >= '\u0100' && ch <= '\u017F')
		{
			return 2;
		}
		if (ch >= '\u0180' && ch <= '\u024F')
		{
			return 3;
		}
		// A code may take several ranges that are far apart: 0x0250 and 0x1D40 both return 4.
		if ((ch >= '\u0250' && ch <= '\u02AF') || (ch >= '\u1D00' && ch <= '\u1D7F') || (ch >= '\u1D80' && ch <= '\u1DBF'))
		{
			return 4;
		}
		if ((ch >= '\u02B0' && ch <= '\u02FF') || (ch >= '\uA700' && ch <= '\uA71F'))
		{
			return 5;
		}
		if ((ch >= '\u0300' && ch <= '\u036F') || (ch >= '\u1DC0' && ch <= '\u1DFF'))
		{
			return 6;
		}
		if (ch >= '\u0370' && ch <= '\u03FF')
		{
			return 7;
		}
		if (ch >= '\u2C80' && ch <= '\u2CFF')
		{
			return 8;
		}
		// Four ranges map to 9; both 0x0410 and 0xA650 return 9, the latter only after every test
		// above fails.
		if ((ch >= '\u0400' && ch <= '\u04FF') || (ch >= '\u0500' && ch <= '\u052F') || (ch >= '\u2DE0' && ch <= '\u2DFF') || (ch >= '\uA640' && ch <= '\uA69F'))
		{
			return 9;
		}
		if (ch >= '\u0530' && ch <= '\u058F')
		{
			return 10;
		}
		if (ch >= '\u0590' && ch <= '\u05FF')
		{
			return 11;
		}
		if (ch >= '\uA500' && ch <= '\uA63F')
		{
			return 12;
		}
		// 0x0750-0x077F joins 0x0600-0x06FF under 13, while the gap 0x0700-0x074F between them is
		// tested much later and returns 71.
		if ((ch >= '\u0600' && ch <= '\u06FF') || (ch >= '\u0750' && ch <= '\u077F'))
		{
			return 13;
		}
		if (ch >= '\u07C0' && ch <= '\u07FF')
		{
			return 14;
		}
		if (ch >= '\u0900' && ch <= '\u097F')
		{
			return 15;
		}
		if (ch >= '\u0980' && ch <= '\u09FF')
		{
			return 16;
		}
		if (ch >= '\u0A00' && ch <= '\u0A7F')
		{
			return 17;
		}
		if (ch >= '\u0A80' && ch <= '\u0AFF')
		{
			return 18;
		}
		if (ch >= '\u0B00' && ch <= '\u0B7F')
		{
			return 19;
		}
		if (ch >= '\u0B80' && ch <= '\u0BFF')
		{
			return 20;
		}
		if (ch >= '\u0C00' && ch <= '\u0C7F')
		{
			return 21;
		}
		if (ch >= '\u0C80' && ch <= '\u0CFF')
		{
			return 22;
		}
		if (ch >= '\u0D00' && ch <= '\u0D7F')
		{
			return 23;
		}
		if (ch >= '\u0E00' && ch <= '\u0E7F')
		{
			return 24;
		}
		if (ch >= '\u0E80' && ch <= '\u0EFF')
		{
			return 25;
		}
		if ((ch >= '\u10A0' && ch <= '\u10FF') || (ch >= '\u2D00' && ch <= '\u2D2F'))
		{
			return 26;
		}
		if (ch >= '\u1B00' && ch <= '\u1B7F')
		{
			return 27;
		}
		// Codes follow the test order, not code-point order: 0x1B00-0x1B7F gets 27 here, while the
		// lower range 0x1100-0x11FF gets 28.
		if (ch >= '\u1100' && ch <= '\u11FF')
		{
			return 28;
		}
		if ((ch >= '\u1E00' && ch <= '\u1EFF') || (ch >= '\u2C60' && ch <= '\u2C7F') || (ch >= '\uA720' && ch <= '\uA7FF'))
		{
			return 29;
		}
		if (ch >= '\u1F00' && ch <= '\u1FFF')
		{
			return 30;
		}
		if ((ch >= '\u2000' && ch <= '\u206F') || (ch >= '\u2E00' && ch <= '\u2E7F'))
		{
			return 31;
		}
		if (ch >= '\u2070' && ch <= '\u209F')
		{
			return 32;
		}
		if (ch >= '\u20A0' && ch <= '\u20CF')
		{
			return 33;
		}
		if (ch >= '\u20D0' && ch <= '\u20FF')
		{
			return 34;
		}
		if (ch >= '\u2100' && ch <= '\u214F')
		{
			return 35;
		}
		if (ch >= '\u2150' && ch <= '\u218F')
		{
			return 36;
		}
		// The ranges for one code need not be adjacent or sorted: 0x2B10 returns 37 through its
		// last range.
		if ((ch >= '\u2190' && ch <= '\u21FF') || (ch >= '\u27F0' && ch <= '\u27FF') || (ch >= '\u2900' && ch <= '\u297F') || (ch >= '\u2B00' && ch <= '\u2BFF'))
		{
			return 37;
		}
		if ((ch >= '\u2200' && ch <= '\u22FF') || (ch >= '\u2A00' && ch <= '\u2AFF') || (ch >= '\u27C0' && ch <= '\u27EF') || (ch >= '\u2980' && ch <= '\u29FF'))
		{
			return 38;
		}
		if (ch >= '\u2300' && ch <= '\u23FF')
		{
			return 39;
		}
		if (ch >= '\u2400' && ch <= '\u243F')
		{
			return 40;
		}
		if (ch >= '\u2440' && ch <= '\u245F')
		{
			return 41;
		}
		if (ch >= '\u2460' && ch <= '\u24FF')
		{
			return 42;
		}
		if (ch >= '\u2500' && ch <= '\u257F')
		{
			return 43;
		}
		if (ch >= '\u2580' && ch <= '\u259F')
		{
			return 44;
		}
		if (ch >= '\u25A0' && ch <= '\u25FF')
		{
			return 45;
		}
		if (ch >= '\u2600' && ch <= '\u26FF')
		{
			return 46;
		}
		if (ch >= '\u2700' && ch <= '\u27BF')
		{
			return 47;
		}
		if (ch >= '\u3000' && ch <= '\u303F')
		{
			return 48;
		}
		if (ch >= '\u3040' && ch <= '\u309F')
		{
			return 49;
		}
		if ((ch >= '\u30A0' && ch <= '\u30FF') || (ch >= '\u31F0' && ch <= '\u31FF'))
		{
			return 50;
		}
		if ((ch >= '\u3100' && ch <= '\u312F') || (ch >= '\u31A0' && ch <= '\u31BF'))
		{
			return 51;
		}
		if (ch >= '\u3130' && ch <= '\u318F')
		{
			return 52;
		}
		if (ch >= '\uA840' && ch <= '\uA87F')
		{
			return 53;
		}
		if (ch >= '\u3200' && ch <= '\u32FF')
		{
			return 54;
		}
		if (ch >= '\u3300' && ch <= '\u33FF')
		{
			return 55;
		}
		// This range ends just below 0xD800, so the surrogate halves 0xD800-0xDFFF match neither
		// this test nor any later one and end at null.
		if (ch >= '\uAC00' && ch <= '\uD7AF')
		{
			return 56;
		}
		if (ch >= 0x10000 && ch <= 0x10FFFF)
		{
			return 57;
		}
		if (ch >= 0x10900 && ch <= 0x1091F)
		{
			return 58;
		}
		// 0x4E2D fails every earlier test and returns 59; 0x3190-0x319F also lands here, apart
		// from 0x3130-0x318F, which was tested above for 52.
		if ((ch >= '\u4E00' && ch <= '\u9FFF') || (ch >= '\u2E80' && ch <= '\u2EFF') || (ch >= '\u2F00' && ch <= '\u2FDF') || (ch >= '\u2FF0' && ch <= '\u2FFF') || (ch >= '\u3400' && ch <= '\u4DBF') || (ch >= 0x20000 && ch <= 0x2A6DF) || (ch >= 0x10900 && ch <= 0x1091F) || (ch >= '\u3190' && ch <= '\u319F'))
		{
			return 59;
		}
		if (ch >= '\uE000' && ch <= '\uF8FF')
		{
			return 60;
		}
		if ((ch >= '\u31C0' && ch <= '\u31EF') || (ch >= '\uF900' && ch <= '\uFAFF') || (ch >= 0x2F800 && ch <= 0x2FA1F))
		{
			return 61;
		}
		if (ch >= '\uFB00' && ch <= '\uFB4F')
		{
			return 62;
		}
		if (ch >= '\uFB50' && ch <= '\uFDFF')
		{
			return 63;
		}
		if (ch >= '\uFE20' && ch <= '\uFE2F')
		{
			return 64;
		}
		if ((ch >= '\uFE10' && ch <= '\uFE1F') || (ch >= '\uFE30' && ch <= '\uFE4F'))
		{
			return 65;
		}
		if (ch >= '\uFE50' && ch <= '\uFE6F')
		{
			return 66;
		}
		if (ch >= '\uFE70' && ch <= '\uFEFF')
		{
			return 67;
		}
		// 0xFF21 returns 68, and 0xFFF0 up to 0xFFFF, the largest char value, returns 69 below.
		if (ch >= '\uFF00' && ch <= '\uFFEF')
		{
			return 68;
		}
		if (ch >= '\uFFF0' && ch <= '\uFFFF')
		{
			return 69;
		}
		// From here on, the tests cover ranges that were skipped above, so the order again departs
		// from code points: 0x0F40 gets 70, and the lower 0x0710 gets 71.
		if (ch >= '\u0F00' && ch <= '\u0FFF')
		{
			return 70;
		}
		if (ch >= '\u0700' && ch <= '\u074F')
		{
			return 71;
		}
		if (ch >= '\u0780' && ch <= '\u07BF')
		{
			return 72;
		}
		if (ch >= '\u0D80' && ch <= '\u0DFF')
		{
			return 73;
		}
		if (ch >= '\u1000' && ch <= '\u109F')
		{
			return 74;
		}
		if ((ch >= '\u1200' && ch <= '\u137F') || (ch >= '\u1380' && ch <= '\u139F') || (ch >= '\u2D80' && ch <= '\u2DDF'))
		{
			return 75;
		}
		if (ch >= '\u13A0' && ch <= '\u13FF')
		{
			return 76;
		}
		if (ch >= '\u1400' && ch <= '\u167F')
		{
			return 77;
		}
		if (ch >= '\u1680' && ch <= '\u169F')
		{
			return 78;
		}
		if (ch >= '\u16A0' && ch <= '\u16FF')
		{
			return 79;
		}
		if ((ch >= '\u1780' && ch <= '\u17FF') || (ch >= '\u19E0' && ch <= '\u19FF'))
		{
			return 80;
		}
		if (ch >= '\u1800' && ch <= '\u18AF')
		{
			return 81;
		}
		if (ch >= '\u2800' && ch <= '\u28FF')
		{
			return 82;
		}
		if ((ch >= '\uA000' && ch <= '\uA48F') || (ch >= '\uA490' && ch <= '\uA4CF'))
		{
			return 83;
		}
		if ((ch >= '\u1700' && ch <= '\u171F') || (ch >= '\u1720' && ch <= '\u173F') || (ch >= '\u1740' && ch <= '\u175F') || (ch >= '\u1760' && ch <= '\u177F'))
		{
			return 84;
		}
		if (ch >= 0x10300 && ch <= 0x1032F)
		{
			return 85;
		}
		if (ch >= 0x10330 && ch <= 0x1034F)
		{
			return 86;
		}
		if (ch >= 0x10400 && ch <= 0x1044F)
		{
			return 87;
		}
		if ((ch >= 0x1D000 && ch <= 0x1D0FF) || (ch >= 0x1D100 && ch <= 0x1D1FF) || (ch >= 0x1D200 && ch <= 0x1D24F))
		{
			return 88;
		}
		if (ch >= 0x1D400 && ch <= 0x1D7FF)
		{
			return 89;
		}
		if ((ch >= 0xF0000 && ch <= 0xFFFFD) || (ch >= 0x100000 && ch <= 0x10FFFD))
		{
			return 90;
		}
		// 0xFE05 returns 91, apart from the 0xFE10-0xFE1F range that gave 65 above.
		if ((ch >= '\uFE00' && ch <= '\uFE0F') || (ch >= 0xE0100 && ch <= 0xE01EF))
		{
			return 91;
		}
		if (ch >= 0xE0000 && ch <= 0xE007F)
		{
			return 92;
		}
		if (ch >= '\u1900' && ch <= '\u194F')
		{
			return 93;
		}
		if (ch >= '\u1950' && ch <= '\u197F')
		{
			return 94;
		}
		if (ch >= '\u1980' && ch <= '\u19DF')
		{
			return 95;
		}
		if (ch >= '\u1A00' && ch <= '\u1A1F')
		{
			return 96;
		}
		if (ch >= '\u2C00' && ch <= '\u2C5F')
		{
			return 97;
		}
		if (ch >= '\u2D30' && ch <= '\u2D7F')
		{
			return 98;
		}
		if (ch >= '\u4DC0' && ch <= '\u4DFF')
		{
			return 99;
		}
		if (ch >= '\uA800' && ch <= '\uA82F')
		{
			return 100;
		}
		if ((ch >= 0x10000 && ch <= 0x1007F) || (ch >= 0x10080 && ch <= 0x100FF) || (ch >= 0x10100 && ch <= 0x1013F))
		{
			return 101;
		}
		if (ch >= 0x10140 && ch <= 0x1018F)
		{
			return 102;
		}
		if (ch >= 0x10380 && ch <= 0x1039F)
		{
			return 103;
		}
		if (ch >= 0x103A0 && ch <= 0x103DF)
		{
			return 104;
		}
		if (ch >= 0x10450 && ch <= 0x1047F)
		{
			return 105;
		}
		if (ch >= 0x10480 && ch <= 0x104AF)
		{
			return 106;
		}
		if (ch >= 0x10800 && ch <= 0x1083F)
		{
			return 107;
		}
		if (ch >= 0x10A00 && ch <= 0x10A5F)
		{
			return 108;
		}
		if (ch >= 0x1D300 && ch <= 0x1D35F)
		{
			return 109;
		}
		if ((ch >= 0x12000 && ch <= 0x123FF) || (ch >= 0x12400 && ch <= 0x1247F))
		{
			return 110;
		}
		if (ch >= 0x1D360 && ch <= 0x1D37F)
		{
			return 111;
		}
		// 0x1B80-0x1BBF returns 112, even though the adjacent 0x1B00-0x1B7F went to 27 much
		// earlier.
		if (ch >= '\u1B80' && ch <= '\u1BBF')
		{
			return 112;
		}
		if (ch >= '\u1C00' && ch <= '\u1C4F')
		{
			return 113;
		}
		if (ch >= '\u1C50' && ch <= '\u1C7F')
		{
			return 114;
		}
		if (ch >= '\uA880' && ch <= '\uA8DF')
		{
			return 115;
		}
		if (ch >= '\uA900' && ch <= '\uA92F')
		{
			return 116;
		}
		if (ch >= '\uA930' && ch <= '\uA95F')
		{
			return 117;
		}
		if (ch >= '\uAA00' && ch <= '\uAA5F')
		{
			return 118;
		}
		if (ch >= 0x10190 && ch <= 0x101CF)
		{
			return 119;
		}
		if (ch >= 0x101D0 && ch <= 0x101FF)
		{
			return 120;
		}
		if ((ch >= 0x102A0 && ch <= 0x102DF) || (ch >= 0x10280 && ch <= 0x1029F) || (ch >= 0x10920 && ch <= 0x1093F))
		{
			return 121;
		}
		if ((ch >= 0x1F030 && ch <= 0x1F09F) || (ch >= 0x1F000 && ch <= 0x1F02F))
		{
			return 122;
		}
		// Any char that no test matched returns null, for example 0x0800, which lies between
		// 0x07FF and 0x0900.
		return null;
	}
}
