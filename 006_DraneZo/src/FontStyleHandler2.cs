/*
 * Recognises text that begins with one of eight fixed style tags and applies the matching italic
 * or bold style to a shared Context, then hands on the text that follows. FindStyle picks the tag,
 * CanParse reports whether one matches, and Parse applies it. The registration method maps every
 * tag to this same handler in a parser dictionary. Parse returns null on every path; its effect is
 * the change to Context and the call it makes with the remaining text.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class FontStyleHandler2 : LocalizedParser
{
	public sealed class StyleEntry
	{
		private readonly string tag;

		private readonly FontStyle style;

		private readonly bool multiValued;

		public StyleEntry(string tag, FontStyle style, bool multiValued = false)
		{
			this.tag = tag;
			this.style = style;
			this.multiValued = multiValued;
		}

		public string GetTag()
		{
			return tag;
		}

		public FontStyle GetStyle()
		{
			return style;
		}

		public bool IsMultiValued()
		{
			return multiValued;
		}
	}

	/// <summary>
	/// Order matters here: FindStyle returns the first entry whose tag starts the text, so when one
	/// tag is a prefix of another, the earlier one wins.
	/// </summary>
	private static readonly StyleEntry[] entries = new StyleEntry[8]
	{
		new StyleEntry(StringDecoder2.GetString(1579453991), FontStyle.Italic),
		new StyleEntry(StringDecoder2.GetString(1579450576), FontStyle.Bold),
		new StyleEntry(StringDecoder2.GetString(1579454009), FontStyle.Italic, multiValued: true),
		new StyleEntry(StringDecoder2.GetString(1579454159), FontStyle.Bold, multiValued: true),
		new StyleEntry(StringDecoder2.GetString(1579454173), FontStyle.Italic),
		new StyleEntry(StringDecoder2.GetString(1579454167), FontStyle.Bold),
		new StyleEntry(StringDecoder2.GetString(1579454185), FontStyle.Italic),
		new StyleEntry(StringDecoder2.GetString(1579454179), FontStyle.Bold)
	};

	/// <summary>
	/// Returns null when no tag matches; a null text throws NullReferenceException.
	/// </summary>
	public static StyleEntry FindStyle(string text)
	{
		StyleEntry[] array = entries;
		foreach (StyleEntry entry in array)
		{
			if (text.StartsWith(entry.GetTag()))
			{
				return entry;
			}
		}
		return null;
	}

	public override bool CanParse(string text)
	{
		return FindStyle(text) != null;
	}

	/// <summary>
	/// Call this only after CanParse returned true. With no matching tag, entry is null and the
	/// next line throws.
	/// </summary>
	public override ParseResult Parse(string text)
	{
		StyleEntry entry = FindStyle(text);
		// The last two tags change no style; only the text after the tag, trimmed, is passed on.
		if (entry.GetTag().Equals(StringDecoder2.GetString(1579454185)) || entry.GetTag().Equals(StringDecoder2.GetString(1579454179)))
		{
			__n323eae652a9aad5cdad4f7da(LayoutUtils.TrimAfterMarker(text.Substring(entry.GetTag().Length)));
			return null;
		}
		if (entry.IsMultiValued())
		{
			string rest = text.Substring(entry.GetTag().Length);
			// rest goes in by ref, and whatever it holds afterwards is what gets passed on at the
			// end of this branch. An empty group list is an error.
			List<string> list = Source.__n63a2b55540db0a0e457056ea(ref rest, LayoutUtils.DelimiterPair.Braces);
			if (list.Count == 0)
			{
				throw new ParseException3(entry?.ToString() + StringDecoder2.GetString(1579451241));
			}
			// Both current values are saved so the braced groups run in plain Italic or plain
			// Bold, and both are written back afterwards. The saved style copied into style is
			// overwritten on the next line, so the two styles are never combined.
			FontStyle savedStyle = Context.__n00e52000202f13bde638713d();
			FontStyle savedBaseStyle = Context.__n411e38f26c8f64db0f835e01();
			FontStyle style = savedStyle;
			style = ((entry.GetStyle() != FontStyle.Italic) ? FontStyle.Bold : FontStyle.Italic);
			Context.__n504f9274879a5e5fe31f91eb(style, true);
			Context.__nbe479b0d93802e4511eafea9(style);
			Source.__nee12785b79184e82fa81c0ec(list);
			Context.__n504f9274879a5e5fe31f91eb(savedStyle, true);
			Context.__nbe479b0d93802e4511eafea9(savedBaseStyle);
			__n323eae652a9aad5cdad4f7da(rest);
		}
		else
		{
			FontStyle style = Context.__n00e52000202f13bde638713d();
			// The first two tags add to the current style, while the fifth and sixth replace it.
			// Starting from Bold, the first tag gives Bold | Italic and the fifth gives Italic
			// alone.
			if (StringDecoder2.GetString(1579453991).Equals(entry.GetTag()) || StringDecoder2.GetString(1579450576).Equals(entry.GetTag()))
			{
				style = ((entry.GetStyle() != FontStyle.Italic) ? (style | FontStyle.Bold) : (style | FontStyle.Italic));
			}
			else
			{
				style = entry.GetStyle();
			}
			Context.__n504f9274879a5e5fe31f91eb(style, true);
			Context.__nbe479b0d93802e4511eafea9(style);
			__n323eae652a9aad5cdad4f7da(LayoutUtils.TrimAfterMarker(text.Substring(entry.GetTag().Length)));
		}
		return null;
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException if a tag is already a key, so this can run only once
	/// per dictionary, and no other parser may already hold these tags.
	/// </summary>
	internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, LocalizedParser> parsers)
	{
		StyleEntry[] array = entries;
		foreach (StyleEntry entry in array)
		{
			parsers.Add(entry.GetTag(), this);
		}
	}
}
