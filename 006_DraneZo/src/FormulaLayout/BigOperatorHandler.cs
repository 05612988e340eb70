/*
 * Lays out a big operator command such as \sum or \int as a single glyph, then reads up to one
 * subscript and one superscript written after it and places them as smaller boxes beside it.
 * Matches tests a command against the name column of the static table. Render takes the glyph from
 * CreateOperatorBoxes and then walks the remaining text for scripts. FindOperator maps a glyph
 * back to its table pair. Render stores the index of the last consumed character in int_0 and the
 * widest right edge in position.float_0.
 */
using ns0;
using ns10;
using System;
using System.Collections;
using System.Text;
namespace FormulaLayout
{
	internal sealed partial class BigOperatorHandler : DecoratorCommandBase
	{
		[System.Runtime.CompilerServices.SpecialName]
		public override bool IsActive()
		{
			return true;
		}
		/// <summary>
		/// This is an exact, ordinal match on the first column. The command is not trimmed, so
		/// "\sum " does not match here, unlike in SymbolTable.
		/// </summary>
		public override bool Matches(string command)
		{
			foreach (string[] entry in BigOperatorHandler.string_0)
			{
				if (command.Equals(entry[0]))
				{
					return true;
				}
			}
			return false;
		}
		public override IList Render(string command, ParseContext context, BoxFactory.Position position, int index)
		{
			string text = command.Substring(index);
			string operatorName = LatexTextUtils.smethod_8(text);
			// Index now points just past the operator name, and command keeps only the text after
			// it, which is where scripts may follow.
			index += operatorName.Length;
			command = command.Substring(index);
			IList operatorBoxes = this.CreateOperatorBoxes(position.float_0, position.float_1, context.vmethod_3(), operatorName);
			float operatorWidth = BoxMeasure.smethod_12(operatorBoxes);
			float right = BoxMeasure.smethod_14(operatorBoxes, BoxMeasure.Alignment.const_3);
			// When the font name starts with "Times New Roman", the right edge is pushed out by
			// one more operator width.
			if (this.string_1.StartsWith("Times New Roman"))
			{
				right += operatorWidth;
			}
			IList result = new ArrayList();
			BoxMeasure.smethod_2(result, operatorBoxes);
			bool hasSubscript = false;
			bool hasSuperscript = false;
			// Two passes allow one subscript and one superscript in either order, as in \sum_a^b
			// or \sum^b_a. A repeated _ or ^, a backslash or any other character is left
			// unconsumed.
			for (int i = 0; i < 2; i++)
			{
				int j;
				for (j = 0; j < command.Length; j++)
				{
					char c = command[j];
					if (c != ' ')
					{
						break;
					}
					// Each skipped space is also counted into index, so index keeps pointing into
					// the original command string.
					index++;
				}
				if (j >= command.Length)
				{
					break;
				}
				command = command.Substring(j);
				if (command.Length > 0 && command[0] != '\\')
				{
					float scriptX = 0f;
					float scriptY = position.float_1;
					float scriptSize = 0f;
					bool hasScript = false;
					if (!hasSubscript && command[0] == '_')
					{
						// The subscript starts one unit past the operator's width, and its y is
						// the operator's y minus half the script size, for example y - 7 when the
						// script size is 14.
						scriptX = position.float_0 + operatorWidth + 1f;
						scriptSize = LayoutMetrics.smethod_0(context.vmethod_3(), this.class125_0.method_4());
						scriptY -= scriptSize / 2f;
						hasScript = true;
						hasSubscript = true;
					}
					else
					{
						if (!hasSuperscript && command[0] == '^')
						{
							scriptX = position.float_0 + operatorWidth;
							if (BigOperatorHandler.IsIntegral(operatorName) && this.string_1.StartsWith("Times New Roman"))
							{
								scriptX += operatorWidth;
							}
							// The superscript's y is the operator's y plus the full size minus
							// half the script size: with size 20 and script size 14 it is y + 13.
							scriptY += context.vmethod_3();
							scriptSize = LayoutMetrics.smethod_0(context.vmethod_3(), this.class125_0.method_4());
							scriptY -= scriptSize / 2f;
							hasScript = true;
							hasSuperscript = true;
						}
					}
					if (hasScript)
					{
						StringBuilder stringBuilder = new StringBuilder();
						// The returned length counts the characters smethod_3 took after the _ or
						// ^. The + 1 used below also skips the _ or ^ itself.
						int length = LatexTextUtils.smethod_3(command.Substring(1), stringBuilder, false);
						string script = stringBuilder.ToString();
						stringBuilder.Remove(0, stringBuilder.Length);
						command = command.Substring(length + 1);
						ParseContext scriptContext = new ParseContext(context.vmethod_1(), context.vmethod_5(), scriptSize);
						IList scriptBoxes = this.class125_0.method_6(script, scriptContext, new BoxFactory.Position(scriptX, scriptY));
						float scriptRight = BoxMeasure.smethod_14(scriptBoxes, BoxMeasure.Alignment.const_3);
						// Right keeps the largest right edge of the operator and its scripts, and
						// it becomes the new x.
						if (scriptRight > right)
						{
							right = scriptRight;
						}
						BoxMeasure.smethod_2(result, scriptBoxes);
						index += length + 1;
					}
				}
			}
			// Index ends on the last consumed character rather than one past it. If smethod_8
			// returns \sum at index 0 and no scripts follow, index is 4 and ends at 3, the m.
			index--;
			this.int_0 = index;
			position.float_0 = right;
			return result;
		}
		private static bool IsIntegral(string operatorName)
		{
			// Only \int and \varint count here, so \iint, \oint and the others get no extra
			// superscript shift in Times New Roman.
			return "\\int".Equals(operatorName) || "\\varint".Equals(operatorName);
		}
		private IList CreateOperatorBoxes(float x, float y, float size, string operatorName)
		{
			IList list = new ArrayList();
			foreach (string[] entry in BigOperatorHandler.string_0)
			{
				// The first entry whose command is a prefix of the name is used. If none is, the
				// list stays empty.
				if (operatorName.StartsWith(entry[0]))
				{
					FormulaElement glyph = this.interface1_0.imethod_7(entry[1], this.class125_0.method_2(), x, y, this.string_1, FontSettings.fontStyle_1, size, GlyphKinds.AlignmentMode.const_1);
					FormulaElement box = ns10.BoxFactory.smethod_2(glyph);
					list.Add(box);
					break;
				}
			}
			return list;
		}
		public static string[] FindOperator(string value)
		{
			// This looks up by glyph. ∫ belongs to both \int and \varint, and \int, listed first,
			// is the one returned. It returns null when no glyph matches.
			foreach (string[] entry in BigOperatorHandler.string_0)
			{
				if (value.Equals(entry[1]))
				{
					return ArrayHelper.smethod_10(entry);
				}
			}
			return null;
		}
		static BigOperatorHandler()
		{
			BigOperatorHandler.string_0 = new string[][]
			{
				new string[] { "\\int", "∫" },
				new string[] { "\\iint", "∬" },
				new string[] { "\\iiint", "∭" },
				new string[] { "\\oint", "∮" },
				new string[] { "\\oiint", "∯" },
				new string[] { "\\varint", "∫" },
				new string[] { "\\varoint", "∮" },
				new string[] { "\\sum", "∑" },
				new string[] { "\\prod", "∏" }
			};
		}
	}
}
