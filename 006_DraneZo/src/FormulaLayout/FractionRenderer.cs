/*
 * Lays out \frac. Render reads the command and its arguments, and LayoutFraction parses numerator
 * and denominator at one shared anchor, using a scaled font size and one more nesting level. The
 * numerator's bottom is aligned to the anchor, CreateFractionLine draws a line spanning both
 * parts, and CenterParts centres each part on that line and moves the denominator against the
 * line's bottom. The result lists numerator elements, the line group, then denominator elements.
 * Render moves the caller's x to one unit past their right edge.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using ns0;
using ns10;

namespace FormulaLayout
{
	internal sealed class FractionRenderer : DecoratorCommandBase
	{
		public override bool IsGrouped()
		{
			return true;
		}

		public override bool MatchesCommand(string command)
		{
			return "\\frac".Equals(command);
		}

		public override IList Render(string formula, ParseContext context, BoxFactory.Position position, int index)
		{
			StringBuilder arguments = new StringBuilder();
			// arguments still begins with "\frac"; LayoutFraction strips it at 515.
			int length = LatexTextUtils.ReadCommandArguments(formula.Substring(index), arguments);
			index += length - 1;
			// A copy of the context is passed, so the scaling and EnterLevel at 517-518 do not
			// reach the caller.
			IList elements = LayoutFraction(arguments.ToString().Trim(), new ParseContext(context), position.X, position.Y);
			position.X = BoxMeasure.GetEdge(elements, BoxMeasure.Alignment.Right) + 1f;
			endIndex = index;
			return elements;
		}

		/// <summary>
		/// Each part moves by (lineWidth − partWidth)/2 minus its left edge's offset from the
		/// line's left edge. With a 40-wide line at x=10 and a 20-wide numerator at x=12, the shift
		/// is 10 − 2 = 8, so the numerator starts at 20. The denominator then moves by −(top −
		/// lineBottom + 1) in Y.
		/// </summary>
		private static void CenterParts(IList numerator, IList denominator, FormulaElement line)
		{
			float lineWidth = BoxMeasure.GetElementWidth(line);
			float numeratorWidth = BoxMeasure.GetWidth(numerator);
			float shift = (lineWidth - numeratorWidth) / 2f;
			shift -= BoxMeasure.GetEdge(numerator, BoxMeasure.Alignment.Left) - BoxMeasure.GetElementEdge(line, BoxMeasure.Alignment.Left);
			BoxMeasure.ShiftX(numerator, shift);
			float denominatorWidth = BoxMeasure.GetWidth(denominator);
			shift = (lineWidth - denominatorWidth) / 2f;
			shift -= BoxMeasure.GetEdge(denominator, BoxMeasure.Alignment.Left) - BoxMeasure.GetElementEdge(line, BoxMeasure.Alignment.Left);
			BoxMeasure.ShiftX(denominator, shift);
			float lineBottom = BoxMeasure.GetElementEdge(line, BoxMeasure.Alignment.Bottom);
			shift = BoxMeasure.GetEdge(denominator, BoxMeasure.Alignment.Top) - lineBottom + 1f;
			BoxMeasure.ShiftY(denominator, 0f - shift);
		}

		private FormulaElement CreateFractionLine(IList numerator, IList denominator)
		{
			float numeratorLeft = BoxMeasure.GetEdge(numerator, BoxMeasure.Alignment.Left);
			float denominatorLeft = BoxMeasure.GetEdge(denominator, BoxMeasure.Alignment.Left);
			// The line runs from the smaller left edge to the larger right edge plus 2, at one
			// unit less than the numerator's bottom edge.
			float left = ((!(numeratorLeft < denominatorLeft)) ? denominatorLeft : numeratorLeft);
			float numeratorRight = BoxMeasure.GetEdge(numerator, BoxMeasure.Alignment.Right);
			float denominatorRight = BoxMeasure.GetEdge(denominator, BoxMeasure.Alignment.Right);
			float right = ((!(numeratorRight > denominatorRight)) ? denominatorRight : numeratorRight);
			right += 2f;
			float lineY = BoxMeasure.GetEdge(numerator, BoxMeasure.Alignment.Bottom) - 1f;
			Glyph glyph = formulaFactory.CreateLine(boxFactory.GetFont(), new float[4]
			{
				left,
				lineY,
				right,
				lineY
			});
			FontKey font = glyph.GetFont();
			FormulaElement[] children = new FormulaElement[1] { glyph };
			// The line glyph is wrapped in a group using the glyph's own font.
			return ns10.BoxFactory.CreateGroup(font, children);
		}

		private IList LayoutFraction(string text, ParseContext context, float x, float y)
		{
			// Fractions drawn at a non-default size start 2 units further right.
			if (context.GetFontSize() != FontSettings.DefaultFontSize)
			{
				x += 2f;
			}
			text = text.Substring("\\frac".Length).Trim();
			float scaledSize = LayoutMetrics.ScaleSize(context.GetFontSize(), boxFactory.GetScale());
			context.SetFontSize(scaledSize);
			context.EnterLevel();
			// The anchor y is moved by half the scaled font size; both parts are first parsed at
			// this y.
			y += context.GetFontSize() / 2f;
			IList numerator = null;
			IList denominator = null;
			// Text forms handled are "ab", "a{...}", "{...}{...}" and "{...}b".
			if (text[0] != '{')
			{
				numerator = boxFactory.Parse("" + text[0], context, new BoxFactory.Position(x, y));
				text = text.Substring(1);
				if (text[0] != '{')
				{
					denominator = boxFactory.Parse("" + text[0], context, new BoxFactory.Position(x, y));
				}
				else
				{
					int depth = 0;
					StringBuilder group = new StringBuilder();
					// Splitting with capture groups keeps each brace as its own part. Depth
					// counting drops the outermost braces and keeps the inner ones, and empty
					// parts between adjacent braces are skipped.
					string[] parts = Regex.Split(text, "({)|(})");
					foreach (string part in parts)
					{
						if ("{".Equals(part))
						{
							if (depth != 0)
							{
								group.Append(part);
							}
							depth++;
						}
						else if ("}".Equals(part))
						{
							depth--;
							if (depth != 0)
							{
								group.Append(part);
							}
						}
						else
						{
							if (part.Length == 0)
							{
								continue;
							}
							group.Append(part);
						}
						// Depth back at 0 after the outer '}' means the denominator text is
						// complete.
						if (depth == 0)
						{
							string denominatorText = group.ToString();
							float denominatorY = y;
							denominator = boxFactory.Parse(denominatorText, context, new BoxFactory.Position(x, denominatorY));
							break;
						}
					}
				}
			}
			else
			{
				int depth = 0;
				bool inNumerator = false;
				bool inDenominator = false;
				StringBuilder group = new StringBuilder();
				string[] parts = Regex.Split(text, "({)|(})");
				foreach (string part in parts)
				{
					if ("{".Equals(part))
					{
						if (depth == 0)
						{
							// The first top-level '{' opens the numerator and the second switches
							// to the denominator.
							if (inNumerator)
							{
								inDenominator = true;
								inNumerator = false;
							}
							else
							{
								inNumerator = true;
							}
						}
						if (depth != 0)
						{
							group.Append(part);
						}
						depth++;
					}
					else if ("}".Equals(part))
					{
						depth--;
						if (depth != 0)
						{
							group.Append(part);
						}
					}
					else
					{
						if (part.Length == 0)
						{
							continue;
						}
						// Text at depth 0 after the numerator group supplies a one-character
						// denominator from its first non-space character, e.g. "{a+b}c" gives "c".
						if (depth == 0 && inNumerator)
						{
							string rest = part.TrimStart();
							if (rest.Length == 0)
							{
								continue;
							}
							denominator = boxFactory.Parse("" + rest[0], context, new BoxFactory.Position(x, y));
							group.Remove(0, group.Length);
							group.Append(rest.Substring(1));
							break;
						}
						group.Append(part);
					}
					if (depth == 0)
					{
						if (inNumerator)
						{
							numerator = boxFactory.Parse(group.ToString(), context, new BoxFactory.Position(x, y));
						}
						else if (inDenominator)
						{
							string denominatorText = group.ToString();
							float denominatorY = y;
							// A denominator containing a nested \frac starts half a font size
							// lower in y.
							if (denominatorText.IndexOf("\\frac") != -1)
							{
								denominatorY -= context.GetFontSize() / 2f;
							}
							denominator = boxFactory.Parse(group.ToString(), context, new BoxFactory.Position(x, denominatorY));
							group.Remove(0, group.Length);
							break;
						}
						group.Remove(0, group.Length);
					}
				}
			}
			float numeratorBottom = BoxMeasure.GetEdge(numerator, BoxMeasure.Alignment.Bottom);
			// The numerator is moved so its bottom edge lies on y; differences under 1e-7 are left
			// alone.
			if (Math.Abs(y - numeratorBottom) >= 1E-07)
			{
				float offset = y - numeratorBottom;
				BoxMeasure.ShiftY(numerator, offset);
			}
			// A missing denominator, as in "{a}" alone, throws ArgumentException before any line
			// is built.
			if (denominator == null)
			{
				throw new ArgumentException("Specified formula should has denominator: \\frac" + text);
			}
			FormulaElement line = CreateFractionLine(numerator, denominator);
			CenterParts(numerator, denominator, line);
			ArrayList elements = new ArrayList();
			BoxMeasure.AddAll(elements, numerator);
			elements.Add(line);
			BoxMeasure.AddAll(elements, denominator);
			return elements;
		}
	}
}
