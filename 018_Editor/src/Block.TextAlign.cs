/*
 * Reads paragraph layout values from the ordered declaration collections of a Resolver, which is
 * passed in once and read on every call. Each getter scans the collections from the last to the
 * first and takes the first one holding the property it looks for, so later collections take
 * precedence over earlier ones. Getters return Left, null or zero when no collection matches.
 * Several getters read a CSS property other than the one in their name, and some turn lengths into
 * signed numbers, so callers must use the values as each getter below produces them.
 */
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using Aspose.Slides;

sealed class StyleAttributeReader
{
	readonly Resolver resolver;

	internal StyleAttributeReader(Resolver resolver)
	{
		this.resolver = resolver;
	}

	/// <summary>
	/// A collection whose text-align matches none of the four known values does not stop the scan;
	/// the loop moves on to earlier collections and falls back to Left only if none of them
	/// matches.
	/// </summary>
	internal TextAlignment GetTextAlignment()
	{
		for (int i = resolver.GetItemCount() - 1; i >= 0; --i)
		{
			DeclarationCollection declaration = resolver.GetItems()[i];
			if (declaration.Contains("text-align"))
			{
				TextAlign textAlign = (TextAlign)declaration["text-align"];
				if (textAlign.Equals(TextAlign.Right))
				{
					return TextAlignment.Right;
				}
				if (textAlign.Equals(TextAlign.Justify))
				{
					return TextAlignment.Justify;
				}
				if (textAlign.Equals(TextAlign.Left))
				{
					return TextAlignment.Left;
				}
				if (textAlign.Equals(TextAlign.Center))
				{
					return TextAlignment.Center;
				}
			}
		}
		return TextAlignment.Left;
	}

	/// <summary>
	/// Triggered by the presence of bullet-char, but the returned number is the FontSize
	/// declaration's length from that same collection, taken without unit conversion.
	/// </summary>
	internal float? GetLineHeight()
	{
		for (int i = resolver.GetItemCount() - 1; i >= 0; --i)
		{
			DeclarationCollection declaration = resolver.GetItems()[i];
			if (declaration.Contains("bullet-char"))
			{
				return declaration.GetDeclaration<FontSize>().GetLength().FloatValue;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the raw float of the latest text-indent length, whatever its unit, or 0 when none is
	/// declared.
	/// </summary>
	internal float GetLineIndent()
	{
		for (int i = resolver.GetItemCount() - 1; i >= 0; --i)
		{
			DeclarationCollection declaration = resolver.GetItems()[i];
			if (declaration.Contains("text-indent"))
			{
				return declaration.GetDeclaration<TextIndent>().GetLength().FloatValue;
			}
		}
		return 0;
	}

	/// <summary>
	/// Reads line-height and encodes it as a signed number: points come out negative (12pt gives
	/// -12), percentages unchanged (150% gives 150), unitless factors as percentages (1.5 gives
	/// 150), and other units are converted to points and negated.
	/// </summary>
	internal float GetTextIndent()
	{
		for (int i = resolver.GetItemCount() - 1; i >= 0; --i)
		{
			DeclarationCollection declaration = resolver.GetItems()[i];
			if (declaration.Contains("line-height"))
			{
				Length lineHeight = declaration.GetDeclaration<LineHeightValue>().GetLength();
				switch (lineHeight.UnitType)
				{
					case Length.Unit.Pt:
						return lineHeight.FloatValue * -1;
					case Length.Unit.Percent:
						return lineHeight.FloatValue;
					case Length.Unit.Unitless:
						return lineHeight.FloatValue * 100;
					default:
						return lineHeight.To(Length.Unit.Pt) * -1;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Reads margin-top, or the top part of the margin shorthand. Within one collection the
	/// specific property wins over the shorthand, but across collections the later collection wins
	/// even if it only has the shorthand.
	/// </summary>
	internal float GetMarginLeft()
	{
		Length marginLeft = Length.FromValueWithUnit(0, default(Length.Unit));
		for (int i = resolver.GetItemCount() - 1; i >= 0; --i)
		{
			DeclarationCollection declaration = resolver.GetItems()[i];
			if (declaration.Contains("margin-top"))
			{
				marginLeft = declaration.GetDeclaration<MarginTop>().GetLength();
				break;
			}
			else if (declaration.Contains("margin"))
			{
				marginLeft = declaration.GetDeclaration<MarginStyle>().GetTop().GetLength();
				break;
			}
		}
		// Same sign encoding as GetTextIndent, except that unitless values are not scaled. When
		// nothing matched, the zero length built above goes through this switch too.
		switch (marginLeft.UnitType)
		{
			case Length.Unit.Pt:
				return marginLeft.FloatValue * -1;
			case Length.Unit.Percent:
				return marginLeft.FloatValue;
			case Length.Unit.Unitless:
				return marginLeft.FloatValue;
			default:
				return marginLeft.To(Length.Unit.Pt) * -1;
		}
	}

	/// <summary>
	/// Mirrors GetMarginLeft, but for margin-bottom and the bottom part of the margin shorthand.
	/// </summary>
	internal float GetMarginRight()
	{
		Length marginRight = Length.FromValueWithUnit(0, default(Length.Unit));
		for (int i = resolver.GetItemCount() - 1; i >= 0; --i)
		{
			DeclarationCollection declaration = resolver.GetItems()[i];
			if (declaration.Contains("margin-bottom"))
			{
				marginRight = declaration.GetDeclaration<MarginBottomValue>().GetLength();
				break;
			}
			else if (declaration.Contains("margin"))
			{
				marginRight = declaration.GetDeclaration<MarginStyle>().GetBottom().GetLength();
				break;
			}
		}
		switch (marginRight.UnitType)
		{
			case Length.Unit.Pt:
				return marginRight.FloatValue * -1;
			case Length.Unit.Percent:
				return marginRight.FloatValue;
			case Length.Unit.Unitless:
				return marginRight.FloatValue;
			default:
				return marginRight.To(Length.Unit.Pt) * -1;
		}
	}

	/// <summary>
	/// Uses margin-right or the right part of the shorthand and returns its raw float, with no unit
	/// conversion and no sign change.
	/// </summary>
	internal float GetSpacingAfter()
	{
		for (int i = resolver.GetItemCount() - 1; i >= 0; --i)
		{
			DeclarationCollection declaration = resolver.GetItems()[i];
			if (declaration.Contains("margin-right"))
			{
				return declaration.GetDeclaration<MarginRightValue>().GetLength().FloatValue;
			}
			else if (declaration.Contains("margin"))
			{
				return declaration.GetDeclaration<MarginStyle>().GetRight().GetLength().FloatValue;
			}
		}
		return 0;
	}

	/// <summary>
	/// Like GetSpacingAfter, but for margin-left and the left part of the shorthand.
	/// </summary>
	internal float GetSpacingBefore()
	{
		for (int i = resolver.GetItemCount() - 1; i >= 0; --i)
		{
			DeclarationCollection declaration = resolver.GetItems()[i];
			if (declaration.Contains("margin-left"))
			{
				return declaration.GetDeclaration<MarginLeft>().GetLength().FloatValue;
			}
			else if (declaration.Contains("margin"))
			{
				return declaration.GetDeclaration<MarginStyle>().GetLeft().GetLength().FloatValue;
			}
		}
		return 0;
	}
}
