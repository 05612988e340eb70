/*
 * Packs four-character font table tags into 32-bit ints, most significant byte first, and converts
 * them back to bytes or strings. Each static tag field is built by PackTagFromFourChars when the
 * type initializes. The packing methods keep only the low byte of each char. TagToString and
 * PackTagFromString look up an encoding by a decoded name. If that lookup raises
 * ArgumentException, they fall back to an empty string or 0.
 */
using System;

internal sealed class FontTableTags
{
	public static int TtcfTag = PackTagFromFourChars('t', 't', 'c', 'f');

	public static int CmapTag = PackTagFromFourChars('c', 'm', 'a', 'p');

	public static int HeadTag = PackTagFromFourChars('h', 'e', 'a', 'd');

	public static int HheaTag = PackTagFromFourChars('h', 'h', 'e', 'a');

	public static int HmtxTag = PackTagFromFourChars('h', 'm', 't', 'x');

	public static int MaxpTag = PackTagFromFourChars('m', 'a', 'x', 'p');

	public static int NameTag = PackTagFromFourChars('n', 'a', 'm', 'e');

	public static int Os2Tag = PackTagFromFourChars('O', 'S', '/', '2');

	public static int PostTag = PackTagFromFourChars('p', 'o', 's', 't');

	public static int CvtTag = PackTagFromFourChars('c', 'v', 't', ' ');

	public static int FpgmTag = PackTagFromFourChars('f', 'p', 'g', 'm');

	public static int GlyfTag = PackTagFromFourChars('g', 'l', 'y', 'f');

	public static int LocaTag = PackTagFromFourChars('l', 'o', 'c', 'a');

	public static int PrepTag = PackTagFromFourChars('p', 'r', 'e', 'p');

	public static int CffTag = PackTagFromFourChars('C', 'F', 'F', ' ');

	public static int VorgTag = PackTagFromFourChars('V', 'O', 'R', 'G');

	public static int EbdtTag = PackTagFromFourChars('E', 'B', 'D', 'T');

	public static int EblcTag = PackTagFromFourChars('E', 'B', 'L', 'C');

	public static int EbscTag = PackTagFromFourChars('E', 'B', 'S', 'C');

	public static int BaseTag = PackTagFromFourChars('B', 'A', 'S', 'E');

	public static int GdefTag = PackTagFromFourChars('G', 'D', 'E', 'F');

	public static int GposTag = PackTagFromFourChars('G', 'P', 'O', 'S');

	public static int GsubTag = PackTagFromFourChars('G', 'S', 'U', 'B');

	public static int JstfTag = PackTagFromFourChars('J', 'S', 'T', 'F');

	public static int DsigTag = PackTagFromFourChars('D', 'S', 'I', 'G');

	public static int GaspTag = PackTagFromFourChars('g', 'a', 's', 'p');

	public static int HdmxTag = PackTagFromFourChars('h', 'd', 'm', 'x');

	public static int KernTag = PackTagFromFourChars('k', 'e', 'r', 'n');

	public static int LtshTag = PackTagFromFourChars('L', 'T', 'S', 'H');

	public static int PcltTag = PackTagFromFourChars('P', 'C', 'L', 'T');

	public static int VdmxTag = PackTagFromFourChars('V', 'D', 'M', 'X');

	public static int VheaTag = PackTagFromFourChars('v', 'h', 'e', 'a');

	public static int VmtxTag = PackTagFromFourChars('v', 'm', 't', 'x');

	public static int FftmTag = PackTagFromFourChars('F', 'F', 'T', 'M');

	public static int BslnTag = PackTagFromFourChars('b', 's', 'l', 'n');

	public static int FeatTag = PackTagFromFourChars('f', 'e', 'a', 't');

	public static int LcarTag = PackTagFromFourChars('l', 'c', 'a', 'r');

	public static int MorxTag = PackTagFromFourChars('m', 'o', 'r', 'x');

	public static int OpbdTag = PackTagFromFourChars('o', 'p', 'b', 'd');

	public static int PropTag = PackTagFromFourChars('p', 'r', 'o', 'p');

	/// <summary>
	/// This 'Feat' tag differs from FeatTag's 'feat' only in case, so the two pack to different
	/// ints.
	/// </summary>
	public static int GraphiteFeatTag = PackTagFromFourChars('F', 'e', 'a', 't');

	public static int GlatTag = PackTagFromFourChars('G', 'l', 'a', 't');

	public static int GlocTag = PackTagFromFourChars('G', 'l', 'o', 'c');

	public static int SileTag = PackTagFromFourChars('S', 'i', 'l', 'e');

	public static int SilfTag = PackTagFromFourChars('S', 'i', 'l', 'f');

	public static int BhedTag = PackTagFromFourChars('b', 'h', 'e', 'd');

	public static int BdatTag = PackTagFromFourChars('b', 'd', 'a', 't');

	public static int BlocTag = PackTagFromFourChars('b', 'l', 'o', 'c');

	public static int PackTagFromChars(char[] a)
	{
		// Only the first four elements are read, and fewer than four throws
		// IndexOutOfRangeException. Each char is cut to its low 8 bits, so the high byte of any
		// char above 255 is lost.
		return ((byte)a[0] << 24) | ((byte)a[1] << 16) | ((byte)a[2] << 8) | (byte)a[3];
	}

	public static int PackTagFromBytes(byte[] a)
	{
		// Bytes are promoted to int before shifting, so a first byte of 0x80 or more sets the sign
		// bit and gives a negative tag.
		return (a[0] << 24) | (a[1] << 16) | (a[2] << 8) | a[3];
	}

	public static int PackTagFromFourChars(char a, char b, char c, char d)
	{
		// For example, 'h','e','a','d' are 0x68, 0x65, 0x61 and 0x64, which pack to 0x68656164.
		return ((byte)a << 24) | ((byte)b << 16) | ((byte)c << 8) | (byte)d;
	}

	public static byte[] TagToBigEndianBytes(int a)
	{
		byte[] array = new byte[4];
		// Masking after the arithmetic right shift drops sign-extension bits, so negative tags
		// still give their exact four bytes. For example, 0x68656164 becomes
		// {0x68,0x65,0x61,0x64}.
		array[0] = (byte)(0xFF & (a >> 24));
		array[1] = (byte)(0xFF & (a >> 16));
		array[2] = (byte)(0xFF & (a >> 8));
		array[3] = (byte)(0xFF & a);
		return array;
	}

	public static string TagToString(int a)
	{
		try
		{
			return System.Text.Encoding.GetEncoding(StringDecoder2.DecodeString(1580469705)).GetString(TagToBigEndianBytes(a));
		}
		catch (ArgumentException)
		{
			return string.Empty;
		}
	}

	public static int PackTagFromString(string a)
	{
		byte[] array = null;
		try
		{
			// A string shorter than four chars makes Substring throw ArgumentOutOfRangeException.
			// That exception derives from ArgumentException, so it is caught here too and yields
			// 0. A null string throws NullReferenceException, which is not caught.
			array = System.Text.Encoding.GetEncoding(StringDecoder2.DecodeString(1580469705)).GetBytes(a.Substring(0, 4));
		}
		catch (ArgumentException)
		{
			return 0;
		}
		return PackTagFromBytes(array);
	}

	public static bool IsKnownTableTag(int a)
	{
		// Only head and bhed return true; every other tag, including the other fields of this
		// class, returns false.
		if (a != HeadTag && a != BhedTag)
		{
			return false;
		}
		return true;
	}
}
