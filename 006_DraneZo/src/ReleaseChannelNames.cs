/*
 * Converts release channel values to text names and back. Stable and Preview use the same strings
 * for output and parsing. Unspecified is written as null but parsed from a separate string, so it
 * does not round-trip through ToChannelName.
 */
#pragma warning disable
#pragma warning restore CS1591

using System;

internal static class ReleaseChannelNames
{
	/// <summary>
	/// Any value outside the three cases, such as None, falls through the switch and throws
	/// ArgumentException.
	/// </summary>
	public static string ToChannelName(ShapeNode2.ReleaseChannel encryptionSetting)
	{
		ShapeNode2.ReleaseChannel encryptionSetting_2 = encryptionSetting;
		
		switch (encryptionSetting_2)
		{
			case ShapeNode2.ReleaseChannel.Stable:
			{
				return StringDecoder2.GetString(1580451746);
			}
			case ShapeNode2.ReleaseChannel.Preview:
			{
				return StringDecoder2.GetString(1580451763);
			}

			case ShapeNode2.ReleaseChannel.Unspecified:
			{
				return null;
			}
		}
		
		throw new ArgumentException(StringDecoder2.GetString(1580446610));
	}
	
	public static bool TryParseChannel(string strValue, out ShapeNode2.ReleaseChannel encryptionSetting)
	{
		string array = strValue;
		
		if (array == StringDecoder2.GetString(1580451746))
		{
			encryptionSetting = ShapeNode2.ReleaseChannel.Stable;
			return true;
		}
		else if (array == StringDecoder2.GetString(1580451763))
		{
			encryptionSetting = ShapeNode2.ReleaseChannel.Preview;
			return true;
		}
		else if (array == StringDecoder2.GetString(1580666726))
		{
			encryptionSetting = ShapeNode2.ReleaseChannel.Unspecified;
			return true;
		}
		
		// An unmatched or null string yields None and false.
		encryptionSetting = ShapeNode2.ReleaseChannel.None;
		return false;
	}
	
	public static bool TryParseChannelIgnoreCase(string strValue, out ShapeNode2.ReleaseChannel encryptionSetting)
	{
		// Lowercases the input with the current culture before the same comparisons, so strValue
		// must not be null.
		string array = strValue.ToLower();
		if (array == StringDecoder2.GetString(1580451746))
		{
			encryptionSetting = ShapeNode2.ReleaseChannel.Stable;
			return true;
		}
		else if (array == StringDecoder2.GetString(1580451763))
		{
			encryptionSetting = ShapeNode2.ReleaseChannel.Preview;
			return true;
		}
		else if (array == StringDecoder2.GetString(1580666726))
		{
			encryptionSetting = ShapeNode2.ReleaseChannel.Unspecified;
			return true;
		}
		
		encryptionSetting = ShapeNode2.ReleaseChannel.None;
		return false;
	}
}
