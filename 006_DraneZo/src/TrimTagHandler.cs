using System.Collections.Generic;

internal sealed class TrimTagHandler : RouteHandlerBase
{
	internal override string OpenTag(string tag, string text)
	{
		// Trimming stays on until the matching close tag clears it.
		GetState().SetTrimming(true);
		// Drops text before the first whitespace character at or after position 1; with none, text
		// is left unchanged.
		int index = TextHelper.FindIndex(text, TextHelper.CharacterSet.Whitespace, 1);
		if (index != -1)
		{
			return text.Substring(index);
		}
		return text;
	}

	internal override string CloseTag(string tag)
	{
		GetState().SetTrimming(false);
		return tag;
	}

	internal override void RegisterTags(Dictionary<string, RouteHandlerBase> handlers)
	{
		handlers.Add(StringTable.GetString(244362565), this);
	}
}
