/*
 * Defines one short constant per four-letter script name, numbered consecutively from 1 to 136
 * with no gaps or repeats, so each name maps to a distinct small integer. The class holds only
 * these constants and no methods or state; callers use the values as compact keys in place of the
 * names. No constant has the value 0, and the largest fits in a byte.
 */
namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Every member is a compile-time constant, so its value is inlined at each use when code is
	/// compiled, and changing a value means rebuilding the code that uses it.
	/// </summary>
	internal class DataFontScript
	{
        /// <summary>
        /// Numbering starts at 1 and rises by one per line, so each value equals the entry's
        /// position in this list.
        /// </summary>
        internal const short ARAB = 1;
        internal const short ARMI = 2;
        internal const short ARMN = 3;
        internal const short AVST = 4;
        internal const short BALI = 5;
        internal const short BAMU = 6;
        internal const short BATK = 7;
        internal const short BENG = 8;
        internal const short BLIS = 9;
        internal const short BOPO = 10;
        internal const short BRAH = 11;
        internal const short BRAI = 12;
        internal const short BUGI = 13;
        internal const short BUHD = 14;
        internal const short CAKM = 15;
        internal const short CANS = 16;
        internal const short CARI = 17;
        internal const short CHAM = 18;
        internal const short CHER = 19;
        internal const short CIRT = 20;
        internal const short COPT = 21;
        internal const short CPRT = 22;
        internal const short CYRL = 23;
        internal const short CYRS = 24;
        internal const short DEVA = 25;
        internal const short DSRT = 26;
        internal const short EGYD = 27;
        internal const short EGYH = 28;
        internal const short EGYP = 29;
        internal const short ETHI = 30;
        internal const short GEOR = 31;
        internal const short GEOK = 32;
        internal const short GLAG = 33;
        internal const short GOTH = 34;
        internal const short GREK = 35;
        internal const short GUJR = 36;
        internal const short GURU = 37;
        internal const short HANG = 38;
        internal const short HANI = 39;
        internal const short HANO = 40;
        internal const short HANS = 41;
        internal const short HANT = 42;
        internal const short HEBR = 43;
        internal const short HIRA = 44;
        internal const short HMNG = 45;
        internal const short HRKT = 46;
        internal const short HUNG = 47;
        internal const short INDS = 48;
        internal const short ITAL = 49;
        internal const short JAVA = 50;
        internal const short JPAN = 51;
        internal const short KALI = 52;
        internal const short KANA = 53;
        internal const short KHAR = 54;
        internal const short KHMR = 55;
        internal const short KNDA = 56;
        internal const short KORE = 57;
        internal const short KTHI = 58;
        internal const short LANA = 59;
        internal const short LAOO = 60;
        internal const short LATF = 61;
        internal const short LATG = 62;
        internal const short LATN = 63;
        internal const short LEPC = 64;
        internal const short LIMB = 65;
        internal const short LINA = 66;
        internal const short LINB = 67;
        internal const short LISU = 68;
        internal const short LYCI = 69;
        internal const short LYDI = 70;
        internal const short MAND = 71;
        internal const short MANI = 72;
        internal const short MAYA = 73;
        internal const short MERO = 74;
        internal const short MLYM = 75;
        internal const short MONG = 76;
        internal const short MOON = 77;
        internal const short MTEI = 78;
        internal const short MYMR = 79;
        internal const short NKGB = 80;
        internal const short NKOO = 81;
        internal const short OGAM = 82;
        internal const short OLCK = 83;
        internal const short ORKH = 84;
        internal const short ORYA = 85;
        internal const short OSMA = 86;
        internal const short PERM = 87;
        internal const short PHAG = 88;
        internal const short PHLI = 89;
        internal const short PHLP = 90;
        internal const short PHLV = 91;
        internal const short PHNX = 92;
        internal const short PLRD = 93;
        internal const short PRTI = 94;
        internal const short QAAA = 95;
        internal const short RJNG = 96;
        internal const short RORO = 97;
        internal const short RUNR = 98;
        internal const short SAMR = 99;
        internal const short SARA = 100;
        internal const short SAUR = 101;
        internal const short SGNW = 102;
        internal const short SHAW = 103;
        internal const short SINH = 104;
        internal const short SUND = 105;
        internal const short SYLO = 106;
        internal const short SYRC = 107;
        internal const short SYRE = 108;
        internal const short SYRJ = 109;
        internal const short SYRN = 110;
        internal const short TAGB = 111;
        internal const short TALE = 112;
        internal const short TALU = 113;
        internal const short TAML = 114;
        internal const short TAVT = 115;
        internal const short TELU = 116;
        internal const short TENG = 117;
        internal const short TFNG = 118;
        internal const short TGLG = 119;
        internal const short THAA = 120;
        internal const short THAI = 121;
        internal const short TIBT = 122;
        internal const short UGAR = 123;
        internal const short VAII = 124;
        internal const short VISP = 125;
        internal const short XPEO = 126;
        internal const short XSUX = 127;
        internal const short YIII = 128;
        internal const short ZINH = 129;
        internal const short ZMTH = 130;
        internal const short ZSYM = 131;
        internal const short ZXXX = 132;
        internal const short ZYYY = 133;
        /// <summary>
        /// From ARAB through ZZZZ the names run in almost alphabetical order, ending here at 134.
        /// </summary>
        internal const short ZZZZ = 134;
        /// <summary>
        /// VIET and UIGH come after ZZZZ, out of alphabetical order, at 135 and 136; a new entry
        /// taking 137 keeps every value distinct without renumbering the existing ones.
        /// </summary>
        internal const short VIET = 135;
        internal const short UIGH = 136;
    }
}
