using System;

internal static class ModeConverter
{
	/// <summary>
	/// Unknown enum values throw rather than falling back to a default text.
	/// </summary>
	public static string ModeToText(StreamCodecType mode)
	{
		switch (mode)
		{
		case StreamCodecType.KeepRaw:
			return StringDecoder2.GetString(1580381875);
		case StreamCodecType.Dotnet3Dflate:
			return StringDecoder2.GetString(1580380481);
		case StreamCodecType.BackwardCompatible:
			return StringDecoder2.GetString(1580380502);
		case StreamCodecType.Default:
			return StringDecoder2.GetString(1580380513);
		case StreamCodecType.ZLib:
			return StringDecoder2.GetString(1580380531);
		default:
			throw new ArgumentException(StringDecoder2.GetString(1580446610));
		}
	}

	/// <summary>
	/// Exact, case-sensitive match. On failure mode is KeepRaw and false is returned, so check the
	/// result instead of mode.
	/// </summary>
	public static bool TryParseMode(string text, out StreamCodecType mode)
	{
		if (!(text == StringDecoder2.GetString(1580381875)))
		{
			if (!(text == StringDecoder2.GetString(1580380481)))
			{
				if (!(text == StringDecoder2.GetString(1580380502)))
				{
					if (text == StringDecoder2.GetString(1580380513))
					{
						mode = StreamCodecType.Default;
						return true;
					}
					if (text == StringDecoder2.GetString(1580380531))
					{
						mode = StreamCodecType.ZLib;
						return true;
					}
					mode = StreamCodecType.KeepRaw;
					return false;
				}
				mode = StreamCodecType.BackwardCompatible;
				return true;
			}
			mode = StreamCodecType.Dotnet3Dflate;
			return true;
		}
		mode = StreamCodecType.KeepRaw;
		return true;
	}

	/// <summary>
	/// The text is lowered and compared with a separate set of keys; a null text throws.
	/// </summary>
	public static bool TryParseModeIgnoreCase(string text, out StreamCodecType mode)
	{
		string lower = text.ToLower();
		if (lower == StringDecoder2.GetString(1580380423))
		{
			mode = StreamCodecType.KeepRaw;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580380437))
		{
			mode = StreamCodecType.Dotnet3Dflate;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580380458))
		{
			mode = StreamCodecType.BackwardCompatible;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580380469))
		{
			mode = StreamCodecType.Default;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580596740))
		{
			mode = StreamCodecType.ZLib;
			return true;
		}
		mode = StreamCodecType.KeepRaw;
		return false;
	}
}
