using System;

internal sealed class ColorLayout
{
	private LayoutKind kind;
	private ColorLayout(LayoutKind kind)
	{
		SetKind(kind);
	}

	public static ColorLayout Gray = new ColorLayout(LayoutKind.Gray);

	public static ColorLayout Rgb = new ColorLayout(LayoutKind.Rgb);

	public static ColorLayout Cmyk = new ColorLayout(LayoutKind.Cmyk);

	public static ColorLayout Lab = new ColorLayout(LayoutKind.Lab);

	public LayoutKind GetKind()
	{
		return kind;
	}

	public void SetKind(LayoutKind value)
	{
		kind = value;
	}

	public string Describe()
	{
		LayoutKind current = GetKind();
		switch (current)
		{
		// Any layout kind other than the four listed throws.
		default:
			{
				throw new NotSupportedException(StringDecoder2.GetString(1580589125));
			}
		case LayoutKind.Gray:
			return GetGrayDescription();
		case LayoutKind.Rgb:
			return StringDecoder2.GetString(1580589536);
		// CMYK returns the same text as RGB.
		case LayoutKind.Cmyk:
			return StringDecoder2.GetString(1580589536);
		case LayoutKind.Lab:
			return StringDecoder2.GetString(1580589457);
		}
	}

	private static string GetGrayDescription()
	{
		return StringDecoder2.GetString(1580589162);
	}
}
