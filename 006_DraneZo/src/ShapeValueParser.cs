/*
 * Parses a size-and-offset value for the current shape, applies size, offset, origin and zero
 * skew, and returns the text from the closing token on. Finish commits and completes the shape,
 * ending the editing state that ParseValue began.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ShapeValueParser : RouteHandlerBase
{
	internal override string ParseValue(string name, string value)
	{
		GetShape().SetEditing(true);
		string[] parts;
		// Tries the closing-token lookup with argument 2 first and falls back to 1. If both return
		// -1, all four values stay zero.
		int end = ShapeTextUtils.IndexOfToken(value, ShapeTextUtils.TokenKind.Closing, 2);
		if (end == -1)
		{
			end = ShapeTextUtils.IndexOfToken(value, ShapeTextUtils.TokenKind.Closing, 1);
		}
		float offsetX = 0f;
		float offsetY = 0f;
		float width = 0f;
		float height = 0f;
		if (end >= 0)
		{
			parts = value.Substring(0, end).Replace(StringTable.GetString(243325562), string.Empty).Split(new char[] { '(', ')', ',' });
			parts = ShapeTextUtils.RemoveEmpty(parts);
			// Example: parts 40, 20, 5, 6 give size 40x20 and offset (5, 6); parts -3, 10 give
			// width 0, height 10 and offset (0, 0).
			if (parts.Length > 3)
			{
				// float.Parse follows the current culture and throws on text that is not a number.
				offsetX = float.Parse(parts[2]);
				offsetY = float.Parse(parts[3]);
			}
			if (parts.Length > 1)
			{
				width = Math.Max(float.Parse(parts[0]), 0f);
				height = Math.Max(float.Parse(parts[1]), 0f);
			}
		}
		GetShape().SetOffset(new PointValue(offsetX, offsetY));
		GetShape().SetOrigin(new PointValue(GetShape().GetLocation().X, GetShape().GetLocation().Y));
		GetShape().SetSize(new SizeF(width, height));
		GetShape().SetSkew(0f, 0f, false);
		if (end != -1)
		{
			return value.Substring(end);
		}
		return value;
	}

	internal override string Finish(string value)
	{
		CommitShape();
		GetShape().SetEditing(false);
		GetShape().Complete();
		return value;
	}

	internal override void Register(Dictionary<string, RouteHandlerBase> handlers)
	{
		handlers.Add(StringTable.GetString(244020172), this);
	}
}
