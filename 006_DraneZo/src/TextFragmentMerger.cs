/*
 * Turns a list of text fragments into diff elements, attaching to each fragment except the last
 * the spacing before its successor. BuildLines walks adjacent pairs, GetProbeCharacters samples
 * distinct characters to estimate a glyph width, and TryMeasureSpacing converts the horizontal gap
 * into a space count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo.Text;

internal sealed class TextFragmentMerger : TextFragmentLocator
{
	private bool keepLines;

	internal bool GetKeepLines()
	{
		return keepLines;
	}

	internal void SetKeepLines(bool Value)
	{
		keepLines = Value;
	}

	protected override List<DiffElement> BuildLines(List<TextFragment> textFragments)
	{
		if (textFragments.Count == 0)
		{
			return new List<DiffElement>();
		}
		if (textFragments.Count == 1)
		{
			return new List<DiffElement>(new DiffElement[1]
			{
				new DiffElement(textFragments[0])
			});
		}
		// With at least two fragments, up to 20 distinct characters are sampled once and reused
		// for every pair.
		string probeChars = GetProbeCharacters(textFragments, 20);
		List<DiffElement> result = new List<DiffElement>();
		for (int i = 1; i < textFragments.Count; i++)
		{
			// When keepLines is set and the previous fragment's bottom is at or above the next
			// one's top, the next fragment lies lower, and the previous one gets the line flag
			// instead of a measured gap.
			if (GetKeepLines() && textFragments[i - 1].Rectangle.LLY >= textFragments[i].Rectangle.URY)
			{
				result.Add(new SpacedTextFragment(textFragments[i - 1], true));
				continue;
			}
			if (TryMeasureSpacing(textFragments[i - 1], textFragments[i], probeChars, out var spacesCount, out var deltaX))
			{
				result.Add(new SpacedTextFragment(textFragments[i - 1], spacesCount, deltaX));
				continue;
			}
			result.Add(new DiffElement(textFragments[i - 1]));
		}
		result.Add(new DiffElement(textFragments[textFragments.Count - 1]));
		return result;
	}

	private string GetProbeCharacters(List<TextFragment> words, int NumberOfChars)
	{
		// Seeded from the clock, so the sampled set can differ between runs.
		Random random = new Random((int)DateTime.Now.Ticks);
		HashSet<char> chars = new HashSet<char>();
		int limit = NumberOfChars;
		int misses = 0;
		// Stops at the requested count of distinct characters, or when misses reach the limit.
		// Empty words, whitespace and repeats count as misses, and a new character resets them
		// only while they are at most half the limit.
		while (chars.Count < NumberOfChars)
		{
			int wordIndex = random.Next(0, words.Count - 1);
			if (words[wordIndex].Text.Length == 0)
			{
				if (++misses >= limit)
				{
					break;
				}
				continue;
			}
			int index = random.Next(0, words[wordIndex].Text.Length - 1);
			char c = words[wordIndex].Text[index];
			if (char.IsWhiteSpace(c))
			{
				if (++misses >= limit)
				{
					break;
				}
				continue;
			}
			if (char.IsUpper(c))
			{
				c = char.ToLower(c);
			}
			if (!chars.Contains(c))
			{
				if (misses <= limit / 2)
				{
					misses = 0;
				}
				chars.Add(c);
			}
			else
			{
				misses++;
			}
			if (misses >= limit)
			{
				break;
			}
		}
		StringBuilder builder = new StringBuilder(chars.Count);
		foreach (char item in chars)
		{
			builder.Append(item);
		}
		return builder.ToString();
	}

	private bool TryMeasureSpacing(TextFragment word1, TextFragment word2, string probeChars, out int spacesCount, out double deltaX)
	{
		spacesCount = 0;
		deltaX = 0.0;
		if (word1.Rectangle.LLY >= word2.Rectangle.URY)
		{
			if (!word1.Text.EndsWith(StringDecoder2.GetString(1580706615)))
			{
				spacesCount = 1;
			}
			return true;
		}
		// For a fragment 10 units tall the minimum gap is about 1.36. Smaller gaps return false,
		// and the pair gets no spacing.
		double minGap = word1.Rectangle.Height * 0.13636;
		double gap = word2.Rectangle.LLX - word1.Rectangle.URX;
		if (gap < minGap)
		{
			return false;
		}
		double spaceWidth = word1.TextState.MeasureString(StringDecoder2.GetString(1580706615));
		if (gap >= minGap && gap <= spaceWidth)
		{
			spacesCount = 1;
			deltaX = gap;
			return true;
		}
		double charWidth = 0.0;
		if (probeChars.Length > 0)
		{
			charWidth = 0.568 * word1.TextState.MeasureString(probeChars) / (double)probeChars.Length;
		}
		// Example: gap 12, space width 3 and char width 2 give 3 > 2.6, so floor(12 / 2) = 6
		// spaces. With char width 2.5 the test fails, giving floor(12 / 3) = 4.
		if (CommonHelpers.IsPositive(charWidth) && spaceWidth > charWidth * 1.3)
		{
			spacesCount = (int)Math.Floor(gap / charWidth);
		}
		else if (CommonHelpers.IsPositive(spaceWidth))
		{
			spacesCount = (int)Math.Floor(gap / spaceWidth);
		}
		else
		{
			spacesCount = (int)Math.Floor(gap / charWidth);
		}
		deltaX = gap;
		return true;
	}
}
