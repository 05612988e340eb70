/*
 * Measures string widths in a workbook's fonts and cuts text that is wider than a given width,
 * caching results in hashtables keyed by TextStyleKey. The width methods all funnel into
 * MeasureTextWidth, which picks a font the provider can render, measures with or without the bold
 * flag, and converts points to pixels at the dpi read in the constructor. SplitTextToWidth uses
 * those widths to cut text into a fitting part and a remainder. SplitTextCentered calls it once
 * per half to produce left overflow, centre and right overflow.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using Aspose.Cells;
using Font = Aspose.Cells.Font;

internal sealed class TextWidthCalculator : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Font defaultFont;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string name;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int cacheHits;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int measureCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int dpi = 96;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable charWidthCache = new Hashtable();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable textWidthCache = new Hashtable();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable splitCache = new Hashtable();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Hashtable centeredSplitCache = new Hashtable();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal bool BoldMatches = true;

	internal TextWidthCalculator(Workbook workbook)
	{
		defaultFont = workbook.Worksheets.cjgf();
		dpi = UnitConverter3.GetDpi();
	}

	internal TextWidthCalculator(Workbook workbook, string name)
		: this(workbook)
	{
		this.name = name;
	}

	/// <summary>
	/// Both style overloads take the font from style.chzd(); this one measures with the bold flag
	/// set, StyleTextWidthAlt without it.
	/// </summary>
	internal int StyleTextWidth(Style style, string text)
	{
		return BoldFontTextWidth(style.chzd(), text);
	}

	internal int StyleTextWidthAlt(Style style, string text)
	{
		return FontTextWidth(style.chzd(), text);
	}

	internal int FontTextWidth(Font font, string text)
	{
		return MeasureTextWidth(font, text, false);
	}

	internal int BoldFontTextWidth(Font font, string text)
	{
		return MeasureTextWidth(font, text, true);
	}

	/// <summary>
	/// Width of one character, cached per font and character in charWidthCache with no size limit;
	/// the bold flag picks awtu over awtz but is not in the key, so a cached value is returned
	/// whatever flag a later call passes. The value is not put through the dpi conversion.
	/// </summary>
	internal int CharWidth(Font font, char ch, bool bold)
	{
		string s = ch.ToString();
		TextStyleKey key = new TextStyleKey(font, s);
		object cached = charWidthCache[key];
		if (cached != null)
		{
			return (int)cached;
		}
		if (font == null)
		{
			font = defaultFont;
		}
		FontProvider provider = FontCatalog.atnc();
		string fontName = font.Name;
		// If the requested font cannot render the text, DrawingUtils supplies a substitute font
		// name; the cffa() style value is kept.
		if (!provider.CanRender(font.Name, font.cffa(), s))
		{
			fontName = DrawingUtils.SubstituteFontName(s, fontName, font.cffa());
		}
		FontMetrics metrics = provider.GetFont(fontName, font.cffa(), false);
		float width;
		if (bold)
		{
			width = metrics.awtu(ch, (float)font.DoubleSize);
		}
		else
		{
			width = metrics.awtz(ch, (float)font.DoubleSize);
		}
		// Rounds half up for non-negative widths, so 7.5 becomes 8.
		int result = (int)(width + 0.5);
		if (key != null)
		{
			charWidthCache[key] = result;
		}
		return result;
	}

	private int MeasureTextWidth(Font font, string text, bool bold)
	{
		if (text == null || text.Length == 0)
		{
			return 0;
		}
		measureCount++;
		TextStyleKey key = null;
		object cached;
		// Only strings under 50 characters are cached; longer ones are measured on every call.
		if (text.Length < 50)
		{
			key = new TextStyleKey(font, text, bold ? 1 : 0, TextAlignmentType.General);
			cached = textWidthCache[key];
			if (cached != null)
			{
				cacheHits++;
				return (int)cached;
			}
		}
		// The two StringTable strings are removed only after the lookup, so the cache key holds
		// the unstripped text.
		text = text.Replace(StringTable.xjd(-301214449), string.Empty).Replace(StringTable.xjd(-301214458), string.Empty);
		if (font == null)
		{
			font = defaultFont;
		}
		FontProvider provider = FontCatalog.atnc();
		string fontName = font.Name;
		if (!provider.CanRender(font.Name, font.cffa(), text))
		{
			fontName = DrawingUtils.SubstituteFontName(text, fontName, font.cffa());
		}
		FontMetrics metrics = provider.GetFont(fontName, font.cffa(), false);
		float width;
		if (bold)
		{
			width = metrics.awtu(text, (float)font.DoubleSize);
		}
		else
		{
			width = metrics.MeasureString(text, (float)font.DoubleSize);
		}
		BoldMatches = !font.IsBold || metrics.GetStyleFlags() != FontStyle.Regular;
		// width is in points; ConvertFromPoints turns it into pixels at this instance's dpi.
		int result = CssValueFormatter.ConvertFromPoints(dpi, width);
		if (key != null)
		{
			textWidthCache[key] = result;
			// Keeps the table near 10,000 entries by dropping one key, whichever the Hashtable
			// enumerator yields first, which need not be the oldest; the split caches do the same.
			if (textWidthCache.Count > 10000)
			{
				IEnumerator enumerator = textWidthCache.Keys.GetEnumerator();
				if (enumerator.MoveNext())
				{
					textWidthCache.Remove(enumerator.Current);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Space left after the first length characters, minus a fixed margin of 4; negative when the
	/// prefix already overflows.
	/// </summary>
	private int RemainingWidth(Font font, string text, int width, int length)
	{
		string prefix = text.Substring(0, length);
		int prefixWidth = BoldFontTextWidth(font, prefix);
		return width - prefixWidth - 4;
	}

	/// <summary>
	/// Returns two strings: the part that fits within width and the rest, or the whole text and
	/// null when no cut is made. Widths are always measured bold, and results for text under 50
	/// characters are cached by font, text, width and alignment.
	/// </summary>
	internal string[] SplitTextToWidth(Font font, string text, int width, TextAlignmentType alignment)
	{
		TextStyleKey key = null;
		if (text.Length < 50)
		{
			key = new TextStyleKey(font, text, width, alignment);
			object cached = splitCache[key];
			if (cached != null)
			{
				return (string[])cached;
			}
		}
		int textWidth = BoldFontTextWidth(font, text);
		int splitIndex;
		// -1 (fits) and 0 (exact fit) both end in the no-cut branch below.
		if (textWidth < width)
		{
			splitIndex = -1;
		}
		else if (textWidth == width)
		{
			splitIndex = 0;
		}
		else
		{
			int length = text.Length;
			// Estimates the cut from average character width: 200 px over 20 characters gives 10,
			// so a width of 95 first tries 9 characters.
			float charWidth = (float)textWidth / (float)length;
			// Above 1600 px the width of a bold 'A' replaces the average.
			if (textWidth > 1600)
			{
				charWidth = CharWidth(font, 'A', true);
			}
			splitIndex = (int)(width / charWidth);
			if (splitIndex > length)
			{
				splitIndex = length;
			}
			int remaining = RemainingWidth(font, text, width, splitIndex);
			// The estimate stands when within one average character of the target; otherwise it
			// moves one character at a time, forward until no room is left and then back one, or
			// backward until it fits or reaches 0.
			if (Math.Abs(remaining) > charWidth)
			{
				if (remaining > 0)
				{
					while (remaining > 0)
					{
						splitIndex++;
						remaining = RemainingWidth(font, text, width, splitIndex);
					}
					splitIndex--;
				}
				else
				{
					while (remaining < 0 && splitIndex > 0)
					{
						splitIndex--;
						remaining = RemainingWidth(font, text, width, splitIndex);
					}
				}
			}
		}
		string[] parts;
		if (splitIndex > 0 && splitIndex < text.Length)
		{
			// For right alignment the fitting part comes from the end: with 20 characters and a
			// cut of 9, the index becomes 11, parts[0] is the last 9 characters and parts[1] the
			// first 11.
			if (alignment == TextAlignmentType.Right)
			{
				splitIndex = text.Length - splitIndex;
				parts = new string[2]
				{
					text.Substring(splitIndex),
					text.Substring(0, splitIndex)
				};
			}
			else
			{
				parts = new string[2]
				{
					text.Substring(0, splitIndex),
					text.Substring(splitIndex)
				};
			}
		}
		else
		{
			parts = new string[2] { text, null };
		}
		if (key != null)
		{
			splitCache[key] = parts;
			if (splitCache.Count > 10000)
			{
				IEnumerator enumerator = splitCache.Keys.GetEnumerator();
				if (enumerator.MoveNext())
				{
					splitCache.Remove(enumerator.Current);
				}
			}
		}
		return parts;
	}

	/// <summary>
	/// Returns left overflow, centre and right overflow; null text gives null, and one character or
	/// text that fits comes back whole as the centre. A rightWidth of -1 means no right limit.
	/// </summary>
	internal string[] SplitTextCentered(Font font, string text, int width, int leftWidth, int rightWidth)
	{
		if (text == null)
		{
			return null;
		}
		if (text.Length == 1)
		{
			return new string[3] { null, text, null };
		}
		TextStyleKey key = null;
		if (text.Length < 50)
		{
			// Puts the three widths into the key text ahead of the text itself, so each
			// combination gives its own key.
			key = new TextStyleKey(font, leftWidth + "," + width + "," + rightWidth + "," + text, 0, TextAlignmentType.Center);
			object cached = centeredSplitCache[key];
			if (cached != null)
			{
				return (string[])cached;
			}
		}
		string[] result = null;
		int textWidth = BoldFontTextWidth(font, text);
		int charWidth = CharWidth(font, 'A', true);
		// Text narrower than width plus half an 'A' plus twice the smaller margin is returned
		// whole, before the cache is written.
		if (textWidth < width + charWidth / 2 + 2 * Math.Min(leftWidth, rightWidth))
		{
			result = new string[3] { null, text, null };
			return result;
		}
		// Looks for the cut whose left part is closest to half the total width, starting at the
		// middle character and scanning forward, then backward, stopping at the first step that
		// brings it no closer; U+200B and U+200C are skipped.
		double halfWidth = (double)textWidth / 2.0;
		string firstHalf = text.Substring(0, text.Length / 2);
		int firstHalfWidth = BoldFontTextWidth(font, firstHalf);
		int bestWidth = firstHalfWidth;
		double bestDiff = Math.Abs(halfWidth - (double)firstHalfWidth);
		int splitIndex = text.Length / 2;
		int runningWidth = firstHalfWidth;
		int index;
		for (index = splitIndex + 1; index < text.Length; index++)
		{
			if (!IsZeroWidthChar(text[index - 1]))
			{
				runningWidth += BoldFontTextWidth(font, text[index - 1].ToString());
				double diff = Math.Abs((double)runningWidth - halfWidth);
				if (diff >= bestDiff)
				{
					break;
				}
				splitIndex = index;
				bestDiff = diff;
				bestWidth = runningWidth;
			}
		}
		runningWidth = firstHalfWidth;
		for (index = splitIndex - 1; index >= 0; index--)
		{
			if (!IsZeroWidthChar(text[index]))
			{
				runningWidth -= BoldFontTextWidth(font, text[index].ToString());
				double diff = Math.Abs((double)runningWidth - halfWidth);
				if (diff >= bestDiff)
				{
					break;
				}
				splitIndex = index;
				bestDiff = diff;
				bestWidth = runningWidth;
			}
		}
		string leftText = text.Substring(0, splitIndex);
		string rightText = text.Substring(splitIndex);
		// For a total of 100 and a best left width of 45, overflow is 10: the left margin shrinks
		// by 10 and the right grows by 10.
		int overflow = textWidth - bestWidth * 2;
		leftWidth -= overflow;
		if (rightWidth != -1)
		{
			rightWidth += overflow;
		}
		leftWidth = Math.Max(leftWidth, 0);
		// Each half is split to its margin plus half the centre width; the left half uses Right
		// alignment so characters next to the cut stay in the centre and its start becomes left
		// overflow.
		string[] leftParts = ((!string.IsNullOrEmpty(leftText)) ? SplitTextToWidth(font, leftText, leftWidth + width / 2, TextAlignmentType.Right) : null);
		string[] rightParts = ((rightWidth != -1 && !string.IsNullOrEmpty(rightText)) ? SplitTextToWidth(font, rightText, rightWidth + width / 2, TextAlignmentType.Left) : null);
		string leftOverflow = null;
		string center = null;
		string rightOverflow = null;
		if (leftParts != null)
		{
			center = leftParts[0];
			leftOverflow = leftParts[1];
		}
		if (rightParts != null)
		{
			center += rightParts[0];
			rightOverflow = rightParts[1];
		}
		// With no right limit the whole right half joins the centre.
		if (rightWidth == -1)
		{
			center += rightText;
		}
		result = new string[3] { leftOverflow, center, rightOverflow };
		if (key != null)
		{
			centeredSplitCache[key] = result;
			if (centeredSplitCache.Count > 10000)
			{
				IEnumerator enumerator = centeredSplitCache.Keys.GetEnumerator();
				if (enumerator.MoveNext())
				{
					centeredSplitCache.Remove(enumerator.Current);
				}
			}
		}
		return result;
	}

	private bool IsZeroWidthChar(char c)
	{
		if (c != '\u200b' && c != '\u200c')
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Indent is the width of one StringTable string in the style's font, times IndentLevel; level
	/// 0 returns 0 without measuring.
	/// </summary>
	internal int IndentWidth(Style style)
	{
		if (style.IndentLevel == 0)
		{
			return 0;
		}
		return StyleTextWidth(style, StringTable.xjd(-301214339)) * style.IndentLevel;
	}

	/// <summary>
	/// Sums awtu over the characters '0' to '9' (codes 48 to 57), uncached; a total of 60 gives
	/// 60/10/4 = 1.5 and a result of 2*1.5+1 = 4.
	/// </summary>
	internal float DigitWidth(Font font)
	{
		FontMetrics metrics = FontCatalog.atnc().GetFont(font.Name, font.cffa(), false);
		float total = 0f;
		for (int i = 48; i < 58; i++)
		{
			total += metrics.awtu(i, (float)font.DoubleSize);
		}
		float average = total / 10f / 4f;
		return 2f * average + 1f;
	}

	/// <summary>
	/// 72 points per inch: at 96 dpi, 12 pt gives 16 pixels, with the fraction truncated.
	/// </summary>
	internal int PointsToPixels(double points)
	{
		return (int)(points * (double)dpi / 72.0);
	}

	internal double PixelsToPoints(int pixels)
	{
		return (double)pixels * 72.0 / (double)dpi;
	}

	public void Close()
	{
		Dispose();
	}

	/// <summary>
	/// Nulls only the text and split caches; charWidthCache stays. Later calls that reach a nulled
	/// cache fail, so the object is not reused after Close or Dispose.
	/// </summary>
	public void Dispose()
	{
		splitCache = null;
		centeredSplitCache = null;
		textWidthCache = null;
	}
}
