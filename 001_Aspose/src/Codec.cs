/*
 * Represents a pair of byte-sized values, major and minor, with value equality and a binary form
 * of two shorts. It also keeps a set of shared preset instances. Create and Read return a preset
 * for major 8 with one of thirteen listed minors, and build a new instance for anything else.
 * Because Equals compares both parts, a preset and a newly built copy of the same pair still
 * compare equal.
 */
using System;
using System.IO;

internal sealed class Codec
{
	private readonly short major;

	private readonly short minor;

	/// <summary>
	/// Each part must lie in 0 to 255, because (x &amp; 255) != x holds for any negative value or
	/// anything above 255. For example, 256 &amp; 255 is 0, so 256 is rejected.
	/// </summary>
	public Codec(short major, short minor)
	{
		if ((major & 255) != major)
		{
			throw new ArgumentException(StringTable.xjd(-301649753), StringTable.xjd(-301649777));
		}
		if ((minor & 255) != minor)
		{
			throw new ArgumentException(StringTable.xjd(-301649753), StringTable.xjd(-301649788));
		}
		this.major = major;
		this.minor = minor;
	}

	/// <summary>
	/// The presets are built once when the type initializes, and FromMinor returns these same
	/// objects.
	/// </summary>
	public static readonly Codec Code26 = FromCode(2074);

	public static readonly Codec Code27 = FromCode(2075);

	public static readonly Codec Code28 = FromCode(2076);

	public static readonly Codec Code7 = FromCode(2055);

	public static readonly Codec Code8 = FromCode(2056);

	public static readonly Codec Code64 = CreateNew((short)8, (short)64);

	public static readonly Codec Code65 = CreateNew((short)8, (short)65);

	public static readonly Codec Code308 = FromCode(2308);

	public static readonly Codec Code309 = FromCode(2309);

	public static readonly Codec Code310 = FromCode(2310);

	public static readonly Codec Code4 = FromCode(2052);

	public static readonly Codec Code5 = FromCode(2053);

	public static readonly Codec Code6 = FromCode(2054);

	public static readonly Codec Code9 = FromCode(2057);

	public static readonly Codec Code10 = FromCode(2058);

	public static readonly Codec Code11 = FromCode(2059);

	public static readonly Codec Code321 = FromCode(2321);

	public static readonly Codec Code322 = FromCode(2322);

	public static readonly Codec Code323 = FromCode(2323);

	public static readonly Codec Code324 = FromCode(2324);

	public static readonly Codec Code325 = FromCode(2325);

	public static readonly Codec Code326 = FromCode(2326);

	public static readonly Codec Code327 = FromCode(2327);

	public static readonly Codec Code328 = FromCode(2328);

	public static readonly Codec Code329 = FromCode(2329);

	public static readonly Codec Code330 = FromCode(2330);

	public static readonly Codec Code331 = FromCode(2331);

	public static readonly Codec Code332 = FromCode(2332);

	public static readonly Codec Code1800 = FromCode(1800);

	/// <summary>
	/// Only major 8 goes through the preset lookup. So (8, 26) returns Code26, while (9, 4) always
	/// builds a new object.
	/// </summary>
	public static Codec Create(short major, short minor)
	{
		if (major == 8)
		{
			return FromMinor(minor);
		}
		return CreateNew(major, minor);
	}

	private static Codec FromMinor(short minor)
	{
		switch (minor)
		{
			case 7:
				return Code7;
			case 8:
				return Code8;
			case 64:
				return Code64;
			case 65:
				return Code65;
			case 4:
				return Code4;
			case 5:
				return Code5;
			case 6:
				return Code6;
			case 9:
				return Code9;
			case 10:
				return Code10;
			case 11:
				return Code11;
			case 26:
				return Code26;
			case 27:
				return Code27;
			case 28:
				return Code28;
			default:
				return CreateNew((short)8, minor);
		}
	}

	/// <summary>
	/// Splits code into major and minor through CodecHelper. If that is a high and low byte split,
	/// 2074 (0x081A) gives major 8 and minor 26.
	/// </summary>
	private static Codec FromCode(int code)
	{
		short major = CodecHelper.GetHighByte(code);
		short minor = CodecHelper.GetLowByte(code);
		return CreateNew(major, minor);
	}

	private static Codec CreateNew(short major, short minor)
	{
		return new Codec(major, minor);
	}

	public short Major()
	{
		return major;
	}

	public short Minor()
	{
		return minor;
	}

	/// <summary>
	/// Writes major and then minor, and Read consumes them in the same order, so the two methods
	/// must change together.
	/// </summary>
	public void WriteTo(Stream stream)
	{
		BinaryHelper3.bhlu(this.Major(), stream);
		BinaryHelper3.bhlu(this.Minor(), stream);
	}

	/// <summary>
	/// Goes through Create, so a stream holding major 8 with a listed minor yields a shared preset.
	/// </summary>
	public static Codec Read(Stream stream)
	{
		short major = BinaryHelper3.bhlu(stream);
		short minor = BinaryHelper3.bhlu(stream);
		return Create(major, minor);
	}

	public override bool Equals(object obj)
	{
		if (!(obj is Codec))
		{
			return false;
		}
		Codec other = (Codec)obj;
		return other.Major() == this.Major() && other.Minor() == this.Minor();
	}

	/// <summary>
	/// Major fills the upper 16 bits and minor the lower ones, so any two pairs within 0 to 255
	/// hash differently. For example, (8, 26) hashes to 8 &lt;&lt; 16 | 26 = 524314.
	/// </summary>
	public override int GetHashCode()
	{
		return this.Major() << 16 | this.Minor();
	}

	public override string ToString()
	{
		return StringTable.xjd(-301353930) + CodeTable2.GetDescription(this.Major()) + StringTable.xjd(-301353964) + CodeTable3.GetCodeLabel(this.Minor()) + StringTable.xjd(-301353898);
	}
}
