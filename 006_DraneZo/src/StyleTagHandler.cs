/*
 * Parses a font-style tag at the start of the text and updates the resolver's current and base
 * font style. Depending on the tag, its style is combined with the current one, replaces it, or
 * applies only while braced arguments are processed before both styles are restored; some tags
 * change no style at all. On success the remaining text goes to SetCurrentName and null is
 * returned.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class StyleTagHandler : ParserBase2
{
	public sealed class StyleTag
	{
		private readonly string tag;

		private readonly FontStyle style;

		private readonly bool takesArgument;

		public StyleTag(string tag, FontStyle style, bool takesArgument = false)
		{
			this.tag = tag;
			this.style = style;
			this.takesArgument = takesArgument;
		}

		public string GetTag()
		{
			return tag;
		}

		public FontStyle GetStyle()
		{
			return style;
		}

		public bool TakesArgument()
		{
			return takesArgument;
		}
	}

	/// <summary>
	/// Order matters: FindTag returns the first entry whose tag prefixes the text, so an earlier
	/// tag shadows any later tag it is a prefix of.
	/// </summary>
	private static readonly StyleTag[] Tags = new StyleTag[8]
	{
		new StyleTag(StringTable5.Lookup(-843774776), FontStyle.Italic),
		new StyleTag(StringTable5.Lookup(-843776379), FontStyle.Bold),
		new StyleTag(StringTable5.Lookup(-843774754), FontStyle.Italic, takesArgument: true),
		new StyleTag(StringTable5.Lookup(-843774752), FontStyle.Bold, takesArgument: true),
		new StyleTag(StringTable5.Lookup(-843774734), FontStyle.Italic),
		new StyleTag(StringTable5.Lookup(-843774728), FontStyle.Bold),
		new StyleTag(StringTable5.Lookup(-843774834), FontStyle.Italic),
		new StyleTag(StringTable5.Lookup(-843774828), FontStyle.Bold)
	};

	public static StyleTag FindTag(string text)
	{
		foreach (StyleTag styleTag in Tags)
		{
			if (text.StartsWith(styleTag.GetTag()))
			{
				return styleTag;
			}
		}
		return null;
	}

	public override bool CanParse(string text)
	{
		return FindTag(text) != null;
	}

	public override CommandResult ParseCore(string text)
	{
		// FindTag returns null for unmatched text, so this assumes CanParse returned true.
		StyleTag styleTag = FindTag(text);
		// The last two entries change no style; they only strip their tag and record what remains.
		if (styleTag.GetTag().Equals(StringTable5.Lookup(-843774834)) || styleTag.GetTag().Equals(StringTable5.Lookup(-843774828)))
		{
			SetCurrentName(TextUtils.TrimBeforeSuffix(text.Substring(styleTag.GetTag().Length)));
			return null;
		}
		if (styleTag.TakesArgument())
		{
			string rest = text.Substring(styleTag.GetTag().Length);
			List<string> arguments = Source.ReadArguments(ref rest, TextUtils.BracketPair.Braces);
			if (arguments.Count == 0)
			{
				throw new ParseException4(styleTag.ToString() + StringTable5.Lookup(-843776242));
			}
			FontStyle fontStyle = Resolver.GetFontStyle();
			FontStyle baseFontStyle = Resolver.GetBaseFontStyle();
			FontStyle argumentStyle = fontStyle;
			// The argument style replaces the current style outright; for example, Bold|Italic
			// becomes just Italic while the arguments are processed.
			if (styleTag.GetStyle() == FontStyle.Italic)
			{
				argumentStyle = FontStyle.Italic;
			}
			else
			{
				argumentStyle = FontStyle.Bold;
			}
			Resolver.SetFontStyle(argumentStyle, true);
			Resolver.SetBaseFontStyle(argumentStyle);
			Source.ProcessArguments(arguments);
			// Restoring both saved styles keeps the argument style from lasting past the
			// arguments.
			Resolver.SetFontStyle(fontStyle, true);
			Resolver.SetBaseFontStyle(baseFontStyle);
			SetCurrentName(rest);
		}
		else
		{
			FontStyle newStyle = Resolver.GetFontStyle();
			// The first two entries add to the current style, so Bold plus the italic tag gives
			// Bold|Italic; the other remaining tags replace it.
			if (StringTable5.Lookup(-843774776).Equals(styleTag.GetTag()) || StringTable5.Lookup(-843776379).Equals(styleTag.GetTag()))
			{
				if (styleTag.GetStyle() == FontStyle.Italic)
				{
					newStyle |= FontStyle.Italic;
				}
				else
				{
					newStyle |= FontStyle.Bold;
				}
			}
			else
			{
				newStyle = styleTag.GetStyle();
			}
			Resolver.SetFontStyle(newStyle, true);
			Resolver.SetBaseFontStyle(newStyle);
			SetCurrentName(TextUtils.TrimBeforeSuffix(text.Substring(styleTag.GetTag().Length)));
		}
		return null;
	}

	/// <summary>
	/// A duplicate tag text would make Dictionary.Add throw.
	/// </summary>
	internal override void Load(Dictionary<string, ParserBase2> handlers)
	{
		foreach (StyleTag styleTag in Tags)
		{
			handlers.Add(styleTag.GetTag(), this);
		}
	}
}
