/*
 * Builds a plain-text view of a page's text fragments once, at construction, and searches it for a
 * literal phrase or a regular expression. BuildText groups each analyzed line's characters by x
 * position and inserts a space where a gap passes the previous glyph's width plus spacing. It
 * records each emitted character in characters, keyed by its index in the text, together with the
 * fragment it came from. Search maps each hit back through that table to an in-fragment position
 * and the distinct fragments it covers. An empty phrase instead returns fragments: all of them, or
 * those inside the page rectangle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo;
using DraneZo.Text;

internal sealed class PageTextExtractor : TextPageBase
{
	/// <summary>
	/// Per-character record holding the glyph, its width and spacing allowance, its index in the
	/// built text, the index of its source fragment (-1 for line breaks), and its position within
	/// that fragment.
	/// </summary>
	private sealed class CharInfo2
	{
		private char character;

		private double width;

		private int textIndex;

		private int blockIndex;

		private int indexInLine;

		private double spacing;

		public char GetCharacter()
		{
			return character;
		}

		public void SetCharacter(char value)
		{
			character = value;
		}

		public double GetWidth()
		{
			return width;
		}

		public void SetWidth(double value)
		{
			width = value;
		}

		public int GetTextIndex()
		{
			return textIndex;
		}

		public void SetTextIndex(int value)
		{
			textIndex = value;
		}

		public int GetBlockIndex()
		{
			return blockIndex;
		}

		public void SetBlockIndex(int value)
		{
			blockIndex = value;
		}

		public int GetIndexInLine()
		{
			return indexInLine;
		}

		public void SetIndexInLine(int value)
		{
			indexInLine = value;
		}

		public double GetSpacing()
		{
			return spacing;
		}

		public void SetSpacing(double value)
		{
			spacing = value;
		}
	}

	private int currentFragmentIndex;

	/// <summary>
	/// Padding, in the same units as the bounds, added around rectangle edges in the horizontal
	/// filter and in the fragment hit test.
	/// </summary>
	private double tolerance = 0.1;

	private TextBuffer pageText = new TextBuffer();

	/// <summary>
	/// Maps a text index to its character record. Added gap spaces get no entry, so the keys can
	/// skip numbers.
	/// </summary>
	private SortedList<int, CharInfo2> characters = new SortedList<int, CharInfo2>();

	public PageTextExtractor(List<TextDrawingHelper> fragments, Rectangle rectangle)
		: base(fragments, rectangle)
	{
		string value = BuildText(fragments, rectangle);
		pageText.Append(value);
	}

	public override string Text()
	{
		return pageText.GetValue();
	}

	/// <summary>
	/// When hits are found, it returns null and reports them through results, with foundText null.
	/// When nothing is found, it returns an empty array with empty foundText and null results.
	/// </summary>
	internal TextDrawingHelper[] Search(string phrase, bool isRegularExpression, Regex regex, out TextBuffer foundText, out ItemBuffer[] results)
	{
		if (!string.IsNullOrEmpty(phrase))
		{
			// A regex that finds nothing falls through to a literal search for the same phrase.
			if (isRegularExpression)
			{
				foundText = null;
				Regex pattern;
				if (regex != null)
				{
					pattern = regex;
				}
				else
				{
					// Without a prebuilt regex, the phrase is compiled in multiline mode through
					// RegexManager.
					pattern = RegexManager.GetRegex(phrase, RegexOptions.Multiline);
				}
				MatchCollection matches = pattern.Matches(pageText.GetString());
				results = FindMatches(pattern, new ItemBuffer[matches.Count]);
				if (results != null)
				{
					return null;
				}
			}
			foundText = null;
			results = FindText(phrase);
			if (results != null)
			{
				return null;
			}
		}
		else
		{
			// This is a reference comparison: only the Rectangle.Empty instance itself means no
			// region, in which case every fragment is returned.
			if (object.ReferenceEquals(GetRectangle(), Rectangle.Empty))
			{
				foundText = new TextBuffer();
				foundText.Write(this.Text());
				results = null;
				return GetFragments().ToArray();
			}
			List<TextDrawingHelper> fragments = GetFragmentsInRectangle();
			foundText = new TextBuffer();
			foundText.Write(this.Text());
			results = null;
			return fragments.ToArray();
		}
		foundText = new TextBuffer();
		foundText.Write(string.Empty);
		results = null;
		return new TextDrawingHelper[0];
	}

	/// <summary>
	/// Each hit's Text is the phrase, its Position is the in-fragment index of the first matched
	/// character, and its Fragments are those touched by the matched range.
	/// </summary>
	private ItemBuffer[] FindText(string phrase)
	{
		List<int> positions = FindOccurrences(phrase);
		if (positions.Count == 0)
		{
			return null;
		}
		ItemBuffer[] array = new ItemBuffer[positions.Count];
		for (int num = 0; num < array.Length; num++)
		{
			array[num] = new ItemBuffer();
			TextBuffer buffer = new TextBuffer();
			buffer.Append(phrase);
			CharInfo2 info = GetCharacterAt(positions[num]);
			ItemBuffer[] target = array;
			int targetIndex = num;
			ItemBuffer item = new ItemBuffer();
			item.Text = buffer;
			item.Position = info.GetIndexInLine();
			item.Fragments = GetFragmentsInRange(positions[num], positions[num] + phrase.Length);
			target[targetIndex] = item;
		}
		return array;
	}

	private List<int> FindOccurrences(string phrase)
	{
		List<int> positions = new List<int>();
		// The search is ordinal and non-overlapping, resuming after each hit, so "aa" in "aaaa"
		// gives 0 and 2, not 0, 1 and 2.
		for (int position = pageText.GetString().IndexOf(phrase, StringComparison.Ordinal); position != -1; position = pageText.GetString().IndexOf(phrase, position + phrase.Length, StringComparison.Ordinal))
		{
			positions.Add(position);
		}
		return positions;
	}

	/// <summary>
	/// results arrives sized to the match count, and a zero-length array means no match and gives
	/// null. Each slot is filled from the match with the same index, rerunning the regex over the
	/// page text for every slot.
	/// </summary>
	private ItemBuffer[] FindMatches(Regex regex, ItemBuffer[] results)
	{
		if (results.Length == 0)
		{
			return null;
		}
		for (int num = 0; num < results.Length; num++)
		{
			results[num] = new ItemBuffer();
			Match match = regex.Matches(pageText.GetString())[num];
			TextBuffer buffer = new TextBuffer();
			buffer.Append(match.Value);
			CharInfo2 info = GetCharacterAt(match.Index);
			ItemBuffer[] target = results;
			int targetIndex = num;
			ItemBuffer item = new ItemBuffer();
			item.Text = buffer;
			item.Position = info.GetIndexInLine();
			item.Fragments = GetFragmentsInRange(match.Index, match.Index + match.Length);
			target[targetIndex] = item;
		}
		return results;
	}

	private CharInfo2 GetCharacterAt(int index)
	{
		// An added space has no entry; the character it precedes follows it directly.
		return characters.ContainsKey(index) ? characters[index] : characters[index + 1];
	}

	/// <summary>
	/// Collects the block indexes of characters in [start, end), keeping first-seen order and
	/// dropping duplicates and the -1 line-break records. Gap spaces are skipped because they have
	/// no key.
	/// </summary>
	private TextDrawingHelper[] GetFragmentsInRange(int start, int end)
	{
		List<int> blockIndexes = new List<int>();
		for (int num = start; num < end; num++)
		{
			if (characters.ContainsKey(num) && characters[num].GetBlockIndex() >= 0 && !blockIndexes.Contains(characters[num].GetBlockIndex()))
			{
				blockIndexes.Add(characters[num].GetBlockIndex());
			}
		}
		TextDrawingHelper[] array = new TextDrawingHelper[blockIndexes.Count];
		for (int num = 0; num < blockIndexes.Count; num++)
		{
			array[num] = GetFragments()[blockIndexes[num]];
		}
		return array;
	}

	/// <summary>
	/// A fragment qualifies when at least half the height of its padded box lies inside the page
	/// rectangle. The box spans from the first character to the last non-trailing one, and its
	/// bottom is raised by a font-derived amount, or by 30% of the height when there is no font.
	/// </summary>
	private List<TextDrawingHelper> GetFragmentsInRectangle()
	{
		TextDrawingHelper fragment = null;
		List<TextDrawingHelper> result = new List<TextDrawingHelper>();
		foreach (TextDrawingHelper item in GetFragments())
		{
			fragment = item;
			string trimmed = fragment.GetTextBuffer().GetString().TrimEnd(Array.Empty<char>());
			// Trailing whitespace is left out of the measured span, and an empty or all-space
			// fragment is measured at character 0.
			double[] bounds = fragment.GetBounds(0, (trimmed.Length > 0) ? (trimmed.Length - 1) : 0, false);
			double height = bounds[3] - bounds[1];
			// For example, bounds 0,100,50,110 with no font give height 10 and a lift of 3, so the
			// box runs from 102.9 to 110.1 and 3.6 of it must overlap.
			double num = Math.Abs((fragment.GetTextState().GetFont() != null) ? fragment.GetTextState().GetFont().Truncate(height) : (height * 0.3));
			Rectangle charRectangle = new Rectangle(bounds[0] - tolerance, bounds[1] - tolerance + num, bounds[2] + tolerance, bounds[3] + tolerance, true);
			Rectangle intersection = GetRectangle().Intersect(charRectangle);
			if (intersection != null && intersection.Height >= charRectangle.Height / 2.0)
			{
				result.Add(fragment);
			}
		}
		return result;
	}

	private string BuildText(List<TextDrawingHelper> fragments, Rectangle rectangle)
	{
		StringBuilder builder = new StringBuilder();
		TextLayoutAnalyzer analyzer = new TextLayoutAnalyzer();
		analyzer.Analyze(fragments);
		int lineCount = analyzer.GetLines().Length;
		int i = 0;
		for (int lineIndex = 0; lineIndex < lineCount; lineIndex++)
		{
			TextLine line = analyzer.GetLines()[lineIndex];
			// Lines with no words add neither text nor a line break.
			if (line.GetWords().Count == 0)
			{
				continue;
			}
			SortedList<double, List<CharInfo2>> columns = GroupCharactersByPosition(line.GetFragments());
			double lastEnd = double.MinValue;
			foreach (KeyValuePair<double, List<CharInfo2>> item in columns)
			{
				double x = item.Key;
				foreach (CharInfo2 info in item.Value)
				{
					// With a non-empty rectangle, characters whose padded horizontal extent falls
					// outside it are left out entirely. No vertical check is made here.
					if (!rectangle.IsEmpty && (!(x >= rectangle.LLX - tolerance) || !(x + info.GetWidth() <= rectangle.URX + tolerance)))
					{
						continue;
					}
					// After 'a' at x 10 with width 5 and spacing 1.5, lastEnd is 16.5, so a
					// character at 18 gets a space and one at 16 does not. Spaces and delimiters
					// never get one.
					if (lastEnd != double.MinValue && info.GetCharacter() != ' ' && !AngleHelper.IsDelimiter(info.GetCharacter()) && x > lastEnd)
					{
						builder.Append(' ');
						builder.Append(info.GetCharacter());
						// This extra increment gives the added space its own text index with no
						// record, so later keys still equal positions in the built text.
						i++;
					}
					else
					{
						builder.Append(info.GetCharacter());
					}
					lastEnd = x + info.GetWidth() + info.GetSpacing();
					info.SetTextIndex(i);
					characters.Add(i, info);
					i++;
				}
			}
			// No separator follows the last line, so the text does not end with a line break.
			if (lineIndex == lineCount - 1)
			{
				continue;
			}
			builder.Append(StringTable.GetString(515987163));
			// The two records below take the next two text indexes, and block index -1 keeps them
			// out of fragment lookups.
			SortedList<int, CharInfo2> returnTarget = characters;
			int returnIndex = i;
			CharInfo2 carriageReturn = new CharInfo2();
			carriageReturn.SetCharacter('\r');
			carriageReturn.SetBlockIndex(-1);
			returnTarget.Add(returnIndex, carriageReturn);
			i++;
			SortedList<int, CharInfo2> feedTarget = characters;
			int feedIndex = i;
			CharInfo2 lineFeed = new CharInfo2();
			lineFeed.SetCharacter('\n');
			lineFeed.SetBlockIndex(-1);
			feedTarget.Add(feedIndex, lineFeed);
			i++;
		}
		return builder.ToString();
	}

	/// <summary>
	/// Keys are x positions rounded to two decimals, so the SortedList yields columns from left to
	/// right. Characters that share a rounded x, even from different fragments, go into one list in
	/// fragment order.
	/// </summary>
	private SortedList<double, List<CharInfo2>> GroupCharactersByPosition(List<TextDrawingHelper> fragments)
	{
		TextDrawingHelper fragment = null;
		SortedList<double, List<CharInfo2>> columns = new SortedList<double, List<CharInfo2>>();
		foreach (TextDrawingHelper item in fragments)
		{
			fragment = item;
			int indexInFragment = 0;
			// Kept in a field and copied into each record; it is -1 if the fragment is not among
			// GetFragments().
			currentFragmentIndex = IndexOfFragment(fragment);
			for (int num = 0; num < fragment.GetTextBuffer().GetValue().Length; num++)
			{
				double x = Math.Round(fragment.GetCharacterX(num), 2);
				double width = fragment.GetWidth(num, num, false);
				// The spacing allowance is 150/1000 of the font size before conversion to user
				// space. For example, a size of 10 gives 1.5.
				double spacing = fragment.ToUserSpace(150.0 * fragment.GetTextState().GetFontSize() / 1000.0);
				if (!columns.ContainsKey(x))
				{
					SortedList<double, List<CharInfo2>> target = columns;
					double key = x;
					List<CharInfo2> list = new List<CharInfo2>();
					List<CharInfo2> newList = list;
					CharInfo2 info = new CharInfo2();
					info.SetCharacter(fragment.GetTextBuffer().GetValue()[num]);
					info.SetWidth(width);
					info.SetBlockIndex(currentFragmentIndex);
					// This is the character's index within its own fragment, which Search reports
					// as a hit's Position.
					info.SetIndexInLine(indexInFragment);
					info.SetSpacing(spacing);
					newList.Add(info);
					target.Add(key, list);
				}
				else
				{
					List<CharInfo2> existing = columns[x];
					CharInfo2 info = new CharInfo2();
					info.SetCharacter(fragment.GetTextBuffer().GetValue()[num]);
					info.SetWidth(width);
					info.SetBlockIndex(currentFragmentIndex);
					info.SetIndexInLine(indexInFragment);
					info.SetSpacing(spacing);
					existing.Add(info);
				}
				indexInFragment++;
			}
		}
		return columns;
	}

	/// <summary>
	/// Linear search with ==, run once per grouped fragment, so the cost grows with the number of
	/// fragments.
	/// </summary>
	private int IndexOfFragment(TextDrawingHelper fragment)
	{
		for (int index = 0; index < GetFragments().Count; index++)
		{
			if (GetFragments()[index] == fragment)
			{
				return index;
			}
		}
		return -1;
	}
}
