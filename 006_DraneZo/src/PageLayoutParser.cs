/*
 * Builds page geometry from a list of text lines. For each matched line, the text after a
 * separator is parsed as a measure into paper width, paper height, or one or both margins, and
 * later lines override earlier ones. If any margin is given, a missing one falls back to its
 * default. Text and body sizes become paper size minus twice the margin, and the offsets subtract
 * 72.27; for example, width 600 with margin 100 gives text width 400 and odd side margin 27.73.
 */
using System;
using System.Collections.Generic;

internal sealed class PageLayoutParser : DefaultMode
{
	public PageLayoutParser(LayoutBase2 layout, List<string> list) : base(layout)
	{
		// -1 marks a margin as not given.
		float p = -1f;
		float p2 = -1f;
		foreach (string text in list)
		{
			if (!text.Contains(StringTable5.Lookup(-843788309)))
			{
				if (text.Contains(StringTable5.Lookup(-843788294)))
				{
					SetPaperHeight(TextUtils.ParseMeasure(text.Substring(text.IndexOf(StringTable5.Lookup(-844677469), StringComparison.InvariantCulture) + 1).Trim()));
				}
				else if (text.Contains(StringTable5.Lookup(-844736768)))
				{
					p = TextUtils.ParseMeasure(text.Substring(text.IndexOf(StringTable5.Lookup(-844677469), StringComparison.InvariantCulture) + 1).Trim());
					p2 = p;
				}
				else if (text.Contains(StringTable5.Lookup(-844748791)))
				{
					p2 = TextUtils.ParseMeasure(text.Substring(text.IndexOf(StringTable5.Lookup(-844677469), StringComparison.InvariantCulture) + 1).Trim());
				}
				else if (text.Contains(StringTable5.Lookup(-844736838)))
				{
					p = TextUtils.ParseMeasure(text.Substring(text.IndexOf(StringTable5.Lookup(-844677469), StringComparison.InvariantCulture) + 1).Trim());
				}
			}
			else
			{
				SetPaperWidth(TextUtils.ParseMeasure(text.Substring(text.IndexOf(StringTable5.Lookup(-844677469), StringComparison.InvariantCulture) + 1).Trim()));
			}
		}
		if (p >= 0f || p2 >= 0f)
		{
			p = (p.Equals(-1f) ? GetDefaultHorizontalMargin() : p);
			p2 = (p2.Equals(-1f) ? GetDefaultVerticalMargin() : p2);
			SetTextWidth(GetPaperWidth() - 2f * p);
			SetTextHeight(GetPaperHeight() - 2f * p2);
			SetBodyWidth(GetTextWidth());
			SetBodyHeight(GetTextHeight());
			SetOddSideMargin(p - 72.27f);
			SetTopMargin(p2 - 72.27f - GetHeadHeight() - GetHeadSeparation());
		}
	}
}
