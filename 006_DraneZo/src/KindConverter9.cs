/// <summary>
/// Converts Orientation values to and from decoded name strings; the three methods share the same
/// constants, so renaming one kind means changing it in all of them.
/// </summary>
internal static class KindConverter9
{
	public static string GetKindName(RenderOptions8.Orientation orientation)
	{
		// Unknown has no name and yields null; a value outside the enum throws ArgumentException.
		return orientation switch
		{
			RenderOptions8.Orientation.Default => StringDecoder2.GetString(1580699529), 
			RenderOptions8.Orientation.Veil => StringDecoder2.GetString(1580725851), 
			RenderOptions8.Orientation.Crystal => StringDecoder2.GetString(1580719903), 
			RenderOptions8.Orientation.Metal => StringDecoder2.GetString(1580467970), 
			RenderOptions8.Orientation.Unknown => null, 
			_ => throw new System.ArgumentException(StringDecoder2.GetString(1580446610)), 
		};
	}

	public static bool TryParseKind(string text, out RenderOptions8.Orientation orientation)
	{
		if (text == StringDecoder2.GetString(1580699529))
		{
			orientation = RenderOptions8.Orientation.Default;
			return true;
		}
		if (text == StringDecoder2.GetString(1580725851))
		{
			orientation = RenderOptions8.Orientation.Veil;
			return true;
		}
		if (text == StringDecoder2.GetString(1580719903))
		{
			orientation = RenderOptions8.Orientation.Crystal;
			return true;
		}
		if (text == StringDecoder2.GetString(1580467970))
		{
			orientation = RenderOptions8.Orientation.Metal;
			return true;
		}
		// Unknown parses from a fifth string that GetKindName never returns, so Unknown doesn't
		// round-trip through the pair.
		if (text == StringDecoder2.GetString(1580666726))
		{
			orientation = RenderOptions8.Orientation.Unknown;
			return true;
		}
		// On failure the out value is still Default, so callers must check the return value rather
		// than the out value.
		orientation = RenderOptions8.Orientation.Default;
		return false;
	}

	public static bool TryParseKindIgnoreCase(string text, out RenderOptions8.Orientation orientation)
	{
		// ToLower uses the current culture, and input matches only when its lowercased form equals
		// a constant; the null-conditional call keeps null text from throwing.
		string lower = text?.ToLower();
		if (lower == StringDecoder2.GetString(1580699529))
		{
			orientation = RenderOptions8.Orientation.Default;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580725851))
		{
			orientation = RenderOptions8.Orientation.Veil;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580719903))
		{
			orientation = RenderOptions8.Orientation.Crystal;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580467970))
		{
			orientation = RenderOptions8.Orientation.Metal;
			return true;
		}
		if (lower == StringDecoder2.GetString(1580666726))
		{
			orientation = RenderOptions8.Orientation.Unknown;
			return true;
		}
		orientation = RenderOptions8.Orientation.Default;
		return false;
	}
}
