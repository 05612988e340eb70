/*
 * Translates CSS border declarations from imported HTML into border settings on a Style.
 * SetBorder(name, str, style) splits a shorthand value on spaces, GetBorderAttrs sorts the tokens
 * into style, width and colour, and GetCellBorderType combines style and width into a
 * CellBorderType. GetBorderType picks the side a property name such as "border-left" targets,
 * while the name "border" writes all four outer sides. Colours are resolved by
 * HTMLImpConstants.GetColorByStr, and a colour string holding ';' is spread over the sides by
 * position. No state is kept between calls.
 */
using System;
using System.Drawing;

namespace Aspose.Cells.HTML
{
    class HTMLImpBorderUtil
    {
		/// <summary>
		/// Matching is case-sensitive, so callers pass lowercased values as GetBorderAttrs produces
		/// them. A null or unlisted style, including "inset", "outset", "groove" and "ridge" when
		/// not first normalized, yields None.
		/// </summary>
		public static CellBorderType GetCellBorderType(string borderWidth, string borderStyle)
		{
			switch (borderStyle)
			{
				case "solid":
					// The width is only consulted for solid, dashed and the dash-dot styles. For
					// solid, a ToHtmlPtSize result of 1.5 gives Thin, 2.5 gives Medium and 3 or
					// more gives Thick.
					double f = HTMLUtil.ToHtmlPtSize(1, borderWidth, 1);
					if (f < 2d)
					{
						return CellBorderType.Thin;
					}
					else if (f < 3d)
					{
						return CellBorderType.Medium;
					}
					else
					{
						return CellBorderType.Thick;
					}
				case "dashed":
					// Dashed styles have only two weights: below 2 the thin variant, otherwise the
					// medium one.
					double  f2 = HTMLUtil.ToHtmlPtSize(1, borderWidth, 1);
					if (f2 < 2d)
					{
						return CellBorderType.Dashed;
					}
					return CellBorderType.MediumDashed;
				case "dotted":
					return CellBorderType.Dotted;
				case "double":
					return CellBorderType.Double;
				case "hairline":
					return CellBorderType.Hair;
				case "dot-dash":
					double f3 = HTMLUtil.ToHtmlPtSize(1, borderWidth, 1);
					if (f3 < 2d)
					{
						return CellBorderType.DashDot;
					}
					return CellBorderType.MediumDashDot;
				case "dot-dot-dash":
					double f4 = HTMLUtil.ToHtmlPtSize(1, borderWidth, 1);
					if (f4 < 2d)
					{
						return CellBorderType.DashDotDot;
					}
					return CellBorderType.MediumDashDotDot;
				case "dot-dash-slanted":
					return CellBorderType.SlantedDashDot;
				default:
					return CellBorderType.None;
			}
		}

		/// <summary>
		/// Keywords compare case-insensitively, so "Medium" also gives 2; a null value throws when
		/// ToLower is called.
		/// </summary>
		internal static double GetConstBorderWidthValue(string value)
		{
			switch (value.ToLower())
			{
				case "medium":
				case "windowtext":
					return 2d;
				default:
					return 1d;
			}
		}

		private static BorderType GetBorderType(string str)
		{
			switch (str)
			{
				case "border-top":
					return BorderType.TopBorder;
				case "border-right":
					return BorderType.RightBorder;
				case "border-bottom":
					return BorderType.BottomBorder;
				case "border-left":
					return BorderType.LeftBorder;
				case "mso-diagonal-up":
					return BorderType.DiagonalUp;
				case "mso-diagonal-down":
					return BorderType.DiagonalDown;
				// Any name other than the six listed, for example "border", falls back to
				// Vertical.
				default:
					return BorderType.Vertical;
			}
		}

		private static bool IsBorderStyle(string s)
		{
			switch (s)
			{
				case "solid":
				case "dashed":
				case "dotted":
				case "double":
				case "hairline":
				case "dot-dash":
				case "dot-dot-dash":
				case "dot-dash-slanted":
				// These four 3D styles are accepted here so the token is not taken as a colour;
				// GetBorderAttrs then maps them to "solid".
				case "inset":
				case "outset":
				case "groove":
				case "ridge":
					return true;
				default:
					return false;
			}
		}

		private static bool IsBorderWidth(string s)
		{
			// Only a px, pt or in suffix or the words "thin" and "thick" count; "2em" or "medium"
			// fall through to colour.
			return s.EndsWith("px") || s.EndsWith("pt") || s.EndsWith("in") || s == "thin" || s == "thick";
		}

