/*
 * WordBox is a text token extended with layout state. It keeps horizontal links (Previous/Next),
 * vertical links (Above/Below), left and right gaps, character-class flags and a lazily built
 * payload map that holds a size, a mapped font name, a colour and a small bit-flag value. A word
 * is built either by copying a source token and scanning its characters, or by wrapping a glyph as
 * a synthetic word. MergeInto folds one word into another and rewires the neighbours around the
 * survivor. The hash-switch overrides at the end read, write and invoke members by integer hash,
 * and hand any hash they do not handle to TextToken.
 */
using System;

internal sealed class WordBox : TextToken
{
	/// <summary>
	/// BuildPayload multiplies the word's height by this factor unless Hidden is set. The static
	/// constructor sets it to 0.87.
	/// </summary>
	public static double WidthScale;
	/// <summary>
	/// Initialize uses this as the payload size for glyph-based words. The ClampSize branch in
	/// BuildPayload uses the literal 11, not this field.
	/// </summary>
	public static int SizeCeiling;

	public double RawWidth;
	/// <summary>
	/// Initialize sets both gaps to -1, and -1 means not yet measured (see HasNoRightGap).
	/// GetRightEdge adds RightGap to Width(), and GetLeftEdge subtracts LeftGap from Left.
	/// </summary>
	public double RightGap;
	public double LeftGap;
	public double Offset;
	public double Indent;
	public double Spacing;
	public double Weight;
	/// <summary>
	/// Threshold and Tolerance2 also start at -1 after Initialize. In this class they are changed
	/// only through the hash setters.
	/// </summary>
	public double Threshold;
	public double Tolerance2;
	/// <summary>
	/// Previous and Next form the horizontal chain. MergeInto hands one of them over to the
	/// surviving word, and Reset clears them.
	/// </summary>
	public WordBox Previous;
	public WordBox Next;
	/// <summary>
	/// Above and Below are the vertical neighbours. MergeInto keeps one of each for the surviving
	/// word and points the chosen neighbour back at it.
	/// </summary>
	public WordBox Above;
	public WordBox Below;
	/// <summary>
	/// HasRtlCharacter, ContainsLetter and HasCjkCharacter are filled by the character scan in
	/// Initialize. They are only ever turned on there, never off.
	/// </summary>
	public bool HasRtlCharacter;
	public bool ContainsLetter;
	public bool HasCjkCharacter;
	/// <summary>
	/// This flag is set from NameMapper2.IsExcluded on the font name, not from the scanned
	/// characters.
	/// </summary>
	public bool IsRightToLeft;
	/// <summary>
	/// This counts characters with code 32 or 160 in the source content. MergeInto adds the merged
	/// word's count to the target's.
	/// </summary>
	public int SpaceCount;
	/// <summary>
	/// IsSynthetic is true for words built from a glyph. IsBlank never reports such words, or
	/// markers, as blank.
	/// </summary>
	public bool IsSynthetic;
	public bool IsMarker;
	public bool ClampSize;
	/// <summary>
	/// Initialize sets glyph.Brush back to this word, so the glyph and the word refer to each
	/// other.
	/// </summary>
	public Glyph2 Owner;
	/// <summary>
	/// When set, BuildPayload adds 4 to the payload's flag value. It also adds the 4 to a payload
	/// built earlier if the value is still below 4.
	/// </summary>
	public bool IsEmphasis;
	public double Shift;
	public ChainLink Style;
	/// <summary>
	/// Zero means the average character width has not been computed yet. MergeInto resets it to 0
	/// so the average is recomputed over the combined text.
	/// </summary>
	public double CachedWidth;
	public bool IsHidden;
	public int UseCount;
	/// <summary>
	/// This stays null until BuildPayload creates a DynamicObjectMap. The payload getters below
	/// read this field as it stands and do not build it first.
	/// </summary>
	public object Payload;
	public bool IsProcessed;
	/// <summary>
	/// Initialize sets IsFirstInLine from EndsWithPunctuation and EndsSentence from
	/// StartsWithPunctuation. MergeInto overwrites one of the two from the merged word.
	/// </summary>
	public bool IsFirstInLine;
	public bool EndsSentence;
	public int Level;
	public int Index;
	public bool IsSelected;

	/// <summary>
	/// The static constructor fixes the size defaults shared by every word.
	/// </summary>
	static WordBox()
	{
		WidthScale = 0.87;
		SizeCeiling = 11;
	}

	/// <summary>
	/// The base receives Handle3.Empty, and Initialize then fills every field. If source and glyph
	/// are both null, the word keeps only the defaults and the -1 gaps.
	/// </summary>
	public WordBox(TextToken source, Glyph2 glyph)
		: base(Handle3.Empty)
	{
		Initialize(this, source, glyph);
	}

