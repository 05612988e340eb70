/// <summary>
/// Maps StartPoint values to decoded names and back, with an exact parser and a lowercasing parser
/// that share the same three constants.
/// </summary>
internal static class ModeConverter9
{
	public static string GetModeName(StartPoint mode)
	{
		// Values other than Bolt, Hit and Cut throw ArgumentException.
		return mode switch
		{
			StartPoint.Bolt => StringDecoder2.GetString(1580454572), 
			StartPoint.Hit => StringDecoder2.GetString(1580454583), 
			StartPoint.Cut => StringDecoder2.GetString(1580454507), 
			_ => throw new System.ArgumentException(StringDecoder2.GetString(1580446610)), 
		};
	}

	public static bool TryParseMode(string text, out StartPoint mode)
	{
		if (text == StringDecoder2.GetString(1580454572))
		{
			mode = StartPoint.Bolt;
			return true;
		}
		if (text == StringDecoder2.GetString(1580454583))
		{
			mode = StartPoint.Hit;
			return true;
		}
		if (text == StringDecoder2.GetString(1580454507))
		{
			mode = StartPoint.Cut;
			return true;
		}
		// A failed parse still sets Bolt, so only the return value tells a failure from a real
		// Bolt.
		mode = StartPoint.Bolt;
		return false;
	}

	public static bool TryParseModeIgnoreCase(string text, out StartPoint mode)
	{
		// The null-conditional call keeps null input from throwing; lowercasing follows the
		// current culture.
		string lower = text?.ToLower();
		if (lower == StringDecoder2.GetString(1580454572))
		{
			mode = StartPoint.Bolt;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580454583))
		{
			mode = StartPoint.Hit;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580454507))
		{
			mode = StartPoint.Cut;
			return true;
		}
		mode = StartPoint.Bolt;
		return false;
	}
}
