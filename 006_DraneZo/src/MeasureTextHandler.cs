/// <summary>
/// A command handler, registered under one table key, that reads up to four numbers from the
/// leading parenthesised groups of the text. It passes them as a size and a point to the object
/// returned by bhcl(), then returns the text from the closing bracket onward. The first method sets
/// a flag on that object to true, and Complete sets it back to false after calling bhco().
/// </summary>
internal sealed class MeasureTextHandler : HandlerBase
{
	internal override string __neff7f08fac17a0edf04e36b9(string command, string text)
	{
		bhcl().__ndf063bff9bb5b3f57270cc1f(true);
		// Looks for the second closing parenthesis and falls back to the first, so text with only
		// one group is still parsed.
		int bracketIndex = TextUtils.FindNthClosingBracket(text, TextUtils.BracketPair.Parentheses, 2);
		if (bracketIndex == -1)
		{
			bracketIndex = TextUtils.FindNthClosingBracket(text, TextUtils.BracketPair.Parentheses, 1);
		}
		float width = 0f;
		float height = 0f;
		float width2 = 0f;
		float height2 = 0f;
		if (bracketIndex >= 0)
		{
			string prefix = text.Substring(0, bracketIndex);
			string cleaned = prefix.Replace(StringTable5.Lookup(-844756260), string.Empty);
			// Example: the prefix "(3,4)(10,20" splits, after empty entries are removed, into 3,
			// 4, 10, 20, giving size 3 by 4 and point 10,20. float.Parse uses the current culture
			// and throws on a non-numeric part.
			string[] parts = cleaned.Split('(', ')', ',');
			parts = TextUtils.RemoveEmptyStrings(parts);
			// With only two numbers the point stays 0,0; with fewer than two, both the size and
			// the point stay zero.
			if (parts.Length > 3)
			{
				width = float.Parse(parts[2]);
				height = float.Parse(parts[3]);
			}
			if (parts.Length > 1)
			{
				// Negative sizes are clamped to zero, but point coordinates are passed through as
				// parsed.
				width2 = System.Math.Max(float.Parse(parts[0]), 0f);
				height2 = System.Math.Max(float.Parse(parts[1]), 0f);
			}
		}
		bhcl().__n27eadc0557c8818eb2d5ab4c(new PointCoord(width, height));
		bhcl().__n38b5dc4ed15781a7a57d4b60(new PointCoord(bhcl().__n90c29d010c9c73acee267454().ggjk, bhcl().__n90c29d010c9c73acee267454().ggjl));
		bhcl().__n4c1ad8b31bb642ae77b8e1c9(new System.Drawing.SizeF(width2, height2));
		bhcl().__n3ce0dec5f0a85472ea78cca0(0f, 0f, false);
		// The returned text starts at bracketIndex itself; when no bracket is found, the whole
		// text is returned unchanged.
		if (bracketIndex != -1)
		{
			return text.Substring(bracketIndex);
		}
		return text;
	}

	internal override string Complete(string text)
	{
		bhco();
		bhcl().__ndf063bff9bb5b3f57270cc1f(false);
		bhcl().__n2db0409a99aec6f539ae345a();
		return text;
	}

	internal override void Register(System.Collections.Generic.Dictionary<string, HandlerBase> handlers)
	{
		handlers.Add(StringTable5.Lookup(-844419740), this);
	}
}