	/// <summary>
	/// Initialize first resets every layout field to a known state. It then takes geometry from the
	/// source token if one is given, otherwise from the glyph, and finally marks the gaps as
	/// unmeasured and derives the punctuation flags. Because it takes the word as a parameter, it
	/// can fill an instance that has already been constructed.
	/// </summary>
	protected static void Initialize(WordBox word, TextToken source, Glyph2 glyph)
	{
		word.IsSelected = false;
		word.EndsSentence = false;
		word.IsFirstInLine = false;
		word.IsProcessed = false;
		word.Payload = null;
		word.UseCount = 0;
		word.IsHidden = false;
		word.CachedWidth = 0d;
		word.IsSynthetic = false;
		word.IsMarker = false;
		word.ClampSize = false;
		word.Style = null;
		word.IsEmphasis = false;
		word.SpaceCount = 0;
		word.Previous = null;
		word.Next = null;
		word.Above = null;
		word.Below = null;
		word.HasRtlCharacter = false;
		word.ContainsLetter = false;
		word.HasCjkCharacter = false;
		word.Shift = 0d;
		word.IsRightToLeft = false;
		if (source != null)
		{
			// The base initializer copies content, the four coordinates, font, colour and
			// alternate. The remaining token fields are then copied one by one.
			TextToken.InitializeToken(word, source.Content, source.Left, source.Bottom, source.XMin, source.Top, source.FontName, source.Color, source.Alternate);
			word.OriginX = source.OriginX;
			word.Tag = source.Tag;
			word.Hidden = source.Hidden;
			word.Page = source.Page;
			word.IsRightToLeft = NameMapper2.IsExcluded(word.FontName);
			int index = 0;
			int length = source.Content.Length;
			// Each character is checked once. Spaces (32) and no-break spaces (160) only increase
			// SpaceCount and skip the class tests. For any other character, the RTL test runs on
			// its own, while the Arabic-range and CJK tests are exclusive: a character that falls
			// in the Arabic range is never tested for CJK. Once a flag is set, the &&
			// short-circuit skips its test for the rest of the scan.
			while (index < length)
			{
				int position = index++;
				int code = StringFunctions.CharAtOptional(source.Content, position).Value;
				if (code == 32 || code == 160)
				{
					word.SpaceCount++;
				}
				else
				{
					if (!word.HasRtlCharacter && TextUtilities.IsRtlCharacter(code))
					{
						word.HasRtlCharacter = true;
					}
					if (!word.ContainsLetter && TextUtilities.IsArabicRange(code))
					{
						word.ContainsLetter = true;
					}
					else if (!word.HasCjkCharacter && TextUtilities.IsCjkCharacter(code))
					{
						word.HasCjkCharacter = true;
					}
				}
			}
			// Prepare runs only on the source path, after content and geometry have been copied.
			word.Prepare();
		}
		else if (glyph != null)
		{
			// A glyph-based word has empty text, a fixed decoded font name and the automatic
			// colour. Its payload is built at once, and the size member is then overwritten with
			// SizeCeiling; for example, a built size of 8.5 becomes 11.
			word.IsSynthetic = true;
			word.Owner = glyph;
			word.Owner.Brush = word;
			TextToken.InitializeToken(word, string.Empty, glyph.Left, glyph.Bottom, glyph.XMin, glyph.Top, StringDecoder2.GetString(1580728209), ColorMatchOption.AutoColorValue, null);
			StringOps.SetNumber(word.BuildPayload(), StringDecoder2.GetString(1580717151), 1280549057, (double)SizeCeiling);
		}
		// These four assignments run on every path, so any earlier value is replaced by the -1
		// "unmeasured" marker.
		word.LeftGap = -1d;
		word.RightGap = -1d;
		word.Tolerance2 = -1d;
		word.Threshold = -1d;
		// This runs after the text is final. Empty text, as on the glyph path, makes both flags
		// false.
		word.IsFirstInLine = word.EndsWithPunctuation();
		word.EndsSentence = word.StartsWithPunctuation();
	}

	public bool GetIsSelected()
	{
		return IsSelected;
	}

	public double GetPayloadSize()
	{
		// The size member is read under the same name and hash pair that BuildPayload writes as a
		// number.
		return StringOps.GetNumber(Payload, StringDecoder2.GetString(1580717151), 1280549057, true);
	}

	public string GetPayloadName()
	{
		return StringOps.ToText(StringOps.GetMember(Payload, StringDecoder2.GetString(1580593294), 1266519994, true));
	}

	public bool GetPayloadFlag()
	{
		return StringOps.ToBool(StringOps.GetMember(Payload, StringDecoder2.GetString(1579444147), 706732572, true));
	}

	public bool GetPayloadMarked()
	{
		return StringOps.ToBool(StringOps.GetMember(Payload, StringDecoder2.GetString(1579443807), 741163617, true));
	}

	public ColorMatchOption GetPayloadColor()
	{
		return (ColorMatchOption)StringOps.GetMember(Payload, StringDecoder2.GetString(1580696711), 1247572323, true);
	}

	public int GetPayloadLength()
	{
		// The flag value is 0 to 7, built from the font-name tests and the emphasis bit in
		// BuildPayload.
		return (int)StringOps.GetNumber(Payload, StringDecoder2.GetString(1580698838), 69051697, true);
	}

	public bool SetIsSelected(bool value)
	{
		IsSelected = value;
		return value;
	}

	public override string GetText()
	{
		return Content;
	}

	public bool GetIsHidden()
	{
		return IsHidden;
	}

	public bool HasNoPrevious()
	{
		return Previous == null;
	}

	public bool SetIsHidden(bool value)
	{
		IsHidden = value;
		return value;
	}

	public bool GetIsFirstInLine()
	{
		return IsFirstInLine;
	}

	public bool GetEndsSentence()
	{
		return EndsSentence;
	}

	public bool HasStyle()
	{
		return Style != null;
	}

	/// <summary>
	/// A gap of -1 is the unmeasured marker set by Initialize, so this is true until a caller
	/// assigns a real gap.
	/// </summary>
	public bool HasNoRightGap()
	{
		return RightGap == -1d;
	}