		/// <summary>
		/// Each token fills one slot and a later token of the same kind overwrites an earlier one.
		/// Anything neither a style nor a width becomes the colour, so "1px solid #ff0000" gives
		/// solid, "1px" and "#ff0000".
		/// </summary>
		private static void GetBorderAttrs(string[] result, out string borderStyle, out string borderWidth, out string borderColor)
		{
			borderStyle = null;
			borderWidth = null;
			borderColor = null;
			for (int i = 0, length = result.Length; i < length; i++)
			{
				// Lowercasing here lets "SOLID" or "Thin" match the lowercase tables below.
				string s = result[i].Trim().ToLower();
				if (IsBorderStyle(s))
				{
					borderStyle = s;
				}
				else if (IsBorderWidth(s))
				{
					borderWidth = s;
				}
				else
				{
					borderColor = s;
				}
			}

			// GetCellBorderType has no cases for these 3D styles, so they are mapped to solid to
			// keep a visible line.
			switch (borderStyle)
			{
				case "inset":
				case "outset":
				case "groove":
				case "ridge":
					borderStyle = "solid";
					break;
			}

			// Keyword widths become pixel strings so ToHtmlPtSize can parse them: "thin" becomes
			// "1px" and "thick" becomes "2px".
			switch (borderWidth)
			{
				case "thin":
					borderWidth = "1px";
					break;
				case "thick":
					borderWidth = "2px";
					break;
			}
		}

		/// <summary>
		/// With borders null, the four outer sides receive the line style; diagonals are left
		/// alone. A colour is written only when it parses to a non-empty Color, so an unknown
		/// colour keeps the sides' existing colours.
		/// </summary>
		public static void SetBorder(Style style,
					BorderType[] borders, string borderWidth, string borderStyle, string borderColor)
		{
			// Without a style there is nothing to draw, so the Style is left unchanged even when a
			// colour is given.
			if (String.IsNullOrEmpty(borderStyle)) return;
			Color tmpBorderColor = Color.Empty;
			if (!String.IsNullOrEmpty(borderColor))
			{
				tmpBorderColor = HTMLImpConstants.GetColorByStr(borderColor);
			}

			CellBorderType borderType = GetCellBorderType(borderWidth, borderStyle);
			if (borders == null)
			{
				if (!tmpBorderColor.IsEmpty)
				{
					style.Borders[BorderType.BottomBorder].Color = tmpBorderColor;
					style.Borders[BorderType.LeftBorder].Color = tmpBorderColor;
					style.Borders[BorderType.RightBorder].Color = tmpBorderColor;
					style.Borders[BorderType.TopBorder].Color = tmpBorderColor;
				}
				style.Borders[BorderType.BottomBorder].LineStyle = borderType;
				style.Borders[BorderType.LeftBorder].LineStyle = borderType;
				style.Borders[BorderType.RightBorder].LineStyle = borderType;
				style.Borders[BorderType.TopBorder].LineStyle = borderType;
			}
		}

