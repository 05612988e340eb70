/*
 * Turns a parsed property's specified value into a typed sizing or offset value, with the type
 * chosen by the generic struct parameter. Each branch of the kind switch tests the runtime type
 * against ten supported types. It maps Inherit, Initial and Unset to one fixed static member per
 * type, accepts one keyword per type, and builds lengths through each type's factory. A missing
 * specified value, an unmatched keyword or an unacceptable length yields null, while an
 * unsupported TCoord or value kind throws InvalidOperationException.
 */
using System;

using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static class CssValueResolver
{
	/// <summary>
	/// TCoord only selects the result type; the result comes back boxed as ICssValue, so callers
	/// must cast or pattern match.
	/// </summary>
	internal static ICssValue ResolveValue<TCoord>(ComponentValueReader property) where TCoord : struct, ICssValue
	{
		CssPropertyValue specifiedValue = CssTreeParser.GetSpecifiedValue(property);

		// No specified value means nothing to resolve, so null is returned before any type check.
		if (specifiedValue == null)
		{
			return null;
		}

		// For a struct, GetType on a new instance gives exactly TCoord, so each test below is an
		// exact type match.
		System.Type inner = new TCoord().GetType();

		switch (specifiedValue.GetKind())
		{
			// The member returned for each type is fixed by this table, not computed; a SizeValue
			// request gives MaxContent here, MinContent for Initial and FitContent for Unset.
			case CssPropertyValue.ValueKind.Inherit:
				if (inner == typeof(SizeValue))
				{
					return SizeValue.MaxContent;
				}

				if (inner == typeof(BottomEdge))
				{
					return BottomEdge.CenterKeyword;
				}

				if (inner == typeof(LeftOffset))
				{
					return LeftOffset.Start;
				}

				if (inner == typeof(LengthOrKeyword))
				{
					return LengthOrKeyword.Auto;
				}

				if (inner == typeof(Height))
				{
					return Height.MinContent;
				}

				if (inner == typeof(CssWidth))
				{
					return CssWidth.Auto;
				}

				if (inner == typeof(MinHeight))
				{
					return MinHeight.MinContent;
				}

				if (inner == typeof(MinWidthValue))
				{
					return MinWidthValue.MinContent;
				}

				if (inner == typeof(MaxHeight))
				{
					return MaxHeight.FitContent;
				}

				if (inner == typeof(MaxWidthValue))
				{
					return MaxWidthValue.Keyword2;
				}

				// Reaching this line means TCoord is none of the ten supported types; the message
				// carries its full name.
				throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069149868), inner.FullName));

			case CssPropertyValue.ValueKind.Initial:
				if (inner == typeof(SizeValue))
				{
					return SizeValue.MinContent;
				}

				if (inner == typeof(BottomEdge))
				{
					return BottomEdge.MiddleKeyword;
				}

				if (inner == typeof(LeftOffset))
				{
					return LeftOffset.End;
				}

				if (inner == typeof(LengthOrKeyword))
				{
					return LengthOrKeyword.Center;
				}

				if (inner == typeof(Height))
				{
					return Height.MaxContent;
				}

				if (inner == typeof(CssWidth))
				{
					return CssWidth.MinContent;
				}

				if (inner == typeof(MinHeight))
				{
					return MinHeight.MaxContent;
				}

				if (inner == typeof(MinWidthValue))
				{
					return MinWidthValue.MaxContent;
				}

				if (inner == typeof(MaxHeight))
				{
					return MaxHeight.MinContent;
				}

				if (inner == typeof(MaxWidthValue))
				{
					return MaxWidthValue.Keyword3;
				}

				throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069149901), inner.FullName));

			case CssPropertyValue.ValueKind.Unset:
				if (inner == typeof(SizeValue))
				{
					return SizeValue.FitContent;
				}

				if (inner == typeof(BottomEdge))
				{
					return BottomEdge.FarKeyword;
				}

				if (inner == typeof(LeftOffset))
				{
					return LeftOffset.Center;
				}

				if (inner == typeof(LengthOrKeyword))
				{
					return LengthOrKeyword.Stretch;
				}

				if (inner == typeof(Height))
				{
					return Height.FitContent;
				}

				if (inner == typeof(CssWidth))
				{
					return CssWidth.MaxContent;
				}

				if (inner == typeof(MinHeight))
				{
					return MinHeight.FitContent;
				}

				if (inner == typeof(MinWidthValue))
				{
					return MinWidthValue.FitContent;
				}

				if (inner == typeof(MaxHeight))
				{
					return MaxHeight.MaxContent;
				}

				if (inner == typeof(MaxWidthValue))
				{
					return MaxWidthValue.Keyword4;
				}

				throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069150054), inner.FullName));

			// Comparison is case-insensitive and each type accepts a single keyword: eight types
			// test the resolved text that PageBreakBefore also maps to Auto, while MaxHeight and
			// MaxWidthValue test a different resolved text.
			case CssPropertyValue.ValueKind.Keyword:
				if (inner == typeof(SizeValue))
				{
					if (StringResolver.Resolve(-1069072309).Equals(specifiedValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
					{
						return SizeValue.Auto;
					}

					// A keyword that does not match returns null at once; the later type tests are
					// not tried.
					return null;
				}

				if (inner == typeof(BottomEdge))
				{
					if (StringResolver.Resolve(-1069072309).Equals(specifiedValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
					{
						return BottomEdge.Default;
					}

					return null;
				}

				if (inner == typeof(LeftOffset))
				{
					if (StringResolver.Resolve(-1069072309).Equals(specifiedValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
					{
						return LeftOffset.Unset;
					}

					return null;
				}

				if (inner == typeof(LengthOrKeyword))
				{
					if (StringResolver.Resolve(-1069072309).Equals(specifiedValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
					{
						return LengthOrKeyword.Unset;
					}

					return null;
				}

				if (inner == typeof(Height))
				{
					if (StringResolver.Resolve(-1069072309).Equals(specifiedValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
					{
						return Height.Unset;
					}

					return null;
				}

				if (inner == typeof(CssWidth))
				{
					if (StringResolver.Resolve(-1069072309).Equals(specifiedValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
					{
						return CssWidth.Unset;
					}

					return null;
				}

				if (inner == typeof(MinHeight))
				{
					if (StringResolver.Resolve(-1069072309).Equals(specifiedValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
					{
						return MinHeight.Auto;
					}

					return null;
				}

				if (inner == typeof(MinWidthValue))
				{
					if (StringResolver.Resolve(-1069072309).Equals(specifiedValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
					{
						return MinWidthValue.Auto;
					}

					return null;
				}

				if (inner == typeof(MaxHeight))
				{
					if (StringResolver.Resolve(-1069024623).Equals(specifiedValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
					{
						return MaxHeight.None;
					}

					return null;
				}

				if (inner == typeof(MaxWidthValue))
				{
					if (StringResolver.Resolve(-1069024623).Equals(specifiedValue.GetKeyword(), StringComparison.OrdinalIgnoreCase))
					{
						return MaxWidthValue.Unset;
					}

					return null;
				}

				throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069150109), inner.FullName));

			case CssPropertyValue.ValueKind.Length:
				Length length = specifiedValue.GetLength();

				// The first eight types accept any length whose UnitType is not the default unit
				// value and give null otherwise; the sign is not checked for them.
				if (inner == typeof(SizeValue))
				{
					if (length.UnitType != default)
					{
						return SizeValue.FromLength(length);
					}

					return null;
				}

				if (inner == typeof(BottomEdge))
				{
					if (length.UnitType != default)
					{
						return BottomEdge.FromLength(length);
					}

					return null;
				}

				if (inner == typeof(LeftOffset))
				{
					if (length.UnitType != default)
					{
						return LeftOffset.FromLength(length);
					}

					return null;
				}

				if (inner == typeof(LengthOrKeyword))
				{
					if (length.UnitType != default)
					{
						return LengthOrKeyword.FromLength(length);
					}

					return null;
				}

				if (inner == typeof(Height))
				{
					if (length.UnitType != default)
					{
						return Height.FromLength(length);
					}

					return null;
				}

				if (inner == typeof(CssWidth))
				{
					if (length.UnitType != default)
					{
						return CssWidth.FromLength(length);
					}

					return null;
				}

				if (inner == typeof(MaxHeight))
				{
					if (length.UnitType != default)
					{
						return MaxHeight.FromLength(length);
					}

					return null;
				}

				if (inner == typeof(MaxWidthValue))
				{
					if (length.UnitType != default)
					{
						return MaxWidthValue.FromLength(length);
					}

					return null;
				}

				if (inner == typeof(MinHeight))
				{
					// The two minimum types instead accept a length unless it is a non-zero
					// unitless number or negative, so a plain zero or any non-negative length with
					// a unit passes, while a negative length with a unit gives null.
					if (!length.IsUnitlessNonZero && !length.IsNegative)
					{
						return MinHeight.Create(length);
					}

					return null;
				}

				if (inner == typeof(MinWidthValue))
				{
					if (!length.IsUnitlessNonZero && !length.IsNegative)
					{
						return MinWidthValue.FromLength(length);
					}

					return null;
				}

				throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069149238), inner.FullName));

			default:
				// Any kind outside the five handled here throws, with both the kind name and its
				// numeric value in the message.
				throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069025196), specifiedValue.GetKind(), (int)specifiedValue.GetKind(), StringResolver.Resolve(-1069149294)));
		}
	}
}