	/// <summary>
	/// Once built, the payload is cached and returned on later calls. The flag value is 1 if the
	/// lowercased font name contains any of three decoded substrings, plus 2 if it contains a
	/// fourth, plus 4 for emphasis. For example, a name matching only the fourth substring on an
	/// emphasised word gives 2 + 4 = 6.
	/// </summary>
	public object BuildPayload()
	{
		object payload;
		if (Payload != null)
		{
			// Without emphasis the value is at most 3, so a value below 4 means the emphasis bit
			// is missing. For example, 1 becomes 5 here, and a second call leaves 5 unchanged.
			if (IsEmphasis && (int)StringOps.GetNumber(Payload, StringDecoder2.GetString(1580698838), 69051697, true) < 4)
			{
				payload = Payload;
				StringOps.SetNumber(payload, StringDecoder2.GetString(1580698838), 69051697, (double)((int)StringOps.GetNumber(payload, StringDecoder2.GetString(1580698838), 69051697, true) + 4));
			}
			return Payload;
		}
		int flags = 0;
		// A null font name returns null without caching anything, so a later call tries to build
		// the payload again.
		if (FontName == null)
		{
			return null;
		}
		try
		{
			if (StringFunctions.IndexOfTextFrom(FontName.ToLowerInvariant(), StringDecoder2.GetString(1581030455), default(OptionalValue<int>)) > -1
				|| StringFunctions.IndexOfTextFrom(FontName.ToLowerInvariant(), StringDecoder2.GetString(1579443097), default(OptionalValue<int>)) > -1
				|| StringFunctions.IndexOfTextFrom(FontName.ToLowerInvariant(), StringDecoder2.GetString(1579443117), default(OptionalValue<int>)) > -1)
			{
				flags += 1;
			}
			if (StringFunctions.IndexOfTextFrom(FontName.ToLowerInvariant(), StringDecoder2.GetString(1580697696), default(OptionalValue<int>)) > -1)
			{
				flags += 2;
			}
			if (IsEmphasis)
			{
				flags += 4;
			}
		}
		catch (Exception ex)
		{
			// The exception is recorded and rethrown unless its wrapped error is a string. If it
			// is swallowed, flags keeps whatever had already been added.
			ExceptionTrace.CurrentException = ex;
			if (!(WrappedException.Wrap(ex).GetWrappedError() is string))
			{
				throw;
			}
		}
		// For example, height 10 on a word that is not hidden gives 8.7 before RoundToHalf. Height
		// 0.5 gives 0.435, which is raised to 1 before rounding.
		double size = Height();
		if (!Hidden)
		{
			size *= WidthScale;
		}
		size = Math.Max(size, 1d);
		double roundedSize = PixelMath.RoundToHalf(size);
		string mappedName = NameMapper2.Lookup(FontName);
		ColorMatchOption color = new ColorMatchOption((string)null, new OptionalValue<int>(Color, true));
		// The four object members are the two boolean members (both false), the colour and the
		// mapped font name. The two numeric members are the flag value and the rounded size, under
		// the same hashes the getters and IsSamePayload read.
		Payload = new DynamicObjectMap(new int[] { 706732572, 741163617, 1247572323, 1266519994 }, new object[] { false, false, color, mappedName }, new int[] { 69051697, 1280549057 }, new double[] { flags, roundedSize });
		if (ClampSize)
		{
			// The size is capped at 11 and then floored. For example, 12.5 becomes 11 and 8.5
			// becomes 8, so sizes below the cap also lose their fraction.
			int clampedSize = (int)Math.Floor(Math.Min(StringOps.GetNumber(Payload, StringDecoder2.GetString(1580717151), 1280549057, true), 11d));
			StringOps.SetNumber(Payload, StringDecoder2.GetString(1580717151), 1280549057, (double)clampedSize);
		}
		return Payload;
	}

	/// <summary>
	/// Two payloads match when their size, font name and flag value are equal; colour and the
	/// boolean members are not compared. This may build this word's own payload as a side effect.
	/// </summary>
	public bool IsSamePayload(object other)
	{
		object own = BuildPayload();
		if (StringOps.GetNumber(other, StringDecoder2.GetString(1580717151), 1280549057, true) == StringOps.GetNumber(own, StringDecoder2.GetString(1580717151), 1280549057, true))
		{
			if (StringOps.ToText(StringOps.GetMember(other, StringDecoder2.GetString(1580593294), 1266519994, true)) == StringOps.ToText(StringOps.GetMember(own, StringDecoder2.GetString(1580593294), 1266519994, true))
				&& (int)StringOps.GetNumber(other, StringDecoder2.GetString(1580698838), 69051697, true) == (int)StringOps.GetNumber(own, StringDecoder2.GetString(1580698838), 69051697, true))
			{
				return true;
			}
		}
		return false;
	}

	public void IncrementUseCount()
	{
		UseCount++;
	}

	public int GetUseCount()
	{
		return UseCount;
	}

	/// <summary>
	/// This needs exact equality of Top and Bottom plus the same font and emphasis. A null argument
	/// throws when its Top is read.
	/// </summary>
	public bool IsSameWordAs(WordBox other)
	{
		if (Top != other.Top || Bottom != other.Bottom)
		{
			return false;
		}
		if (FontName == other.FontName)
		{
			return IsEmphasis == other.IsEmphasis;
		}
		return false;
	}

	public int SetIndex(int value)
	{
		Index = value;
		return value;
	}

	public int GetIndex()
	{
		return Index;
	}

	/// <summary>
	/// With an unmeasured RightGap of -1, the result is Width() - 1. For example, a width of 40
	/// gives 39.
	/// </summary>
	public double GetRightEdge()
	{
		return Width() + RightGap;
	}

