/*
 * Lays out accent commands in formula text. A static table pairs each command string with the
 * accent text it draws, BuildSegments parses the braced argument into segments, and PlaceAccent
 * raises and centres the accent glyph over them. The argument segments and the wrapped accent are
 * returned together. The pen and the parser position then advance past the command and its
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class StyledTextSegmenter : BaseRenderer
{
	private static readonly string[][] accents;

	private readonly IGraphicsFactory graphicsFactory;

	public StyledTextSegmenter(FormulaParser parser)
		: base(parser)
	{
		graphicsFactory = AppContext2.GetInstance().GetGraphicsFactory();
	}

	static StyledTextSegmenter()
	{
		// Each of the 11 pairs holds the command text at index 0 and the accent text drawn for it
		// at index 1.
		accents = new string[11][]
		{
			new string[2]
			{
				StringTable5.Lookup(-843784382),
				StringTable5.Lookup(-844680694)
			},
			new string[2]
			{
				StringTable5.Lookup(-843784361),
				StringTable5.Lookup(-843818660)
			},
			new string[2]
			{
				StringTable5.Lookup(-843784358),
				StringTable5.Lookup(-843818826)
			},
			new string[2]
			{
				StringTable5.Lookup(-843784339),
				StringTable5.Lookup(-843790045)
			},
			new string[2]
			{
				StringTable5.Lookup(-843784336),
				StringTable5.Lookup(-843789873)
			},
			new string[2]
			{
				StringTable5.Lookup(-843784445),
				StringTable5.Lookup(-844680669)
			},
			new string[2]
			{
				StringTable5.Lookup(-843784426),
				StringTable5.Lookup(-843815626)
			},
			new string[2]
			{
				StringTable5.Lookup(-843784421),
				StringTable5.Lookup(-843784416)
			},
			new string[2]
			{
				StringTable5.Lookup(-843784395),
				StringTable5.Lookup(-843818459)
			},
			new string[2]
			{
				StringTable5.Lookup(-843784390),
				StringTable5.Lookup(-843784242)
			},
			new string[2]
			{
				StringTable5.Lookup(-843784237),
				StringTable5.Lookup(-843784222)
			}
		};
	}

	public override bool CanHandle(string command)
	{
		return FindAccent(command) != null;
	}

	public override List<CommandResult> BuildSegments(string text, FontSpec2 font, FormulaParser.PenPosition position, int index)
	{
		string remaining = text.Substring(index);
		string command = TextScanner.ReadCommand(remaining);
		// CanHandle must have accepted the command, because the match is used without a null
		// check. index then moves past the command text.
		string[] array = FindAccent(command);
		index += array[0].Length;
		string argumentText = text.Substring(index);
		StringBuilder stringBuilder = new StringBuilder();
		int num = TextScanner.ReadGroup(argumentText, stringBuilder, false, TextUtils.BracketPair.Braces);
		string text2 = stringBuilder.ToString();
		stringBuilder.Remove(0, stringBuilder.Length);
		List<CommandResult> list = Parser.ParseSegments(text2, font, new FormulaParser.PenPosition(position), true);
		GlyphBox accentGlyph = graphicsFactory.CreateTextLayout(array[1], Parser.GetCurrentStyle(), position.X, position.Y, Parser.Name(), FontStyle.Regular, font.GetSize(), Alignment4.Center);
		// An italic glyph of a fixed reference text in the current font gives the height the
		// accent is measured against.
		GlyphBox referenceGlyph = graphicsFactory.CreateTextLayout(StringTable5.Lookup(-844726322), Parser.GetCurrentStyle(), position.X, position.Y, font.GetFontName(), FontStyle.Italic, font.GetSize(), Alignment4.Center);
		CommandResult item = PlaceAccent(list, accentGlyph, referenceGlyph, position.Y);
		List<CommandResult> list2 = new List<CommandResult>();
		list2.AddRange(list);
		list2.Add(ElementFactory7.WrapInContainer(item));
		// The pen moves to the right edge of the argument. The parser index advances by the value
		// ReadGroup returned, less one.
		position.X = TextUtils.MeasureExtent(list, TextUtils.Direction2.Right);
		index += num - 1;
		Position = index;
		return list2;
	}

	private static string[] FindAccent(string command)
	{
		string[][] array = accents;
		foreach (string[] entry in array)
		{
			if (entry[0].Equals(command))
			{
				// A copy is returned so callers cannot alter the shared table.
				return (string[])entry.Clone();
			}
		}
		return null;
	}

	[SpecialName]
	public override bool SupportsLinebreak()
	{
		return true;
	}

	private static bool IsSingleLetter(GlyphBox glyph)
	{
		string text = glyph.GetText();
		if (text.Length != 1)
		{
			return false;
		}
		if (char.IsLetter(text[0]))
		{
			return true;
		}
		return false;
	}

	private static GlyphBox GetSingleGlyph(List<CommandResult> segments)
	{
		// Only a single grouped span holding exactly one glyph qualifies; anything else returns
		// null.
		if (segments.Count != 1 || segments[0].GetType() != typeof(FormulaParser.GroupedSpan))
		{
			return null;
		}
		FormulaParser.GroupedSpan span = (FormulaParser.GroupedSpan)segments[0];
		if (span.GetCount() != 1)
		{
			return null;
		}
		return (GlyphBox)span[0];
	}

	private CommandResult PlaceAccent(List<CommandResult> segments, GlyphBox accentGlyph, GlyphBox referenceGlyph, float baseline)
	{
		GlyphBox glyph = GetSingleGlyph(segments);
		bool isLetter = glyph != null && IsSingleLetter(glyph);
		// A single letter uses its own metric Y value. Otherwise the height is the baseline minus
		// the argument's upward extent.
		float num = isLetter ? CharacterClassifier.GetMetrics(glyph.GetText()[0], glyph.GetFont()).GetY() : baseline - TextUtils.MeasureExtent(segments, TextUtils.Direction2.Up);
		Triple2 accentSize = CharacterClassifier.GetMetrics(accentGlyph.GetText()[0], accentGlyph.GetFont());
		Triple2 referenceSize = CharacterClassifier.GetMetrics(referenceGlyph.GetText()[0], referenceGlyph.GetFont());
		// The shift is how far the argument's height exceeds the reference height, floored at 0,
		// and it is applied as a negative Y offset.
		float num2 = Math.Max(num - referenceSize.GetY(), 0f);
		TextUtils.ShiftY((CommandResult)accentGlyph, 0f - num2);
		// Centres the accent over the first segment: width 10 and accent width 4 give an offset of
		// 3. A single letter is shifted further right in proportion to the accent's height plus
		// the vertical shift, using the tangent of ToRadians(13).
		float num3 = (TextUtils.GetWidth(segments[0]) - accentSize.GetX()) / 2f;
		if (isLetter)
		{
			num3 += (float)((accentSize.GetY() + num2) * Math.Tan(TextUtils.ToRadians(13)));
		}
		TextUtils.ShiftX((CommandResult)accentGlyph, num3);
		return accentGlyph;
	}
}
