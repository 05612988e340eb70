/*
 * Converts the four handled SoundEncoding values to and from strings. GetEncodingName returns a
 * literal name, GetEncodingAltName returns a second name obtained from StringDecoder2, and
 * ParseSoundEncoding accepts either form. The two Get methods throw NotSupportedException for any
 * value outside the four, such as (SoundEncoding)9. Parsing has no throw of its own and falls back
 * to Raw.
 */
using DraneZo.Annotations;
using System;

internal sealed class SoundEncodingConverter
{
	public static string GetEncodingName(SoundEncoding encoding)
	{
		switch (encoding)
		{
			case DraneZo.Annotations.SoundEncoding.Raw:
			{
				return $"Raw";
			}
			case DraneZo.Annotations.SoundEncoding.Signed:
			{
				return $"Signed";
			}
			case DraneZo.Annotations.SoundEncoding.MuLaw:
			{
				return $"MuLaw";
			}
			case DraneZo.Annotations.SoundEncoding.ALaw:
			{
				return $"ALaw";
			}
			default:
			{
				throw new NotSupportedException($"Unknown enum value");
			}
		}
	}

	public static string GetEncodingAltName(SoundEncoding encoding)
	{
		switch (encoding)
		{
			case DraneZo.Annotations.SoundEncoding.Raw:
			{
				return StringDecoder2.GetString(1581204595);
			}
			case DraneZo.Annotations.SoundEncoding.Signed:
			{
				return StringDecoder2.GetString(1581164468);
			}
			case DraneZo.Annotations.SoundEncoding.MuLaw:
			{
				return StringDecoder2.GetString(1581164107);
			}
			case DraneZo.Annotations.SoundEncoding.ALaw:
			{
				return StringDecoder2.GetString(1581164127);
			}
			default:
			{
				throw new NotSupportedException($"Unknown enum value");
			}
		}
	}

	/// <summary>
	/// Comparisons use string ==, which is ordinal and case-sensitive, and run in the order Raw,
	/// Signed, MuLaw, ALaw. A string that matches none, such as "mulaw", yields Raw, the same
	/// result as "Raw" itself.
	/// </summary>
	public static SoundEncoding ParseSoundEncoding(string name)
	{
		if (name == $"Raw" || name == StringDecoder2.GetString(1581204595))
		{
			return DraneZo.Annotations.SoundEncoding.Raw;
		}
		if (name == $"Signed" || name == StringDecoder2.GetString(1581164468))
		{
			return DraneZo.Annotations.SoundEncoding.Signed;
		}
		if (name == $"MuLaw" || name == StringDecoder2.GetString(1581164107))
		{
			return DraneZo.Annotations.SoundEncoding.MuLaw;
		}
		if (name == $"ALaw" || name == StringDecoder2.GetString(1581164127))
		{
			return DraneZo.Annotations.SoundEncoding.ALaw;
		}
		return DraneZo.Annotations.SoundEncoding.Raw;
	}
}