	/// <summary>
	/// The average is (XMin - Left) / length, cached in CachedWidth. For example, Left 100, XMin
	/// 130 and 6 characters give 5. An empty word returns 0 without caching, and a true result of 0
	/// is recomputed on every call.
	/// </summary>
	public double GetAverageWidth()
	{
		if (CachedWidth == 0d && GetLength() > 0)
		{
			CachedWidth = (XMin - Left) / GetLength();
		}
		return CachedWidth;
	}

	public int GetLevel()
	{
		return Level;
	}

	public int SetLevel(int value)
	{
		Level = value;
		return value;
	}

	/// <summary>
	/// With an unmeasured LeftGap of -1, the result is Left + 1.
	/// </summary>
	public double GetLeftEdge()
	{
		return Left - LeftGap;
	}

	public string GetLastCharacter()
	{
		return GetCharacterAt(GetLength() - 1);
	}

	public string GetFirstCharacter()
	{
		return GetCharacterAt(0);
	}

	/// <summary>
	/// This is true when lowercasing changes the last character, i.e. the last character has a
	/// lowercase form that differs from it. For example, "abC" gives true and "abc" gives false;
	/// empty text gives false.
	/// </summary>
	public bool EndsWithCaseChange()
	{
		if (GetText() == string.Empty)
		{
			return false;
		}
		string lower = GetLastCharacter().ToLowerInvariant();
		return lower != GetLastCharacter();
	}

	public bool StartsWithCaseChange()
	{
		if (GetText() == string.Empty)
		{
			return false;
		}
		string lower = GetFirstCharacter().ToLowerInvariant();
		return lower != GetFirstCharacter();
	}

	/// <summary>
	/// Unlike IsSameWordAs, this allows Top and Bottom to differ by up to 1 percent via
	/// PixelMath.IsWithinPercent. Font and emphasis must still match exactly.
	/// </summary>
	public bool IsEquivalentTo(WordBox other)
	{
		if (FontName != other.FontName || IsEmphasis != other.IsEmphasis)
		{
			return false;
		}
		return PixelMath.IsWithinPercent(Bottom, other.Bottom, 1d) && PixelMath.IsWithinPercent(Top, other.Top, 1d);
	}

	/// <summary>
	/// This word is folded into target, and target survives. For each vertical side, target keeps
	/// whichever neighbour wins the comparison, or takes this word's neighbour if target has none.
	/// The chosen neighbour is pointed back at target. This word's own links are left as they were.
	/// </summary>
	public void MergeInto(WordBox target)
	{
		if (Below != null && target.Below != null)
		{
			// For Below, the candidate with the greater Top wins. For Above (further down), the
			// candidate with the smaller Bottom wins.
			if (Below.Top > target.Below.Top)
			{
				target.Below = Below;
				target.Below.Above = target;
			}
		}
		else if (Below != null)
		{
			target.Below = Below;
			target.Below.Above = target;
		}
		if (Above != null && target.Above != null)
		{
			if (Above.Bottom < target.Above.Bottom)
			{
				target.Above = Above;
				target.Above.Below = target;
			}
		}
		else if (Above != null)
		{
			target.Above = Above;
			target.Above.Below = target;
		}
		// Left decides the text order. If this word lies to the right, its text is appended and
		// target takes over its Next. Otherwise its text is prepended and target takes over its
		// Previous. For example, target "foo" at Left 10 merged with "bar" at Left 40 gives
		// "foobar".
		if (Left > target.Left)
		{
			target.SetText(StringOps.Concat(target.GetText(), GetText()));
			target.Next = Next;
			if (target.Next != null)
			{
				target.Next.Previous = target;
			}
		}
		else
		{
			target.SetText(StringOps.Concat(GetText(), target.GetText()));
			target.Previous = Previous;
			if (target.Previous != null)
			{
				target.Previous.Next = target;
			}
		}
		// The coordinates are combined field by field: the smaller Left, the larger XMin, the
		// larger Top and the smaller Bottom.
		target.Left = Math.Min(Left, target.Left);
		target.XMin = Math.Max(XMin, target.XMin);
		target.Top = Math.Max(target.Top, Top);
		target.Bottom = Math.Min(target.Bottom, Bottom);
		target.SpaceCount += SpaceCount;
		target.CachedWidth = 0d;
		// Overwrites the flag for the side that this word's text now ends or starts, rather
		// than combining the two.
		if (Left > target.Left)
		{
			target.IsFirstInLine = IsFirstInLine;
		}
		else
		{
			target.EndsSentence = EndsSentence;
		}
		// Target takes this word's gamma, and target's theta is lowered by one, both through their
		// counter sets.
		target.GetCountIndex().SetGamma(GetCountIndex().GetGamma());
		CounterSet counters = target.GetCountIndex();
		counters.SetTheta(counters.GetTheta() - 1);
	}

