using ns0;
using ns10;

namespace FormulaLayout
{
	internal sealed class OverlineUnderlineCommand : DecoratorCommandBase
	{
		[System.Runtime.CompilerServices.SpecialName]
		public override bool IsEnabled()
		{
			return true;
		}

		public override bool IsCommandName(string name)
		{
			return "\\overline".Equals(name) || "\\underline".Equals(name);
		}

		public override System.Collections.IList CreateNodes(string text, ParseContext context, BoxFactory.Position position, int index)
		{
			string remaining = text.Substring(index);
			string commandName = ns10.LatexTextUtils.smethod_8(remaining);
			// Any other name throws, even if IsCommandName accepted it.
			if (!"\\overline".Equals(commandName) && !"\\underline".Equals(commandName))
			{
				throw new System.ArgumentException("Command parameter should be \\overline or \\underline");
			}
			index += commandName.Length;
			float startX = position.float_0;
			var stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Remove(0, stringBuilder.Length);
			string argumentText = text.Substring(index);
			// The returned count of characters read is used below to advance the index.
			int consumed = ns10.LatexTextUtils.smethod_1(argumentText, stringBuilder, false);
			System.Collections.IList nodes = class125_0.method_6(stringBuilder.ToString(), context, position);
			stringBuilder.Remove(0, stringBuilder.Length);
			float endX = ns10.BoxMeasure.smethod_14(nodes, ns10.BoxMeasure.Alignment.const_3);
			float lineY = 0f;
			if ("\\overline".Equals(commandName))
			{
				lineY = position.float_1 + ns10.BoxMeasure.smethod_10(nodes, true);
			}
			else if ("\\underline".Equals(commandName))
			{
				lineY = ns10.BoxMeasure.smethod_14(nodes, ns10.BoxMeasure.Alignment.const_5) - 1f;
			}
			Glyph line = interface1_0.imethod_3(class125_0.method_2(), new float[4]
			{
				startX,
				lineY,
				endX,
				lineY
			});
			nodes.Add(ns10.BoxFactory.smethod_0(line.method_3(), new FormulaElement[] { line }));
			// Index 0, a 9-character command and 5 consumed characters give 9 + 4 = 13.
			index += consumed - 1;
			int_0 = index;
			position.float_0 = endX;
			return nodes;
		}
	}
}
