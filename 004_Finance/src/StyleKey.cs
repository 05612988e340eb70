/*
 * Builds a comparable key for a border from its colour settings and line style, storing an
 * automatic colour as indexed colour 64. AreEqual compares the colour settings and the line-style
 * text. Two nulls are equal, and one null is unequal.
 */
using System;

internal sealed class StyleKey
{
	internal string text;

	internal BorderStyle typeCode;

	internal ColorStyle flags = new ColorStyle(false);

	public StyleKey()
	{
	}

	internal static StyleKey FromTable(Cell2 cell, BorderIndex index)
	{
		StyleKey key = new StyleKey();
		key.flags.CopyFrom(((cell.Validation())[index]).colorSettings);
		if (key.flags.IsAutomatic())
		{
			key.flags.SetKind(ColorKind.Indexed, 64);
		}
		key.text = NumberFormatter.eex((((cell.Validation())[index]).LineStyle()));
		// typeCode keeps the raw line style but takes no part in AreEqual.
		key.typeCode = (((cell.Validation())[index]).LineStyle());
		return key;
	}

	internal static StyleKey FromItem(BorderFormat border)
	{
		StyleKey key = new StyleKey();
		key.flags.CopyFrom(border.colorSettings);
		if (key.flags.IsAutomatic())
		{
			key.flags.SetKind(ColorKind.Indexed, 64);
		}
		key.text = NumberFormatter.eex(border.LineStyle());
		key.typeCode = border.LineStyle();
		return key;
	}

	internal static bool AreEqual(StyleKey first, StyleKey second)
	{
		if (first == null && second == null)
		{
			return true;
		}
		if (first != null && second != null)
		{
			if (first.flags.DiffersFrom(second.flags))
			{
				return false;
			}
			if (!first.text.Equals(second.text))
			{
				return false;
			}
			return true;
		}
		return false;
	}
}