	/// <summary>
	/// After the base reset, the layout metrics are reset and all four links are cleared.
	/// Neighbours that still point at this word are not touched.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		LayoutMetrics2.ResetAll();
		Below = null;
		Above = null;
		Previous = null;
		Next = null;
	}

	/// <summary>
	/// The string lists the content, Left, XMin, Bottom, Top, four LayoutMetrics2 values and both
	/// gaps, joined by decoded separators. ToString returns the same text.
	/// </summary>
	public string DescribeDetails()
	{
		string details = StringOps.Concat(Content, StringDecoder2.GetString(1579443105));
		details = StringOps.Concat(StringOps.Concat(details, StringOps.ToText((object)Left)), StringDecoder2.GetString(1580698598));
		details = StringOps.Concat(StringOps.Concat(details, StringOps.ToText((object)XMin)), StringDecoder2.GetString(1579443131));
		details = StringOps.Concat(StringOps.Concat(details, StringOps.ToText((object)Bottom)), StringDecoder2.GetString(1580698598));
		details = StringOps.Concat(StringOps.Concat(details, StringOps.ToText((object)Top)), StringDecoder2.GetString(1579442764));
		details = StringOps.Concat(StringOps.Concat(details, StringOps.ToText((object)LayoutMetrics2.GetEta())), StringDecoder2.GetString(1579442780));
		details = StringOps.Concat(StringOps.Concat(details, StringOps.ToText((object)LayoutMetrics2.GetDelta())), StringDecoder2.GetString(1579442774));
		details = StringOps.Concat(StringOps.Concat(details, StringOps.ToText((object)LayoutMetrics2.GetGamma())), StringDecoder2.GetString(1579442792));
		details = StringOps.Concat(StringOps.Concat(details, StringOps.ToText((object)LayoutMetrics2.GetEpsilon())), StringDecoder2.GetString(1579442786));
		details = StringOps.Concat(StringOps.Concat(details, StringOps.ToText((object)LeftGap)), StringDecoder2.GetString(1580709144));
		details = StringOps.Concat(details, StringOps.ToText((object)RightGap));
		return details;
	}

	/// <summary>
	/// Every one-character substring is compared with one decoded string, and the number of matches
	/// is returned.
	/// </summary>
	public int CountMarkers()
	{
		int count = 0;
		int length = GetText().Length;
		int index = 0;
		while (index < length)
		{
			int position = index++;
			if (StringFunctions.SubstringOptional(GetText(), position, new OptionalValue<int>(1, true)) == StringDecoder2.GetString(1580706615))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Every occurrence of six decoded strings is removed by splitting and rejoining with an empty
	/// separator. The text qualifies only if nothing is left afterwards.
	/// </summary>
	public bool IsPunctuationOnly(string text)
	{
		string remaining = text;
		remaining = StringFunctions.SplitText(remaining, StringDecoder2.GetString(1580706615)).Format(string.Empty);
		remaining = StringFunctions.SplitText(remaining, StringDecoder2.GetString(1580709212)).Format(string.Empty);
		remaining = StringFunctions.SplitText(remaining, StringDecoder2.GetString(1579425598)).Format(string.Empty);
		remaining = StringFunctions.SplitText(remaining, StringDecoder2.GetString(1579423403)).Format(string.Empty);
		remaining = StringFunctions.SplitText(remaining, StringDecoder2.GetString(1580706464)).Format(string.Empty);
		remaining = StringFunctions.SplitText(remaining, StringDecoder2.GetString(1580706482)).Format(string.Empty);
		return remaining == string.Empty;
	}

	/// <summary>
	/// Only the first character is tested. Empty text returns false before any character is read.
	/// </summary>
	public bool StartsWithPunctuation()
	{
		if (GetText() == string.Empty)
		{
			return false;
		}
		return IsPunctuationOnly(GetCharacterAt(0));
	}

	/// <summary>
	/// A word counts as breakable if either its first or its last character passes
	/// IsPunctuationOnly.
	/// </summary>
	public bool IsBreakable()
	{
		if (StartsWithPunctuation())
		{
			return true;
		}
		return EndsWithPunctuation();
	}

	public bool EndsWithPunctuation()
	{
		if (GetText() == string.Empty)
		{
			return false;
		}
		return IsPunctuationOnly(GetCharacterAt(GetLength() - 1));
	}

	/// <summary>
	/// Unlike the neighbouring tests, this has no empty-text check before reading the character at
	/// GetLength() - 1.
	/// </summary>
	public bool EndsWithCharacter(string character)
	{
		string last = GetCharacterAt(GetLength() - 1);
		return last == character;
	}

	/// <summary>
	/// Synthetic and marker words are never blank. For other words, the result of IsPunctuationOnly
	/// on Content is computed once and then reused through IsEmptyKnown.
	/// </summary>
	public override bool IsBlank()
	{
		if (IsSynthetic || IsMarker)
		{
			return false;
		}
		if (!IsEmptyKnown)
		{
			IsEmpty = IsPunctuationOnly(Content);
			IsEmptyKnown = true;
		}
		return IsEmpty;
	}

	/// <summary>
	/// The margins are 30 percent of the average character width and of the height. For example, an
	/// average width of 5 and a height of 10 give margins of 1.5 and 3. The word matches when its
	/// four edges fall inside the box widened by those margins.
	/// </summary>
	public bool OverlapsWith(LayoutBox2 box)
	{
		double horizontalMargin = GetAverageWidth() * 0.3;
		double verticalMargin = Height() * 0.3;
		if (Left + horizontalMargin > box.Left)
		{
			if (XMin < box.XMin + horizontalMargin && Top < box.Top + verticalMargin && Bottom + verticalMargin > box.Bottom)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// This writes a numeric value into the field selected by the hash and returns that value.
	/// Payload receives a boxed double. Two hashes each for Index and Level reach the same field,
	/// one directly and one through its setter.
	/// </summary>
	public override double GetDoubleWithFlag(string name, int hash, double value, bool handleProperties)
	{
		switch (hash)
		{
		case 1226124274:
			Index = (int)value;
			return value;
		case 692801232:
			Level = (int)value;
			return value;
		case 804866274:
			Payload = value;
			return value;
		case 1280891594:
			UseCount = (int)value;
			return value;
		case 1610220617:
			CachedWidth = value;
			return value;
		case 1661995026:
			SetIndex((int)value);
			return value;
		case 1403052784:
			SetLevel((int)value);
			return value;
		case 351612895:
			Shift = value;
			return value;
		case 413646354:
			SpaceCount = (int)value;
			return value;
		case 1091047965:
			Tolerance2 = value;
			return value;
		case 1648268671:
			Threshold = value;
			return value;
		case 1906789959:
			Weight = value;
			return value;
		case 596131813:
			Spacing = value;
			return value;
		case 733816577:
			Indent = value;
			return value;
		case 1328889934:
			Offset = value;
			return value;
		case 752860985:
			LeftGap = value;
			return value;
		case 1441913094:
			RightGap = value;
			return value;
		case 1968336750:
			RawWidth = value;
			return value;
		default:
			return base.GetDoubleWithFlag(name, hash, value, handleProperties);
		}
	}

	/// <summary>
	/// This is the object-valued setter. Numbers and flags go through StringOps conversions, while
	/// links, Style and Owner are cast directly, so a value of the wrong type throws
	/// InvalidCastException.
	/// </summary>
	public override object SetValue(string name, int hash, object value, bool handleProperties)
	{
		switch (hash)
		{
		case 1734012273:
			IsSelected = StringOps.ToBool(value);
			return value;
		case 1226124274:
			Index = StringOps.ToInt(value);
			return value;
		case 692801232:
			Level = StringOps.ToInt(value);
			return value;
		case 1176775887:
			EndsSentence = StringOps.ToBool(value);
			return value;
		case 615460232:
			IsFirstInLine = StringOps.ToBool(value);
			return value;
		case 289900414:
			IsProcessed = StringOps.ToBool(value);
			return value;
		case 804866274:
			Payload = value;
			return value;
		case 1280891594:
			UseCount = StringOps.ToInt(value);
			return value;
		case 1568802461:
			IsHidden = StringOps.ToBool(value);
			return value;
		case 1610220617:
			CachedWidth = StringOps.ToDouble(value);
			return value;
		case 1661995026:
			SetIndex(StringOps.ToInt(value));
			return value;
		case 1403052784:
			SetLevel(StringOps.ToInt(value));
			return value;
		case 33344427:
			Style = (ChainLink)value;
			return value;
		case 351612895:
			Shift = StringOps.ToDouble(value);
			return value;
		case 1250190242:
			IsEmphasis = StringOps.ToBool(value);
			return value;
		case 869912717:
			SetIsHidden(StringOps.ToBool(value));
			return value;
		case 296780177:
			SetIsSelected(StringOps.ToBool(value));
			return value;
		case 1102192730:
			Owner = (Glyph2)value;
			return value;
		case 757179436:
			ClampSize = StringOps.ToBool(value);
			return value;
		case 1460957991:
			IsMarker = StringOps.ToBool(value);
			return value;
		case 658500337:
			IsSynthetic = StringOps.ToBool(value);
			return value;
		case 413646354:
			SpaceCount = StringOps.ToInt(value);
			return value;
		case 1508563967:
			IsRightToLeft = StringOps.ToBool(value);
			return value;
		case 1768212627:
			HasCjkCharacter = StringOps.ToBool(value);
			return value;
		case 259006278:
			ContainsLetter = StringOps.ToBool(value);
			return value;
		case 1876052816:
			HasRtlCharacter = StringOps.ToBool(value);
			return value;
		case 1305748858:
			Below = (WordBox)value;
			return value;
		case 1930102950:
			Above = (WordBox)value;
			return value;
		case 1737495597:
			Next = (WordBox)value;
			return value;
		case 827012310:
			Previous = (WordBox)value;
			return value;
		case 1091047965:
			Tolerance2 = StringOps.ToDouble(value);
			return value;
		case 1648268671:
			Threshold = StringOps.ToDouble(value);
			return value;
		case 1906789959:
			Weight = StringOps.ToDouble(value);
			return value;
		case 596131813:
			Spacing = StringOps.ToDouble(value);
			return value;
		case 733816577:
			Indent = StringOps.ToDouble(value);
			return value;
		case 1328889934:
			Offset = StringOps.ToDouble(value);
			return value;
		case 752860985:
			LeftGap = StringOps.ToDouble(value);
			return value;
		case 1441913094:
			RightGap = StringOps.ToDouble(value);
			return value;
		case 1968336750:
			RawWidth = StringOps.ToDouble(value);
			return value;
		default:
			return base.SetValue(name, hash, value, handleProperties);
		}
	}

	/// <summary>
	/// Depending on the hash, this returns a field value, a computed result, or a
	/// TargetMethodBinding. A binding carries the same hash that Invoke later dispatches on. The
	/// payload hash builds the payload as a side effect.
	/// </summary>
	public override object GetFlags(string name, int hash, bool throwErrors, bool isCheck, bool handleProperties)
	{
		switch (hash)
		{
		case 24800539:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445686), 24800539);
		case 33344427:
			return Style;
		case 55277803:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445669), 55277803);
		case 143608744:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1580705015), 143608744);
		case 160201283:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579442855), 160201283);
		case 191053276:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445591), 191053276);
		case 262188542:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445480), 262188542);
		case 167351502:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579446138), 167351502);
		case 274717249:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579446079), 274717249);
		case 289900414:
			return IsProcessed;
		case 259006278:
			return ContainsLetter;
		case 499027028:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579442712), 499027028);
		case 441095709:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579442902), 441095709);
		case 397645772:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445278), 397645772);
		case 321911961:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445296), 321911961);
		case 448112152:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579446085), 448112152);
		case 615460232:
			return IsFirstInLine;
		case 430646709:
			return HasStyle();
		case 351612895:
			return Shift;
		case 370588047:
			return HasNoPrevious();
		case 296780177:
			return GetIsSelected();
		case 413646354:
			return SpaceCount;
		case 596131813:
			return Spacing;
		case 821229481:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579442800), 821229481);
		case 693176150:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579442725), 693176150);
		case 785840099:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579442894), 785840099);
		case 761599562:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579442933), 761599562);
		case 946786476:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1580888417), 946786476);
		case 964116608:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445581), 964116608);
		case 750726317:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445530), 750726317);
		case 909387525:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445663), 909387525);
		case 702244145:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445372), 702244145);
		case 921485939:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445257), 921485939);
		case 668514556:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445291), 668514556);
		case 744608206:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579446045), 744608206);
		case 708018413:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579446062), 708018413);
		case 759849562:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579446257), 759849562);
		case 692801232:
			return Level;
		case 804866274:
			return Payload;
		case 869912717:
			return GetIsHidden();
		case 926025450:
			return (double)GetUseCount();
		case 757179436:
			return ClampSize;
		case 658500337:
			return IsSynthetic;
		case 827012310:
			return Previous;
		case 733816577:
			return Indent;
		case 752860985:
			return LeftGap;
		case 1605068346:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579425480), 1605068346);
		case 1793152572:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579442844), 1793152572);
		case 1695393410:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579424347), 1695393410);
		case 2031681826:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445620), 2031681826);
		case 1519000645:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445536), 1519000645);
		case 2020889759:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445711), 2020889759);
		case 1273624109:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445741), 1273624109);
		case 1866122169:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445748), 1866122169);
		case 1311909007:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445339), 1311909007);
		case 1552553950:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445468), 1552553950);
		case 2005373628:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445495), 2005373628);
		case 1732726325:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445403), 1732726325);
		case 1572320240:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579445437), 1572320240);
		case 977918948:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579446098), 977918948);
		case 1913663996:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579446217), 1913663996);
		case 1903252080:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579446229), 1903252080);
		case 1959100646:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579446247), 1959100646);
		case 1734012273:
			return IsSelected;
		case 1226124274:
			return Index;
		case 1176775887:
			return EndsSentence;
		case 1280891594:
			return UseCount;
		case 1568802461:
			return IsHidden;
		case 1610220617:
			return CachedWidth;
		case 1661995026:
			return GetIndex();
		case 1403052784:
			return GetLevel();
		case 1372334274:
			return BuildPayload();
		case 2027524069:
			return GetEndsSentence();
		case 1547468574:
			return GetIsFirstInLine();
		case 1250190242:
			return IsEmphasis;
		case 1102192730:
			return Owner;
		case 1460957991:
			return IsMarker;
		case 1508563967:
			return IsRightToLeft;
		case 1768212627:
			return HasCjkCharacter;
		case 1876052816:
			return HasRtlCharacter;
		case 1809675542:
			return GetFirstCharacter();
		case 1687458812:
			return GetLastCharacter();
		case 1305748858:
			return Below;
		case 1930102950:
			return Above;
		case 1737495597:
			return Next;
		case 1881058824:
			return GetLeftEdge();
		case 1091047965:
			return Tolerance2;
		case 1648268671:
			return Threshold;
		case 1906789959:
			return Weight;
		case 1328889934:
			return Offset;
		case 1441913094:
			return RightGap;
		case 1968336750:
			// handleProperties chooses between the computed average width and the stored RawWidth
			// field.
			return handleProperties ? GetAverageWidth() : RawWidth;
		case 1311884514:
			return GetRightEdge();
		default:
			return base.GetFlags(name, hash, throwErrors, isCheck, handleProperties);
		}
	}

	public override double GetNumberWithFlags(string name, int hash, bool throwErrors, bool handleProperties)
	{
		switch (hash)
		{
		case 351612895:
			return Shift;
		case 413646354:
			return SpaceCount;
		case 692801232:
			return Level;
		case 596131813:
			return Spacing;
		case 733816577:
			return Indent;
		case 1226124274:
			return Index;
		case 804866274:
			return StringOps.ToDouble(Payload);
		case 1280891594:
			return UseCount;
		case 926025450:
			return GetUseCount();
		case 1091047965:
			return Tolerance2;
		case 752860985:
			return LeftGap;
		case 1610220617:
			return CachedWidth;
		case 1661995026:
			return GetIndex();
		case 1403052784:
			return GetLevel();
		case 1372334274:
			return StringOps.ToDouble(BuildPayload());
		case 1881058824:
			return GetLeftEdge();
		case 1648268671:
			return Threshold;
		case 1906789959:
			return Weight;
		case 1328889934:
			return Offset;
		case 1441913094:
			return RightGap;
		case 1968336750:
			if (!handleProperties)
			{
				return RawWidth;
			}
			return GetAverageWidth();
		case 1311884514:
			return GetRightEdge();
		default:
			return base.GetNumberWithFlags(name, hash, throwErrors, handleProperties);
		}
	}

	/// <summary>
	/// Each method hash that GetFlags binds is dispatched here to the matching method. Three hashes
	/// go to StringOps.InvokeMember by name instead. Arguments are cast or converted from args[0]
	/// without checks.
	/// </summary>
	public override object Invoke(string name, int hash, object[] args)
	{
		switch (hash)
		{
		case 24800539:
			return GetIndex();
		case 55277803:
			return GetRightEdge();
		case 143608744:
		case 1605068346:
		case 1695393410:
			return StringOps.InvokeMember(this, name, args);
		case 160201283:
			MergeInto((WordBox)args[0]);
			return null;
		case 167351502:
			return SetIsSelected(StringOps.ToBool(args[0]));
		case 191053276:
			return StartsWithCaseChange();
		case 262188542:
			return HasStyle();
		case 274717249:
			return GetPayloadMarked();
		case 441095709:
			return StartsWithPunctuation();
		case 397645772:
			IncrementUseCount();
			return null;
		case 321911961:
			return BuildPayload();
		case 499027028:
			return EndsWithCharacter(StringOps.ToText(args[0]));
		case 693176150:
			return EndsWithPunctuation();
		case 785840099:
			return IsBreakable();
		case 761599562:
			return IsPunctuationOnly(StringOps.ToText(args[0]));
		case 750726317:
			return GetFirstCharacter();
		case 702244145:
			return IsSameWordAs((WordBox)args[0]);
		case 668514556:
			return IsSamePayload(args[0]);
		case 448112152:
			return HasNoPrevious();
		case 744608206:
			return GetPayloadLength();
		case 708018413:
			return GetPayloadColor();
		case 759849562:
			return GetIsSelected();
		case 821229481:
			return OverlapsWith((LayoutBox2)args[0]);
		case 1793152572:
			return CountMarkers();
		case 946786476:
			return DescribeDetails();
		case 964116608:
			return IsEquivalentTo((WordBox)args[0]);
		case 2031681826:
			return EndsWithCaseChange();
		case 1519000645:
			return GetLastCharacter();
		case 2020889759:
			return GetLeftEdge();
		case 1273624109:
			return SetLevel(StringOps.ToInt(args[0]));
		case 1866122169:
			return GetLevel();
		case 909387525:
			return GetAverageWidth();
		case 1311909007:
			return SetIndex(StringOps.ToInt(args[0]));
		case 921485939:
			return GetUseCount();
		case 1552553950:
			return HasNoRightGap();
		case 2005373628:
			return GetEndsSentence();
		case 1732726325:
			return GetIsFirstInLine();
		case 1572320240:
			return SetIsHidden(StringOps.ToBool(args[0]));
		case 977918948:
			return GetIsHidden();
		case 1913663996:
			return GetPayloadFlag();
		case 1903252080:
			return GetPayloadName();
		case 1959100646:
			return GetPayloadSize();
		default:
			return base.Invoke(name, hash, args);
		}
	}

	/// <summary>
	/// This class's member names are appended before the base class adds its own, so this class's
	/// names come first in the list.
	/// </summary>
	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.GetString(1579446168));
		names.Add(StringDecoder2.GetString(1579446183));
		names.Add(StringDecoder2.GetString(1579445836));
		names.Add(StringDecoder2.GetString(1579445851));
		names.Add(StringDecoder2.GetString(1579445857));
		names.Add(StringDecoder2.GetString(1579445773));
		names.Add(StringDecoder2.GetString(1580438873));
		names.Add(StringDecoder2.GetString(1580694163));
		names.Add(StringDecoder2.GetString(1579445782));
		names.Add(StringDecoder2.GetString(1579445818));
		names.Add(StringDecoder2.GetString(1579445954));
		names.Add(StringDecoder2.GetString(1579445995));
		names.Add(StringDecoder2.GetString(1580906952));
		names.Add(StringDecoder2.GetString(1579446006));
		names.Add(StringDecoder2.GetString(1579445895));
		names.Add(StringDecoder2.GetString(1579445910));
		names.Add(StringDecoder2.GetString(1579445950));
		names.Add(StringDecoder2.GetString(1579444548));
		names.Add(StringDecoder2.GetString(1579444585));
		names.Add(StringDecoder2.GetString(1579444603));
		names.Add(StringDecoder2.GetString(1579444484));
		names.Add(StringDecoder2.GetString(1579444496));
		names.Add(StringDecoder2.GetString(1580727584));
		names.Add(StringDecoder2.GetString(1580949805));
		names.Add(StringDecoder2.GetString(1579444543));
		names.Add(StringDecoder2.GetString(1579444681));
		names.Add(StringDecoder2.GetString(1579444693));
		names.Add(StringDecoder2.GetString(1579444715));
		names.Add(StringDecoder2.GetString(1579444721));
		names.Add(StringDecoder2.GetString(1579444638));
		names.Add(StringDecoder2.GetString(1579444649));
		names.Add(StringDecoder2.GetString(1579444665));
		names.Add(StringDecoder2.GetString(1579444300));
		names.Add(StringDecoder2.GetString(1579444318));
		names.Add(StringDecoder2.GetString(1579444329));
		names.Add(StringDecoder2.GetString(1579444342));
		names.Add(StringDecoder2.GetString(1579444226));
		names.Add(StringDecoder2.GetString(1579444264));
		names.Add(StringDecoder2.GetString(1579444279));
		names.Add(StringDecoder2.GetString(1579444441));
		names.Add(StringDecoder2.GetString(1579444455));
		names.Add(StringDecoder2.GetString(1579444464));
		names.Add(StringDecoder2.GetString(1579444369));
		names.Add(StringDecoder2.GetString(1579444403));
		names.Add(StringDecoder2.GetString(1579445075));
		names.Add(StringDecoder2.GetString(1579445106));
		names.Add(StringDecoder2.GetString(1579445022));
		names.Add(StringDecoder2.GetString(1579445029));
		names.Add(StringDecoder2.GetString(1581149624));
		base.SetHandler(names);
	}

	public override string ToString()
	{
		return DescribeDetails();
	}
}
