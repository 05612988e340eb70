/*
 * Handles a control word that matches the key in one of eleven table rows. It reads the brace
 * group that follows, lays that group out recursively, and then places a text box built from the
 * row's second string over the result. The mark is centred horizontally and raised by the amount
 * the content stands taller than a reference glyph. A single-letter argument gets an extra slant
 * offset. The cursor ends at the argument's right edge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal sealed class TextLabelBuilder : ContentProcessor4
{
	/// <summary>
	/// Each row pairs a key with the text to draw. FindEntry compares only the first string and
	/// scans in order, so the first matching row wins.
	/// </summary>
	private static readonly string[][] accentTable = new string[11][]
	{
		new string[2]
		{
			StringDecoder2.GetString(1579458733),
			StringDecoder2.GetString(1580638143)
		},
		new string[2]
		{
			StringDecoder2.GetString(1579458726),
			StringDecoder2.GetString(1579492007)
		},
		new string[2]
		{
			StringDecoder2.GetString(1579458741),
			StringDecoder2.GetString(1579491981)
		},
		new string[2]
		{
			StringDecoder2.GetString(1579459400),
			StringDecoder2.GetString(1579507058)
		},
		new string[2]
		{
			StringDecoder2.GetString(1579459423),
			StringDecoder2.GetString(1579506990)
		},
		new string[2]
		{
			StringDecoder2.GetString(1579459410),
			StringDecoder2.GetString(1580637764)
		},
		new string[2]
		{
			StringDecoder2.GetString(1579459425),
			StringDecoder2.GetString(1579493645)
		},
		new string[2]
		{
			StringDecoder2.GetString(1579459450),
			StringDecoder2.GetString(1579459343)
		},
		new string[2]
		{
			StringDecoder2.GetString(1579459328),
			StringDecoder2.GetString(1579494524)
		},
		new string[2]
		{
			StringDecoder2.GetString(1579459349),
			StringDecoder2.GetString(1579459369)
		},
		new string[2]
		{
			StringDecoder2.GetString(1579459362),
			StringDecoder2.GetString(1579459533)
		}
	};

	private readonly ElementFactory elementFactory;

	public TextLabelBuilder(TextLayoutEngine engine)
		: base(engine)
	{
		elementFactory = SharedState.GetInstance().GetProvider();
	}

	public override bool IsMatch(string input)
	{
		// True only when the whole string equals some row's key exactly.
		return FindEntry(input) != null;
	}

	public override List<ParseResult> BuildItems(string input, FontDescriptor currentState, TextLayoutEngine.LayoutCursor state, int index)
	{
		StringBuilder stringBuilder2 = new StringBuilder();
		// The lookup result is not null-checked, so callers must have matched the control word
		// first. The key's length then moves index past it.
		string[] array = FindEntry(RtfParser.ReadControlWord(input.Substring(index)));
		index += array[0].Length;
		string value = input.Substring(index);
		// The brace-delimited argument is copied into the builder, and the returned count is used
		// later to advance index.
		int num = RtfParser.ReadDelimitedGroup(value, stringBuilder2, false, LayoutUtils.DelimiterPair.Braces);
		string text = stringBuilder2.ToString();
		stringBuilder2.Remove(0, stringBuilder2.Length);
		// The argument is parsed recursively with a new cursor built from state, so its items
		// start at the current position.
		List<ParseResult> list = owner.ParseText(text, currentState, new TextLayoutEngine.LayoutCursor(state), true);
		// The mark uses the owner's display name as its font. The box on the next line uses the
		// current font in italic and serves only as a height reference.
		BoxLayout obj = elementFactory.CreateFormattedText(array[1], owner.GetCurrentTemplate(), state.offsetX, state.offsetY, owner.GetDisplayName(), FontStyle.Regular, currentState.GetFontSize(), TextAlignment2.Center);
		BoxLayout accentBox = elementFactory.CreateFormattedText(StringDecoder2.GetString(1580719855), owner.GetCurrentTemplate(), state.offsetX, state.offsetY, currentState.GetFontName(), FontStyle.Italic, currentState.GetFontSize(), TextAlignment2.Center);
		ParseResult result = PositionAccent(list, obj, accentBox, state.offsetY);
		List<ParseResult> list2 = new List<ParseResult>();
		list2.AddRange(list);
		list2.Add(ShapeOps.WrapSingle(result));
		// The cursor moves to the argument's right edge, so the mark adds no width of its own.
		state.offsetX = LayoutUtils.GetBoundary(list, LayoutUtils.BoundaryKind.Right);
		// The resume position, num - 1 past the argument's start, is stored in currentDepth.
		index += num - 1;
		currentDepth = index;
		return list2;
	}

	private static string[] FindEntry(string key)
	{
		string[][] array = accentTable;
		foreach (string[] array2 in array)
		{
			if (array2[0].Equals(key))
			{
				// A clone is returned so callers cannot alter the shared static table.
				return (string[])array2.Clone();
			}
		}
		return null;
	}

	public override bool IsSupported()
	{
		return true;
	}

	private static bool IsSingleLetter(BoxLayout box)
	{
		string text = box.GetLabel();
		// Only a label of exactly one letter passes. Digits, symbols and longer labels return
		// false.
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

	private static BoxLayout GetSingleElement(List<ParseResult> items)
	{
		// The result is non-null only for exactly one LineGroup holding exactly one element. The
		// exact type comparison rejects subclasses.
		if (items.Count != 1 || items[0].GetType() != typeof(TextLayoutEngine.LineGroup))
		{
			return null;
		}
		TextLayoutEngine.LineGroup lineGroup = (TextLayoutEngine.LineGroup)items[0];
		if (lineGroup.GetCount() != 1)
		{
			return null;
		}
		return (BoxLayout)lineGroup[0];
	}

	private ParseResult PositionAccent(List<ParseResult> items, BoxLayout accent, BoxLayout reference, float baseline)
	{
		// Only the first character of each label is measured.
		Vector32 accentSize = FontFactory3.MeasureCharacter(accent.GetLabel()[0], accent.GetFrame());
		Vector32 referenceSize = FontFactory3.MeasureCharacter(reference.GetLabel()[0], reference.GetFrame());
		BoxLayout single = GetSingleElement(items);
		bool flag = single != null && IsSingleLetter(single);
		// The content height is the letter's measured height, or the baseline minus the items' top
		// boundary. The reference height is subtracted and the result is clamped at zero. For
		// example, 10 minus 7 gives a shift of 3, passed to MoveDown as -3.
		float num = Math.Max((flag ? FontFactory3.MeasureCharacter(single.GetLabel()[0], single.GetFrame()).GetY() : (baseline - LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Up))) - referenceSize.GetY(), 0f);
		LayoutUtils.MoveDown(accent, 0f - num);
		// This centres the mark over the first item. For example, a span of 12 and a mark width of
		// 4 give an offset of 4.
		float num2 = (LayoutUtils.GetHorizontalSpan(items[0]) - accentSize.GetX()) / 2f;
		if (flag)
		{
			// A single letter adds (mark height + num) × tan 13°. For example, (5 + 3) × 0.2309 ≈
			// 1.85.
			num2 += (float)((double)(accentSize.GetY() + num) * Math.Tan(LayoutUtils.DegreesToRadians(13)));
		}
		LayoutUtils.MoveRight(accent, num2);
		return accent;
	}
}