		public static void SetBorder(string name, String str, Style style)
		{
			// A value with no space is acted on only when it is exactly "none"; other single
			// tokens such as "solid" leave the Style unchanged.
			int index = str.IndexOf(' ');
			if (index == -1)
			{
				if (str.Equals("none"))
				{
					if (!name.Equals("border"))
					{
						BorderType tempVar = GetBorderType(name);
						style.Borders[tempVar].LineStyle = CellBorderType.None;
					}
					else
					{
						style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.None;
						style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.None;
						style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.None;
						style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.None;
					}
				}
				return;
			}

			// RemoveEmptyEntries drops the empty pieces that repeated spaces would otherwise pass
			// to GetBorderAttrs as colours.
			string[] result = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string borderStyle;
			string borderWidth;
			string borderColor;
			GetBorderAttrs(result, out borderStyle, out borderWidth, out borderColor);
			if (!String.IsNullOrEmpty(borderColor))
			{
				borderColor = HTMLUtil.AnalyzeMultiBorderColors(borderColor);
			}
			// Colour is applied only when style and width are both present as well; a value such
			// as "solid red" without a width changes nothing.
			if (borderColor != null && borderStyle != null && borderWidth != null)
			{
				CellBorderType borderType = GetCellBorderType(borderWidth, borderStyle);
				if (!name.Equals("border"))
				{
					BorderType borderType1 = GetBorderType(name);
					style.Borders[borderType1].Color = HTMLImpConstants.GetColorByStr(borderColor);
					style.Borders[borderType1].LineStyle = borderType;
				}
				else
				{
					//multi colors
					if (borderColor.IndexOf(';') != -1)
					{
						// Colours are assigned by position: two values give top and bottom the
						// first and left and right the second; three give bottom the first, left
						// and right the second and top the third, so "a;b;c" paints the top c.
						string[] colorvalues = borderColor.Split(';');
						int valLength = colorvalues.Length;
						switch (valLength)
						{
							case 1:
								style.Borders[BorderType.BottomBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[0]);
								style.Borders[BorderType.BottomBorder].LineStyle = borderType;
								style.Borders[BorderType.LeftBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[0]);
								style.Borders[BorderType.LeftBorder].LineStyle = borderType;
								style.Borders[BorderType.RightBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[0]);
								style.Borders[BorderType.RightBorder].LineStyle = borderType;
								style.Borders[BorderType.TopBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[0]);
								style.Borders[BorderType.TopBorder].LineStyle = borderType;
								break;
							case 2:
								style.Borders[BorderType.BottomBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[0]);
								style.Borders[BorderType.BottomBorder].LineStyle = borderType;
								style.Borders[BorderType.TopBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[0]);
								style.Borders[BorderType.TopBorder].LineStyle = borderType;
								style.Borders[BorderType.LeftBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[1]);
								style.Borders[BorderType.LeftBorder].LineStyle = borderType;
								style.Borders[BorderType.RightBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[1]);
								style.Borders[BorderType.RightBorder].LineStyle = borderType;
								break;
							case 3:
								style.Borders[BorderType.BottomBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[0]);
								style.Borders[BorderType.BottomBorder].LineStyle = borderType;
								style.Borders[BorderType.TopBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[2]);
								style.Borders[BorderType.TopBorder].LineStyle = borderType;
								style.Borders[BorderType.LeftBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[1]);
								style.Borders[BorderType.LeftBorder].LineStyle = borderType;
								style.Borders[BorderType.RightBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[1]);
								style.Borders[BorderType.RightBorder].LineStyle = borderType;
								break;
							// Four or more values go to bottom, right, top and left in that order;
							// values after the fourth are ignored.
							default:
								style.Borders[BorderType.BottomBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[0]);
								style.Borders[BorderType.BottomBorder].LineStyle = borderType;
								style.Borders[BorderType.RightBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[1]);
								style.Borders[BorderType.RightBorder].LineStyle = borderType;
								style.Borders[BorderType.TopBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[2]);
								style.Borders[BorderType.TopBorder].LineStyle = borderType;
								style.Borders[BorderType.LeftBorder].Color = HTMLImpConstants.GetColorByStr(colorvalues[3]);
								style.Borders[BorderType.LeftBorder].LineStyle = borderType;
								break;
						}
					}
					else
					{
						// A single colour string with no ';' is resolved once per side and given
						// to all four outer borders.
						style.Borders[BorderType.BottomBorder].Color = HTMLImpConstants.GetColorByStr(borderColor);
						style.Borders[BorderType.BottomBorder].LineStyle = borderType;
						style.Borders[BorderType.LeftBorder].Color = HTMLImpConstants.GetColorByStr(borderColor);
						style.Borders[BorderType.LeftBorder].LineStyle = borderType;
						style.Borders[BorderType.RightBorder].Color = HTMLImpConstants.GetColorByStr(borderColor);
						style.Borders[BorderType.RightBorder].LineStyle = borderType;
						style.Borders[BorderType.TopBorder].Color = HTMLImpConstants.GetColorByStr(borderColor);
						style.Borders[BorderType.TopBorder].LineStyle = borderType;
					}
				}
			}
			else if (borderStyle != null && borderWidth != null)
			{
				// Style and width without a colour set only the line style, keeping whatever
				// colour each side already had.
				CellBorderType borderType = GetCellBorderType(borderWidth, borderStyle);
				if (!name.Equals("border"))
				{
					BorderType borderType1 = GetBorderType(name);
					style.Borders[borderType1].LineStyle = borderType;
				}
				else
				{
					style.Borders[BorderType.BottomBorder].LineStyle = borderType;
					style.Borders[BorderType.TopBorder].LineStyle = borderType;
					style.Borders[BorderType.LeftBorder].LineStyle = borderType;
					style.Borders[BorderType.RightBorder].LineStyle = borderType;
				}
			}
		}
    }
}
