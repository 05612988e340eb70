/*
 * Turns an accent command such as \hat plus a braced argument into the argument's laid-out boxes
 * followed by one wrapped accent glyph placed over them. The static table pairs each command with
 * the text drawn for it, and both MatchesCommand and Render look it up through FindAccent. Render
 * parses the argument at a copy of the position and measures an italic "x" in the current font as
 * a reference. PlaceAccent uses that reference to move the mark sideways and up. Render then sets
 * the caller's x to the body's right edge and records endIndex.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using ns0;
using ns10;

namespace FormulaLayout
{
	internal sealed class AccentRenderer : DecoratorCommandBase
	{
		/// <summary>
		/// Each row is {command, glyph text}. Lookup compares the whole command exactly, so
		/// \widetilde and \tilde never match each other.
		/// </summary>
		private static readonly string[][] accents;

		static AccentRenderer()
		{
			accents = new string[11][]
			{
				new string[2] { "\\hat", "ˆ" },
				new string[2] { "\\check", "ˇ" },
				new string[2] { "\\breve", "˘" },
				new string[2] { "\\acute", "ˊ" },
				new string[2] { "\\grave", "ˋ" },
				new string[2] { "\\tilde", "˜" },
				new string[2] { "\\bar", "ˉ" },
				new string[2] { "\\vec", " \u20D7" },
				new string[2] { "\\dot", "˙" },
				new string[2] { "\\ddot", "˙˙" },
				new string[2] { "\\widetilde", "⁓" }
			};
		}

		public override bool MatchesCommand(string command)
		{
			return FindAccent(command) != null;
		}

		public override IList Render(string formula, ParseContext context, BoxFactory.Position position, int index)
		{
			string remainder = formula.Substring(index);
			string command = LatexTextUtils.ReadCommandName(remainder);
			string[] accent = FindAccent(command);
			// Render relies on MatchesCommand having succeeded, because a null accent fails on
			// this line.
			index += accent[0].Length;
			string argument = formula.Substring(index);
			StringBuilder group = new StringBuilder();
			int length = LatexTextUtils.ReadDelimitedGroup(argument, group, false, BoxMeasure.DelimiterSet.Braces);
			string text = group.ToString();
			group.Remove(0, group.Length);
			IList body = boxFactory.Parse(text, context, new BoxFactory.Position(position));
			FormulaElement accentMark = formulaFactory.CreateText(accent[1], boxFactory.GetFont(), position.X, position.Y, boxFactory.GetAccentFontName(), FontStyle.Regular, context.GetFontSize(), GlyphKinds.AlignmentMode.Center);
			// The reference glyph is never added to the output; it only supplies a height and
			// width for PlaceAccent.
			FormulaElement reference = formulaFactory.CreateText("x", boxFactory.GetFont(), position.X, position.Y, context.GetFontName(), FontStyle.Italic, context.GetFontSize(), GlyphKinds.AlignmentMode.Baseline);
			FormulaElement placedAccent = PlaceAccent(body, accentMark, reference, position.Y);
			IList elements = new ArrayList();
			BoxMeasure.AddAll(elements, body);
			FormulaElement wrappedAccent = ns10.BoxFactory.Wrap(placedAccent);
			elements.Add(wrappedAccent);
			position.X = BoxMeasure.GetEdge(body, BoxMeasure.Alignment.Right);
			index += length - 1;
			endIndex = index;
			return elements;
		}

		private static string[] FindAccent(string command)
		{
			for (int i = 0; i < accents.Length; i++)
			{
				string[] accent = accents[i];
				if (accent[0].Equals(command))
				{
					// Callers get a copy, so changing the returned array leaves the static table
					// row intact.
					string[] copy = ArrayHelper.Copy(accent);
					return copy;
				}
			}
			return null;
		}

		public override bool IsGrouped()
		{
			return true;
		}

		/// <summary>
		/// True only for one FormulaList holding exactly one element whose text is a single letter;
		/// the cast assumes that element is a DelimiterSymbol.
		/// </summary>
		private static bool IsSingleLetter(IList elements)
		{
			if (elements.Count == 1 && elements[0].GetType() == typeof(BoxFactory.FormulaList))
			{
				BoxFactory.FormulaList list = (BoxFactory.FormulaList)elements[0];
				if (list.GetCount() == 1)
				{
					DelimiterSymbol symbol = (DelimiterSymbol)list[0];
					string text = symbol.GetText();
					if (text.Length == 1)
					{
						char c = text[0];
						if (char.IsLetter(c))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		private static FormulaElement PlaceAccent(IList body, FormulaElement accentMark, FormulaElement reference, float baseline)
		{
			double referenceHeight = BoxMeasure.GetHeight(reference, false);
			if (IsSingleLetter(body))
			{
				// For a lone letter the mark first moves by referenceHeight × tan 16°, e.g. height
				// 10 gives about 2.87.
				float offset = (float)(referenceHeight * Math.Tan(BoxMeasure.ToRadians(16)));
				BoxMeasure.ShiftElementX(accentMark, offset);
				// Centring offset is half the body width minus half the reference width, e.g. body
				// 20 and reference 8 give 6.
				offset = BoxMeasure.GetWidth(body) / 2f - BoxMeasure.GetElementWidth(reference) / 2f;
				BoxMeasure.ShiftElementX(accentMark, offset);
			}
			else
			{
				float offset = BoxMeasure.GetWidth(body) / 2f - BoxMeasure.GetElementWidth(reference) / 2f;
				BoxMeasure.ShiftElementX(accentMark, offset);
			}
			// With referenceHeight 10, a top edge of 92 and baseline 100, bodyAscent is -8, lift
			// is 18 and the mark moves by -18 in Y.
			float bodyAscent = BoxMeasure.GetEdge(body, BoxMeasure.Alignment.Top) - baseline;
			float lift = (float)(referenceHeight - (double)bodyAscent);
			BoxMeasure.ShiftElementY(accentMark, 0f - lift);
			return accentMark;
		}
	}
}
