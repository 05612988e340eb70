/// <summary>
/// Section handler that turns the writer's next-line flag on at element start and off at the end.
/// At the end it drops the text up to the first newline, then prepends a fixed string when the
/// writer's text ends with it and the remainder starts with another.
/// </summary>
internal sealed class TextSection : ResourceScope4
{
	internal override string BeginElement(string name, string text)
	{
		GetWriter().SetUseNextLine(true);
		return text;
	}

	internal override string EndElement(string text)
	{
		GetWriter().SetUseNextLine(false);
		// For "ab\ncd" the index is 2 and "cd" is kept; with no newline the whole text stays.
		int num = text.IndexOf('\n');
		string result = text.Substring((num == -1) ? 0 : (num + 1));
		if (GetWriter().GetText().EndsWith(StringDecoder2.GetString(1580706464)) && result.StartsWith(StringDecoder2.GetString(1579456372)))
		{
			result = StringDecoder2.GetString(1580706464) + result;
		}
		return result;
	}

	internal override void Register(System.Collections.Generic.Dictionary<string, ResourceScope4> handlers)
	{
		handlers.Add(StringDecoder2.GetString(1580385257), this);
	}
}
