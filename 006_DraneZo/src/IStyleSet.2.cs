/*
 * Style node collection, enumerable as name and node pairs, with getters for border, color, font,
 * spacing, shadow, palette, margin, padding and inset values, plus Invalidate.
 */
using System.Collections.Generic;

internal interface IStyleSet : INodeCollection, INode3, IElementContext, IEnumerable<KeyValuePair<string, INode3>>, System.Collections.IEnumerable
{
	INumericValue3 GetBorderStyle();

	INumericValue3 GetBorderColor();

	INumericValue3 GetBorderWidth();

	INumericValue3 GetForeground();

	IChildList GetHighlight();

	INamedValue GetFontFamily();

	IToggle GetSpacing();

	INumericValue3 GetShadow();

	IChildList GetPalette();

	INumericMatrix GetWeight();

	INode3 GetFontFace();

	INumericMatrix GetSlant();

	INode3 GetHoverColor();

	INode3 GetActiveColor();

	INode3 GetDisabledColor();

	INode3 GetFocusColor();

	INumericValue3 GetMarginTop();

	INumericValue3 GetMarginBottom();

	IToggle GetPadding();

	INode3 GetTextColor();

	INode3 GetLinkColor();

	/// <summary>
	/// The inset getters do not share a type: left and right return INumericValue3, while top and
	/// bottom return IToggle, as padding does.
	/// </summary>
	INumericValue3 GetLeftInset();

	INumericValue3 GetRightInset();

	IToggle GetTopInset();

	IToggle GetBottomInset();

	void Invalidate();
}
