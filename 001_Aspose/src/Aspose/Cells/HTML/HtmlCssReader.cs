/*
 * Turns parsed CSS declarations and HTML formatting tags into spreadsheet cell Style settings,
 * plus HtmlStyle side data, while HTML is imported. SetCssStyle and SetFontStyle walk a
 * declaration list. Each value is either applied to the Style at once or, when it holds var(...),
 * recorded on the HtmlStyle as a property key and variable name. The SetStyleVar overloads later
 * resolve those references against custom-property definitions on ancestor element selectors, the
 * node's own selector and :root. Instance members look up selector keys in two shared maps, which
 * use '%' between an ancestor part and a descendant part, and merge what they find with the two
 * ApplyToInnerStyleForOuterStyle overloads.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Import.Html;

namespace Aspose.Cells.HTML
{
	/// <summary>
	/// Summary description for HTMLCSSReader.
	/// </summary>
	internal class HtmlCssReader
	{
		/// <summary>
		/// Source of the style pool that the indices stored in _styleMap refer to.
		/// </summary>
		WorksheetCollection _worksheets;
		/// <summary>
		/// Maps a selector key (a class string, "name.class", or a '%'-joined descendant key) to a
		/// boxed int index into the style pool; a missing key reads as null.
		/// </summary>
		internal Hashtable _styleMap;
		/// <summary>
		/// Maps a selector key to its HtmlStyle, which carries the custom-property definitions and
		/// var references used by SetStyleVar and GetHtmlStyle.
		/// </summary>
		internal Hashtable _htmlStyleMap;

		/// <summary>
		/// Finds a color token (# followed by 3 to 6 word characters, rgb(...) or rgba(...)) inside
		/// a background value. It is static but assigned only in the constructor, so the static
		/// SetCssStyle needs a reader to have been created before it handles a background
		/// containing url.
		/// </summary>
		static Regex _colorRegex;

		/// <summary>
		/// Keeps references to the caller's maps rather than copies, so entries that
		/// HandIdElementNestedStyle adds to _styleMap are visible to the caller too.
		/// </summary>
		internal HtmlCssReader(Workbook book, Hashtable styleMap, Hashtable htmlStyleMap)
		{
			_worksheets = book.Worksheets;
			_styleMap = styleMap;
			_htmlStyleMap = htmlStyleMap;

			// Each construction replaces the shared static instance.
			_colorRegex = new Regex("#\\w{3,6}|rgb\\(.*\\)|rgba\\(.*\\)");
		}

		/// <summary>
		/// set Object style
		/// </summary>
		/// <param name="list">attribute list from "style" properity of element</param>
		/// <param name="style">cell or sheet style</param>
		internal static void SetCssStyle(List<HTMLImpAttribute> list, Style style, HtmlStyle htmlStyle, HTMLFontMetrics fontMetrics)
		{
			// Declarations are applied in list order, so a later one overwrites an earlier one.
			// Values that depend on several declarations are only collected in the loop and
			// resolved after it: the padding indent, the background and pattern, and the
			// border-width/style/color trio.
			Font font = style.Font;
			// Background, pattern and image are only stored here and combined after the loop, so
			// their relative order in the list does not matter.
			String backgroundColor = null;
			String patternStyle = null;
			String borderWidth = null;
			String borderStyle = null;
			String borderColor = null;
			String bgImage = null;
			// Accumulators for the per-side border longhands. Each border-bottom-width, color or
			// style value is appended with a trailing space and the whole string is re-applied,
			// e.g. width 1px then style solid gives SetBorder calls with "1px" and then "1px
			// solid".
			String pb__ = "";
			String pl__ = "";
			String pr__ = "";
			String pt__ = "";
			// Raw lowercase padding values; they become an indent level only after the loop, once
			// the final horizontal alignment is known.
			string leftPad = null;
			string rightPad = null;
			// Set by mso-ignore:padding. It suppresses padding indents and any
			// mso-char-indent-count seen after it, and clears any indent at the end.
			bool isIgnorePadding = false;
			// These flags record whether border-width, border-style or border-color held a
			// var(...) reference, so the whole trio is deferred once any part is a variable.
			// hasNoneStyle lets border-style:none apply without a width.
			bool hasWidthVar = false;
			bool hasStyleVar = false;
			bool hasColorVar = false;
			bool hasNoneStyle = false;
			foreach (HTMLImpAttribute ab in list)
			{
				// Names are matched in lower case. GetVarName returns the variable inside
				// var(...), or null, and in most cases below that choice decides between deferring
				// and applying.
				String name = ab.Name.ToLower();
				string styleVar = GetVarName(ab.Value);
				switch (name)
				{
					case "mso-ignore":
						// Reassigned on each mso-ignore, so a later mso-ignore with another value
						// turns the flag off again.
						isIgnorePadding = "padding".Equals(ab.Value.ToLower());
						break;
					case "word-wrap":
						if ("break-word".Equals(ab.Value.ToLower()))
						{
							style.IsTextWrapped = true;
						}
						break;
					case "background":
					case "background-color":
						// The literal auto is ignored, leaving any earlier background value in
						// place.
						if (ab.Value != "auto")
						{
							backgroundColor = ab.Value;
						}
						break;
					case "background-image":
						if (ab.Value != "none" && ab.Value != "initial")
						{
							bgImage = ab.Value;
						}
						break;
					case "mso-number-format":
						// General, in any letter case, is skipped, so the style keeps its existing
						// number format.
						if (!Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(ab.Value, "General"))
						{
							HTMLImpConstants.SetNumberFormat(style, ab.Value);
						}
						break;
					case "white-space":
						{
							string s = ab.Value.ToLower();
							// Wrap is on only when the value contains normal and not nowrap.
							// Values such as pre or nowrap turn it off, even after an earlier
							// word-wrap:break-word.
							style.IsTextWrapped = (s.IndexOf("normal") != -1) && (s.IndexOf("nowrap") == -1);
							break;
						}
					case "text-align":
						TextAlignmentType ta = HTMLImpConstants.GetHTextAlignType(ab.Value);
						style.HorizontalAlignment = ta;
						// Any alignment other than left or right drops the indent. The padding
						// step after the loop may set it again for Left, General or Right.
						if (style.HorizontalAlignment != TextAlignmentType.Left
							&& (style.HorizontalAlignment != TextAlignmentType.Right))
						{
							style.IndentLevel = 0;
							style.HorizontalAlignment = ta;
						}
						break;
					case "vertical-align":
						ta = HTMLImpConstants.GetVTextAlignType(ab.Value);
						style.VerticalAlignment = ta;
						break;

					case "padding-right":
						rightPad = ab.Value.ToLower();
						break;

					case "padding-left":
						leftPad = ab.Value.ToLower();
						break;

					case "mso-char-indent-count":
						// Skipped only when mso-ignore:padding came earlier in the list; an indent
						// set before that is still cleared after the loop.
						if (!isIgnorePadding)
						{
							style.IndentLevel = OpenXMLUtil.ParseInt(ab.Value);
						}
						break;
					case "border-bottom-width":
					case "border-bottom-color":
					case "border-bottom-style":
						pb__ = pb__ + ab.Value.Trim() + " ";
						if (!string.IsNullOrEmpty(pb__))
						{
							// A var reference in this part defers the whole accumulated side
							// string. SetStyleVar later splits that string on spaces and resolves
							// each var(...) token.
							if (styleVar != null)
							{
								htmlStyle.SetVarValue("border-bottom", pb__.Trim());
							}
							else
							{
								HTMLImpBorderUtil.SetBorder("border-bottom", pb__.Trim(), style);
							}
						}
						break;
					case "border-left-width":
					case "border-left-color":
					case "border-left-style":
						pl__ = pl__ + ab.Value.Trim() + " ";
						if (!string.IsNullOrEmpty(pl__))
						{
							if (styleVar != null)
							{
								htmlStyle.SetVarValue("border-left", pl__.Trim());
							}
							else
							{
								HTMLImpBorderUtil.SetBorder("border-left", pl__.Trim(), style);
							}
						}
						break;

					case "border-top-width":
					case "border-top-color":
					case "border-top-style":
						pt__ = pt__ + ab.Value.Trim() + " ";
						if (!string.IsNullOrEmpty(pt__))
						{
							if (styleVar != null)
							{
								htmlStyle.SetVarValue("border-top", pt__.Trim());
							}
							else
							{
								HTMLImpBorderUtil.SetBorder("border-top", pt__.Trim(), style);
							}
						}
						break;

					case "border-right-width":
					case "border-right-color":
					case "border-right-style":
						pr__ = pr__ + ab.Value.Trim() + " ";
						if (!string.IsNullOrEmpty(pr__))
						{
							if (styleVar != null)
							{
								htmlStyle.SetVarValue("border-right", pr__.Trim());
							}
							else
							{
								HTMLImpBorderUtil.SetBorder("border-right", pr__.Trim(), style);
							}
						}
						break;

					case "border-top":
					case "border-right":
					case "border-bottom":
					case "border-left":
					case "mso-diagonal-down":
					case "mso-diagonal-up":
					case "border":
						// Shorthands and diagonals are stored or applied with their original name
						// and whole value; when deferred, only the var tokens inside them are
						// replaced later.
						if (styleVar != null)
						{
							htmlStyle.SetVarValue(ab.Name, ab.Value);
						}
						else
						{
							HTMLImpBorderUtil.SetBorder(ab.Name, ab.Value, style);
						}
						break;

					// The trio is applied, or deferred as one string "width;style;color", once
					// width and style are both known or style is none. A null part joins as empty
					// text, e.g. width 1px, style solid and no color give "1px;solid;".
					case "border-width":
						borderWidth = ab.Value;
						hasWidthVar = styleVar != null;
						if ((borderWidth != null && borderStyle != null) || hasNoneStyle)
						{
							if (hasWidthVar || hasStyleVar || hasColorVar)
							{
								htmlStyle.SetVarValue("border-style", borderWidth + ";" + borderStyle + ";" + borderColor);
							}
							else
							{
								HTMLImpBorderUtil.SetBorder(style, null, borderWidth, borderStyle, borderColor);
							}
						}
						break;

					case "border-style":
						borderStyle = ab.Value;
						hasStyleVar = styleVar != null;
						// A none style applies at once even without a width; it is deferred only
						// if width or color came as a variable.
						hasNoneStyle = Aspose.Cells.Internal.Porting.PalString.EqualsIgnoreCase(borderStyle, "none");
						if (hasNoneStyle)
						{
							if (hasColorVar || hasWidthVar)
							{
								htmlStyle.SetVarValue("border-style", borderWidth + ";" + borderStyle + ";" + borderColor);
							}
							else
							{
								HTMLImpBorderUtil.SetBorder(style, null, borderWidth, borderStyle, borderColor);
							}
						}

						else if ((borderWidth != null) && (borderStyle != null))
						{
							if (hasStyleVar || hasWidthVar || hasColorVar)
							{
								htmlStyle.SetVarValue("border-style", borderWidth + ";" + borderStyle + ";" + borderColor);
							}
							else
							{
								HTMLImpBorderUtil.SetBorder(style, null, borderWidth, borderStyle, borderColor);
							}
						}
						break;
					case "border-color":
						borderColor = ab.Value.Trim();
						hasColorVar = styleVar != null;
						// A literal value is reduced by HTMLUtil.AnalyzeMultiBorderColors before
						// use; a variable value is reduced only after SetStyleVar resolves it.
						if (!hasColorVar) borderColor = HTMLUtil.AnalyzeMultiBorderColors(borderColor); //多颜色转一个颜色。
						if ((borderWidth != null && borderStyle != null) || hasNoneStyle)
						{
							if (hasWidthVar || hasColorVar || hasStyleVar)
							{
								htmlStyle.SetVarValue("border-style", borderWidth + ";" + borderStyle + ";" + borderColor);
							}
							else
							{
								HTMLImpBorderUtil.SetBorder(style, null, borderWidth, borderStyle, borderColor);
							}
						}
						break;
					case "mso-pattern":
						patternStyle = ab.Value;
						break;
					case "mso-rotate":
						// mso-rotate is parsed as an integer angle, while writing-mode tb-rl and
						// layout-flow vertical both set the fixed value 255.
						style.RotationAngle = OpenXMLUtil.ParseInt(ab.Value);
						break;
					case "writing-mode":
						if (ab.Value == "tb-rl")
						{
							style.RotationAngle = 255;
						}
						break;
					case "mso-protection":
						// Both checks are substring tests, so a value such as "unlocked hidden"
						// sets both flags; a word that is absent leaves its flag untouched.
						if (ab.Value.IndexOf("unlocked") != -1)
						{
							style.IsLocked = false;
						}
						if (ab.Value.IndexOf("hidden") != -1)
						{
							style.IsFormulaHidden = true;
						}
						break;
					case "layout-flow":
						if (ab.Value.ToLower().Equals("vertical"))
						{
							style.RotationAngle = 255;
						}
						break;
					case "width":
						// Geometry values are kept as raw strings on the HtmlStyle when one is
						// given, and are skipped when it is null.
						if (htmlStyle != null) htmlStyle.width = ab.Value;
						break;
					case "height":
						if (htmlStyle != null) htmlStyle.height = ab.Value;
						break;
					case "left":
						if (htmlStyle != null) htmlStyle.left = ab.Value;
						break;
					case "right":
						if (htmlStyle != null) htmlStyle.right = ab.Value;
						break;
					case "top":
						if (htmlStyle != null) htmlStyle.top = ab.Value;
						break;
					case "position":
						if (htmlStyle != null) htmlStyle.position = ab.Value;
						break;
					case "display":
						if (htmlStyle != null) htmlStyle.Display = ab.Value;
						break;
					default:
						// A name starting with -- is a custom-property definition for this element
						// and is stored in VarDefMap, where the last definition wins;
						// GetCssVarValue checks this map first. Any other name goes to
						// SetFontStyle, which ignores names it does not handle.
						if (name.StartsWith("--"))
						{
							if (htmlStyle.VarDefMap.ContainsKey(name))
								htmlStyle.VarDefMap[name] = ab.Value;
							else
								htmlStyle.VarDefMap.Add(name, ab.Value);
						}
						else
						{
							SetFontStyle(name, ab.Value, style, htmlStyle, null);
						}
						break;
				}
			}

			if (!isIgnorePadding)
			{
				// Left padding becomes an indent only for Left or General alignment. The padding
				// is converted with the width of "0" in this style's font as reference, then
				// divided by that width and rounded up: a width of 7 and a converted value of 20
				// give 2 remainder 6, so indent 3. Results outside 1 to 249 are dropped.
				if (!string.IsNullOrEmpty(leftPad) && (style.HorizontalAlignment == TextAlignmentType.Left || style.HorizontalAlignment == TextAlignmentType.General))
				{
					int charWidth = fontMetrics.GetWidthNormalView(style, "0");
					int pointP = (int)HTMLUtil.ToHtmlPxSize(charWidth, leftPad);
					int indent = pointP / charWidth + (pointP % charWidth == 0 ? 0 : 1);
					if (indent > 0 && indent < 250)
					{
						style.IndentLevel = indent;
					}
				}

				// Right padding counts only for Right alignment and only when the converted value
				// is positive; it uses the same rounded-up division.
				if (!string.IsNullOrEmpty(rightPad) && style.HorizontalAlignment == TextAlignmentType.Right)
				{
					int charWidth = fontMetrics.GetWidthNormalView(style, "0");
					int pointP = (int)HTMLUtil.ToHtmlPxSize(charWidth, rightPad);
					if (pointP > 0)
					{
						int indent = pointP / charWidth + (pointP % charWidth == 0 ? 0 : 1);
						if (indent >= 0 && indent < 250)
						{
							style.IndentLevel = indent;
						}
					}
				}

			}

			if (isIgnorePadding)
			{
				// mso-ignore:padding overrides every indent set in the loop, including one from
				// mso-char-indent-count given before it.
				if (style.IndentLevel != 0)
				{
					style.IndentLevel = 0;
				}
			}

			if (backgroundColor != null && backgroundColor.IndexOf("url")!=-1 )
			{
				// A background that contains url is reduced to the color token the regex finds, so
				// "url(x.png) #fff" keeps "#fff".
				Match m = _colorRegex.Match(backgroundColor);
				if (m.Groups.Count > 0)
				{
					backgroundColor = m.Groups[0].Value;
				}
			}

			//check var
			if (patternStyle == null && bgImage != null)
			{
				// The image is kept only when no mso-pattern is present. An image given as
				// var(...) is deferred under background-image for SetStyleVar; any other value is
				// stored on the HtmlStyle as it is.
				string varStyle = GetVarName(bgImage);
				if (varStyle != null)
					htmlStyle.SetVarValue("background-image", varStyle);
				else
					htmlStyle.backgroundImage = bgImage;
			}

			// The empty string marks "not yet looked up", because GetVarName itself returns null
			// for a value without a variable; the both-present branch below reuses a lookup made
			// here.
			string varStyle0 = string.Empty;
			// Without a pattern, or with the pattern auto none, the background becomes a solid
			// fill whose foreground and background colors match, and an empty parsed color gives
			// no fill. A variable color is deferred as foreground-color, with the pattern already
			// set to Solid.
			if (backgroundColor != null && (patternStyle == null || "auto none".Equals(patternStyle)))
			{
				varStyle0 = GetVarName(backgroundColor);
				if (varStyle0 != null)
				{
					htmlStyle.SetVarValue("foreground-color", varStyle0);
					style.Pattern = BackgroundType.Solid;
				}
				else
				{
					Color c = HTMLImpConstants.GetColorByStr(backgroundColor);
					style.ForegroundColor = c;
					style.BackgroundColor = style.ForegroundColor;

					if (c.IsEmpty)
					{
						style.Pattern = BackgroundType.None;
					}
					else
					{
						style.Pattern = BackgroundType.Solid;
					}
				}
			}

			if (backgroundColor == null && patternStyle != null)
			{
				// A pattern with no background color goes to SetPattern on its own.
				HTMLImpConstants.SetPattern(patternStyle, style);
			}

			// With both present, the pattern is applied with the parsed background color, or with
			// the variable name for later resolution. For auto none this runs after the solid fill
			// above.
			if (backgroundColor != null && patternStyle != null)
			{
				if (varStyle0 == string.Empty)
					varStyle0 = GetVarName(backgroundColor);

				if (varStyle0 != null)
				{
					HTMLImpConstants.SetPattern(patternStyle, style, htmlStyle, varStyle0);
				}
				else
				{
					Color c = HTMLImpConstants.GetColorByStr(backgroundColor);
					HTMLImpConstants.SetPattern(patternStyle, style, c);
				}
			}
		}

		internal void SetCellFont(HtmlTagType tagType, Style s, HtmlNodeData nodeData)
		{
			// Builds the font for text in a cell in three steps: the font of the element's class
			// style, then the element's inline style declarations, then the formatting implied by
			// the tag. A tag such as B or H1 therefore overrides a weight or size set by CSS.
			Font cellFont = s.Font;
			if (nodeData._class != null)
			{
				String cs0 = nodeData._class;
				// Only an exact match on the whole class attribute is used; the stored value is a
				// boxed pool index, and the font of the pooled style is copied into the cell font.
				if (_styleMap[cs0] != null)
				{
					int styleIndex = (int)_styleMap[cs0];
					Style rstyle = _worksheets.StylePool.GetRefStyle(styleIndex);
					cellFont.Copy(rstyle.Font);
				}
			}
			if (nodeData._style != null)
			{
				// Inline style text is parsed into attributes. vertical-align sub or super goes to
				// the font's script flags, and every other declaration goes to SetFontStyle with
				// the node's HtmlStyle.
				HTMLImpStyleParser atts = new HTMLImpStyleParser();
				atts.Source = nodeData._style;
				List<HTMLImpAttribute> al = atts.Parse();
				double fontSize = -1;
				foreach (HTMLImpAttribute ab in al)
				{
					String name = ab.Name.ToLower();
					String val = ab.Value;
					switch (name)
					{
						case "vertical-align":
							HandleVerticalAlign(val.Trim().ToLower(), cellFont);
							break;
						default:

							SetFontStyle(name, val, s, nodeData.HtmlStyle, _styleMap);

							break;
					}
				}
				if (!cellFont.IsSuperscript && !cellFont.IsSubscript && fontSize > 0)
				{
					cellFont.DoubleSize = fontSize;
				}
			}
			switch (tagType)
			{
				case HtmlTagType.Font:
					// For a font element only the color, face and size attributes are read; other
					// attribute names are ignored.
					foreach (HTMLImpAttribute ab in nodeData._attrs)
					{
						String val = ab.Value;
						string varName = GetVarName(val);
						switch (ab.Name)
						{
							case "color":
								if (varName != null)
								{
									nodeData.HtmlStyle.SetVarValue("font-color", varName);
								}
								else
								{
									if (val.StartsWith("rgba("))
									{
										nodeData.HtmlStyle._fontRgba = val;
									}
									// SetStyleVar runs before the foreground is read, so a
									// foreground resolved from a variable is the one used as the
									// reference color. A zero foreground ARGB is read as white.
									SetStyleVar(s, nodeData, _worksheets.StylePool, _htmlStyleMap);
									Color fBackColor = s.ForegroundArgbColor == 0 ? Color.White : s.ForegroundColor;
									cellFont.Color = HTMLImpConstants.GetColorByStr(val, fBackColor);
								}

								break;
							case "face":
								HtmlImpFontUtil.SetFontName(val, cellFont);
								break;
							case "size":
								// The size attribute is converted relative to the current size by
								// HTMLUtil.ToHtmlPtSize. A subscript or superscript font keeps its
								// size, and a non-positive result is ignored.
								double size = HTMLUtil.ToHtmlPtSize(cellFont.DoubleSize, val.Trim().ToLower(), 0);
								if (!cellFont.IsSubscript && !cellFont.IsSuperscript && size > 0)
								{
									cellFont.DoubleSize = size;
								}
								break;
							default:
								// Do nothing
								break;
						}
					}
					break;
				case HtmlTagType.B:
					s.Font.IsBold = true;
					break;
				case HtmlTagType.I:
					s.Font.IsItalic = true;
					break;
				case HtmlTagType.U:
					s.Font.Underline = FontUnderlineType.Single;
					break;
				case HtmlTagType.Strike:
					s.Font.IsStrikeout = true;
					break;
				case HtmlTagType.A:
					// Links get a single underline and blue text, replacing any color set above.
					s.Font.Underline = FontUnderlineType.Single;
					s.Font.Color = Color.Blue;
					break;
				case HtmlTagType.Sub:
					s.Font.IsSubscript = true;
					break;
				case HtmlTagType.Sup:
					s.Font.IsSuperscript = true;
					break;
				case HtmlTagType.H1:
					s.Font.IsBold = true;
					// Headings set bold and a fixed size, from 24 for H1 down to 7.5 for H6,
					// replacing any size from CSS or the class.
					s.Font.DoubleSize = 24;
					break;
				case HtmlTagType.H2:
					s.Font.IsBold = true;
					s.Font.DoubleSize = 18;
					break;
				case HtmlTagType.H3:
					s.Font.IsBold = true;
					s.Font.DoubleSize = 13.5;
					break;
				case HtmlTagType.H4:
					s.Font.IsBold = true;
					s.Font.DoubleSize = 12;
					break;
				case HtmlTagType.H5:
					s.Font.IsBold = true;
					s.Font.DoubleSize = 10;
					break;
				case HtmlTagType.H6:
					s.Font.IsBold = true;
					s.Font.DoubleSize = 7.5;
					break;
				default:
					// Do nothing
					break;
			}
		}

		internal static void SetFontStyle(String name, String val, Style style, HtmlStyle hstyle, Hashtable styleMap)
		{
			// Handles only font and text declarations. Each handled name either records its
			// variable on hstyle as a pending reference for SetStyleVar, or applies the literal
			// value at once; unknown names have no effect, and styleMap is not read. hstyle must
			// be non-null whenever a var value, an rgba color or text-transform reaches it.
			Font font = style.Font;

			string varStyle = GetVarName(val);
			switch (name)
			{
				case "color":
					if (varStyle != null)
					{
						hstyle.SetVarValue("font-color", varStyle);
					}
					else
					{
						if (val.StartsWith("rgba("))
						{
							// rgba text is kept on hstyle as well as being parsed into the font
							// color.
							hstyle._fontRgba = val;
						}
						font.Color = HTMLImpConstants.GetColorByStr(val);
					}
					break;

				case "font":
					// For the font shorthand the whole trimmed value is recorded instead of the
					// variable name, because only some tokens may be variables; SetStyleVar splits
					// it and resolves each var(...) token.
					if (varStyle != null)
						hstyle.SetVarValue("font", val.Trim());
					else
						HtmlImpFontUtil.SetFont(font, val.Trim().ToLower());
					break;

				case "font-size":
					if (varStyle != null)
					{
						hstyle.SetVarValue("font-size", varStyle);
					}
					else
					{
						HtmlImpFontUtil.SetFontSize(font, val.Trim().ToLower());
					}
					break;
				case "font-family":
					if (varStyle != null)
					{
						hstyle.SetVarValue("font-family", varStyle);
					}
					else
					{
						HtmlImpFontUtil.SetFontName(val, font);
					}
					break;
				case "font-style":
					if (varStyle != null)
					{
						hstyle.SetVarValue("font-style", varStyle);
					}
					else
					{
						HtmlImpFontUtil.SetFontStyle(font, val.Trim());
					}
					break;
				case "font-weight":
					if (varStyle != null)
					{
						hstyle.SetVarValue("font-weight", varStyle);
					}
					else
					{
						HtmlImpFontUtil.SetFontWeight(font, val.ToLower());
					}
					break;
				case "text-underline-style":
					if (varStyle != null)
					{
						hstyle.SetVarValue("text-underline-style", varStyle);
					}
					else
					{
						HTMLImpConstants.SetUnderline(font, val);
					}
					break;
				case "text-decoration":
					if (varStyle != null)
					{
						hstyle.SetVarValue("text-decoration", varStyle);
					}
					else
					{
						HandleTextDecoration(val, font);
					}
					break;
				case "text-transform":
					if (varStyle != null)
					{
						hstyle.SetVarValue("text-transform", varStyle);
					}
					else
					{
						// text-transform is only stored on hstyle; the Style itself has no field
						// for it here.
						hstyle.textTransform = val;
					}
					break;
				case "mso-text-underline":
				case "ms-text-underline":

					if (varStyle != null)
					{
						hstyle.SetVarValue("mso-underline-style", varStyle);
					}
					else
					{
						font.Underline = HTMLImpConstants.ProcessUnderlineStyle(val);
					}
					break;
			}
		}

		internal static string GetVarName(string val)
		{
			// Returns the text between the first var( and the last closing parenthesis, trimmed,
			// or null when there is no var( or no ')' after it. In "1px solid var(--c)", var(
			// starts at 10 and ')' is at 17, so the result is Substring(14, 3) = "--c".
			int stIndex = val.IndexOf("var(");
			if (stIndex > -1)
			{
				int endIndex = val.LastIndexOf(')');
				if (endIndex > stIndex)
				{
					return val.Substring(stIndex + 4, endIndex - stIndex - 4).Trim();
				}
			}
			return null;
		}

		internal static void SetStyleVar(Style style, HtmlStyle hStyle, HtmlNodeData node, IStylePool stylePool, Hashtable styleMap)
		{
			// Takes the pending references from the given HtmlStyle but resolves them against the
			// node's own HtmlStyle.
			Hashtable hsVar = hStyle == null ? null : hStyle._varValuesMap;
			SetStyleVar(style, node._HtmlStyle, hsVar, node, stylePool, styleMap);
		}

		internal static void SetStyleVar(Style style, HtmlNodeData node, IStylePool stylePool, Hashtable styleMap)
		{
			// Resolves the node's own pending references into style; here hsVar is that
			// HtmlStyle's own map, so resolved entries are removed from it.
			Hashtable hsVar = node._HtmlStyle == null ? null : node.HtmlStyle._varValuesMap;
			SetStyleVar(style, node._HtmlStyle, hsVar, node, stylePool, styleMap);
		}

		internal static void SetStyleVar(Style style, HtmlStyle hstyle, Hashtable hsVar, HtmlNodeData node, IStylePool stylePool, Hashtable styleMap)
		{
			// Resolves pending references in hsVar, which maps a property key to a variable name,
			// and removes each one as it is found. There are three stages: element-name selectors
			// of the node and each ancestor up to the Root node, then the node's own selector,
			// then :root. Each stage returns as soon as nothing is pending.
			if (node == null) return;
			// Collects references found inside matched selector styles themselves, which the
			// private overload then resolves against the matched node's ancestors.
			Hashtable eleHsVar = new Hashtable();

			if (!(style != null && hstyle != null && hstyle._varValuesMap != null) || hstyle._varValuesMap.Count == 0)
			{
				return;
			}

			HtmlNodeData n = node;
			// The walk starts at the node itself and needs the parent chain to end at a node
			// tagged Root. Here styleMap maps element names to HtmlStyle.
			while (n.TagType != HtmlTagType.Root)  //ws->cell-> wb->buffer->.classname
			{
				if (styleMap.ContainsKey(n._name))
				{
					HtmlStyle defStyle = (HtmlStyle)styleMap[n._name];
					SetStyleVar(style, hstyle, hsVar, eleHsVar, defStyle, n, stylePool, styleMap);
					if (hsVar.Count == 0)
					{
						return;
					}
				}

				n = n.Parent;
			}

			if (hsVar.Count > 0 && styleMap.ContainsKey(node._name))
			{
				HtmlStyle defStyle = (HtmlStyle)styleMap[node._name];
				if (defStyle._varDefMap != null && defStyle._varDefMap.Count > 0)
				{
					SetStyleVar(style, hstyle, hsVar, eleHsVar, defStyle, node, stylePool, styleMap);
					if (hsVar.Count == 0) return;
				}

				// The node's selector may itself refer to variables for still-pending keys, and t
				// maps each such key to the selector's variable name. For example, a pending
				// font-color with the selector holding font-color to --x gives t = {font-color:
				// --x}. The private overload removes what it resolves, so a key missing from t
				// afterwards is dropped from hsVar.
				if (defStyle._varValuesMap != null && defStyle._varValuesMap.Count > 0 && styleMap.ContainsKey(node._name))
				{
					// WS-6607. Fix null existing.
					Hashtable t = new Hashtable();
					IDictionaryEnumerator de = hsVar.GetEnumerator();
					while (de.MoveNext())
					{
						if (defStyle._varValuesMap.ContainsKey(de.Key))
							t.Add(de.Key, defStyle._varValuesMap[de.Key]);
					}

					if (t.Count > 0)
					{
						// Keys are copied first because t changes during the call.
						object[] keys = new object[t.Count];
						t.Keys.CopyTo(keys, 0);
						SetStyleVar(style, hstyle, t, eleHsVar, defStyle, node, stylePool, styleMap);
						//remove not used
						foreach (object key in keys)
						{
							if (!t.ContainsKey(key))
								hsVar.Remove(key);
						}
						if (hsVar.Count == 0) return;
					}
				}
			}

			// :root is tried last, first with its definitions and then with its own references;
			// the references step also needs an entry for the node's name.
			if (hsVar.Count > 0 && styleMap.ContainsKey(":root"))
			{
				HtmlStyle defStyle = (HtmlStyle)styleMap[":root"];
				if (defStyle._varDefMap != null && defStyle._varDefMap.Count > 0)
				{
					SetStyleVar(style, hstyle, hsVar, eleHsVar, defStyle, node, stylePool, styleMap);
					if (hsVar.Count == 0)
					{
						return;
					}
				}

				if (defStyle._varValuesMap != null && defStyle._varValuesMap.Count > 0 && styleMap.ContainsKey(node._name))
				{
					Hashtable t = new Hashtable();
					IDictionaryEnumerator de = hsVar.GetEnumerator();
					while (de.MoveNext())
					{
						if (defStyle._varValuesMap.ContainsKey(de.Key))
							t.Add(de.Key, defStyle._varValuesMap[de.Key]);
					}

					if (t.Count > 0)
					{
						SetStyleVar(style, hstyle, t, eleHsVar, defStyle, node, stylePool, styleMap);
					}
				}
			}
		}


		/// <summary>
		/// Resolves one selector style, defStyle, against varValue using defStyle._varDefMap, which
		/// maps a variable name to its value. For each known key, a variable defined here is
		/// applied to style or hstyle and the key is removed. Otherwise, if defStyle itself
		/// references a variable for that key and the element's HtmlStyle does not, that reference
		/// goes into eleVar to be resolved further up.
		/// </summary>
		private static void SetStyleVar(Style style, HtmlStyle hstyle, Hashtable varValue, Hashtable eleVar, HtmlStyle defStyle, HtmlNodeData node, IStylePool stylePool, Hashtable styleMap)
		{
			Hashtable styleVarDef = defStyle._varDefMap;
			Hashtable styleVarValue = defStyle._varValuesMap;
			object o;

			// The per-key steps run only when defStyle defines variables; otherwise the selector's
			// own references, if any, become the set to resolve up the tree.
			if (varValue != null && styleVarDef != null && styleVarDef.Count > 0)
			{
				string key = "font-color";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					string strColor = (String)styleVarDef[o];
					if (strColor.StartsWith("rgba("))
					{
						hstyle._fontRgba = strColor;
					}
					style.Font.Color = HTMLImpConstants.GetColorByStr(strColor);
					varValue.Remove(key);
				}
				//把变量值加入到上一层HtmlStyle中
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "background-color";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					// With no color set yet, the variable's value is parsed on its own; otherwise
					// it is parsed with the current color passed as reference.
					style.BackgroundColor = style.BackgroundColor.IsEmpty ? HTMLImpConstants.GetColorByStr((string)styleVarDef[o]) :
						HTMLImpConstants.GetColorByStr((string)styleVarDef[o], style.BackgroundColor);

					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "foreground-color";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					style.ForegroundColor = style.ForegroundColor.IsEmpty ? HTMLImpConstants.GetColorByStr((string)styleVarDef[o]) :
						HTMLImpConstants.GetColorByStr((string)styleVarDef[o], style.ForegroundColor);
					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "background-image";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					hstyle.backgroundImage = (string)styleVarDef[o];
					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "font-family";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					HtmlImpFontUtil.SetFontName(((string)styleVarDef[o]).Trim(), style.Font);
					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "font-style";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					HtmlImpFontUtil.SetFontStyle(style.Font, ((string)styleVarDef[o]).Trim());
					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "font-size";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					HtmlImpFontUtil.SetFontSize(style.Font, ((string)styleVarDef[o]).Trim().ToLower());
					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "font-weight";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					HtmlImpFontUtil.SetFontWeight(style.Font, ((string)styleVarDef[o]).Trim().ToLower());
					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "font";
				o = varValue[key];
				// The font shorthand is not looked up as a whole. Each token of the stored value
				// is checked, var(...) tokens are replaced through GetCssVarValue, and the tokens
				// are rejoined: "bold var(--sz) Arial" with --sz defined as 12pt gives "bold 12pt
				// Arial". An unresolved token becomes empty, and the key is removed whether or not
				// every token resolved.
				if (o != null)
				{
					String[] fts = ((string)o).Split(' ', ' ');
					String nst = null;
					if (fts.Length != 0)
					{
						for (int i = 0; i < fts.Length; i++)
						{
							String f = fts[i];
							string v = GetVarName(f);
							if (v != null)
							{
								f = GetCssVarValue(v, hstyle, varValue, eleVar, defStyle, node, stylePool, styleMap);
							}
							nst = nst + f + " ";
						}
						HtmlImpFontUtil.SetFont(style.Font, nst.Trim());
						varValue.Remove(key);
					}
				}

				key = "text-underline-style";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					HTMLImpConstants.SetUnderline(style.Font, (String)styleVarDef[o]);
					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "text-transform";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					hstyle.textTransform = (string)styleVarDef[o];
					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "text-decoration";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					HandleTextDecoration((string)styleVarDef[o], style.Font);
					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				key = "mso-text-underline";
				o = varValue[key];
				if (o != null && styleVarDef.ContainsKey(o))
				{
					style.Font.Underline = HTMLImpConstants.ProcessUnderlineStyle((string)styleVarDef[o]);
					varValue.Remove(key);
				}
				else if (styleVarValue != null && styleVarValue.ContainsKey(key) && (hstyle._varValuesMap == null || !hstyle._varValuesMap.ContainsKey(key)))
				{
					AddOrUpdateHashtable(eleVar, key, styleVarValue[key]);
				}

				// Border shorthands and diagonals are rebuilt token by token in the same way and
				// applied under their own key name.
				string[] borderkeys = { "border", "border-bottom", "border-left", "border-top", "border-right", "mso-diagonal-down", "mso-diagonal-up" };
				for (int i = 0; i < borderkeys.Length; i++)
				{
					key = borderkeys[i];
					o = varValue[key];
					if (o != null)
					{
						String[] fts = ((string)o).Split(' ', ' ');
						String nst = null;
						if (fts.Length != 0)
						{
							for (int j = 0; j < fts.Length; j++)
							{
								String f = fts[j];
								string v = GetVarName(f);
								if (v != null)
								{
									f = GetCssVarValue(v, hstyle, varValue, eleVar, defStyle, node, stylePool, styleMap);
								}
								nst = nst + f + " ";
							}

							HTMLImpBorderUtil.SetBorder(key, nst.Trim(), style);
							varValue.Remove(key);
						}
					}
				}

				key = "border-style";
				o = varValue[key];
				if (o != null)
				{
					// The trio deferred by SetCssStyle is always stored with two ';' separators,
					// so parts 0 to 2 exist. Only variable parts are replaced, and a resolved
					// color in part 2 is reduced by AnalyzeMultiBorderColors, as a literal color
					// would have been.
					String[] fts = ((string)o).Split(';', ';');
					String nst = null;
					if (fts.Length != 0)
					{
						for (int j = 0; j < fts.Length; j++)
						{
							String f = fts[j];
							string v = GetVarName(f);
							if (v != null)
							{
								f = GetCssVarValue(v, hstyle, varValue, eleVar, defStyle, node, stylePool, styleMap);
								if (j == 2) f = HTMLUtil.AnalyzeMultiBorderColors(f);
								fts[j] = f;
							}
						}

						HTMLImpBorderUtil.SetBorder(style, null, fts[0], fts[1], fts[2]);
						varValue.Remove(key);
					}
				}
			}
			else
			{
				// With no definitions here there is nothing to apply. Without the selector's own
				// references the method returns; with them, a clone replaces eleVar for the
				// ancestor walk below, and the caller's map is left unchanged.
				if (styleVarValue == null || styleVarValue.Count == 0)
				{
					return;
				}

				eleVar = (Hashtable)styleVarValue.Clone();
			}

			if (eleVar != null && eleVar.Count > 0)
			{
				// Collected references are resolved against the element-name selectors of the
				// ancestors, starting at the parent. A copy is used so it can shrink as entries
				// resolve while eleVar gathers further references, and the walk stops once the
				// copy is empty.
				Hashtable ehsvt = (Hashtable)eleVar.Clone();

				HtmlNodeData n = node.Parent;

				while (n.TagType != HtmlTagType.Root)  //wb->buffer->ws->cell->.className
				{
					if (styleMap.ContainsKey(n._name))
					{
						HtmlStyle defStyle1 = (HtmlStyle)styleMap[n._name];
						SetStyleVar(style, hstyle, ehsvt, eleVar, defStyle1, n, stylePool, styleMap);
						if (ehsvt.Count == 0)
						{
							break;
						}
					}
					n = n.Parent;
				}
				ehsvt.Clear();
			}
		}

		private static string GetCssVarValue(string prop, HtmlStyle hstyle, Hashtable hsVar, Hashtable eleVar, HtmlStyle defStyle, HtmlNodeData node, IStylePool stylePool, Hashtable styleMap)
		{
			// Looks up the value of variable prop in this order: the element's own inline
			// definitions, the selector for the node's name, then :root; the first hit wins and
			// null means undefined. It returns null at once when the element's HtmlStyle has no
			// pending references, and the selector steps also need hsVar to be non-empty.
			if (node == null) return null;
			if (!(hstyle != null && hstyle._varValuesMap != null) || hstyle._varValuesMap.Count == 0)
			{
				return null;
			}
			if (hstyle._varDefMap != null && hstyle._varDefMap.Count > 0)
			{
				if (hstyle.VarDefMap.ContainsKey(prop))
				{
					return (string)hstyle.VarDefMap[prop];
				}

			}

			if (hsVar.Count > 0 && styleMap.ContainsKey(node._name))
			{
				HtmlStyle defStyle1 = (HtmlStyle)styleMap[node._name];
				if (defStyle1._varDefMap != null && defStyle1._varDefMap.ContainsKey(prop))
				{
					return (string)defStyle1._varDefMap[prop];
				}
			}

			if (hsVar.Count > 0 && styleMap.ContainsKey(":root"))
			{
				HtmlStyle defStyle1 = (HtmlStyle)styleMap[":root"];
				if (defStyle1._varDefMap != null && defStyle1._varDefMap.ContainsKey(prop))
				{
					return (string)defStyle1._varDefMap[prop];
				}
			}
			return null;
		}

		internal static bool HandleFontAttr(HTMLImpAttribute ab, Style fontStyle, HtmlStyle htmlstyle)
		{
			// Applies one font-related declaration and returns true for font-size, font-family,
			// font-weight and color. The font shorthand is applied too but returns false, as does
			// any other name.
			Font font = fontStyle.Font;
			string varStyle = GetVarName(ab.Value);
			switch (ab.Name.ToLower())
			{
				case "font-size":
					if (varStyle != null)
					{
						htmlstyle.SetVarValue("font-size", varStyle);
					}
					else
					{
						HtmlImpFontUtil.SetFontSize(font, ab.Value.Trim().ToLower());
					}
					return true;
				case "font-family":
					if (varStyle != null)
					{
						htmlstyle.SetVarValue("font-family", varStyle);
					}
					else
					{
						HtmlImpFontUtil.SetFontName(ab.Value, font);
					}
					return true;
				case "font-weight":
					if (varStyle != null)
					{
						htmlstyle.SetVarValue("font-weight", varStyle);
					}
					// bold sets the bold flag, and normal or regular give weight 400. Any other
					// text is converted by HTMLUtil.ToHtmlPxSize with -1000 as reference and used
					// only when positive.
					string strWeight = ab.Value.ToLower();
					if (strWeight == "bold")
					{
						font.IsBold = true;
					}
					else if (strWeight == "normal" || strWeight == "regular")
					{
						font.Weight = 400;
					}
					else
					{
						double weight = HTMLUtil.ToHtmlPxSize(-1000, ab.Value);
						if (weight > 0)
						{
							font.Weight = (int)weight;
						}
					}
					return true;
				case "color":
					if (varStyle != null)
					{
						htmlstyle.SetVarValue("font-color", varStyle);
					}
					else
					{
						if (ab.Value.StartsWith("rgba("))
						{
							htmlstyle._fontRgba = ab.Value;
						}
						// Color text is parsed against a reference color: white when the style's
						// foreground ARGB is zero, otherwise the foreground color.
						Color fontBackColor = fontStyle.ForegroundArgbColor == 0 ? Color.White : fontStyle.ForegroundColor;
						font.Color = HTMLImpConstants.GetColorByStr(ab.Value, fontBackColor);
					}
					return true;
				case "font":
					if (varStyle != null)
						htmlstyle.SetVarValue("font", ab.Value.Trim());
					else
						HtmlImpFontUtil.SetFont(font, ab.Value.Trim().ToLower());
					return false;
				default:
					return false;
			}
		}

		internal static void AddOrUpdateHashtable(Hashtable ht, object key, object val)
		{
			// Inserts or overwrites, so a repeated key keeps the last value.
			if (ht.ContainsKey(key))
				ht[key] = val;
			else
				ht.Add(key, val);
		}

		internal static bool HandleTextDecoration(string val, Font font)
		{
			// Only the exact lowercase values underline, line-through and none are handled, and
			// each returns true; none clears both underline and strikeout. A combined value such
			// as "underline line-through" returns false and changes nothing.
			if (val == "underline")
			{
				font.Underline = HTMLImpConstants.ProcessUnderlineStyle(val);
				return true;
			}
			else if (val == "line-through")
			{
				font.IsStrikeout = true;
				return true;
			}
			else if (val == "none")
			{
				font.Underline = FontUnderlineType.None;
				font.IsStrikeout = false;
				return true;
			}
			return false;
		}

		internal static bool HandleVerticalAlign(string val, Font font)
		{
			// Expects trimmed lowercase text. Only sub and super set a flag; any other value
			// leaves the font as it is and returns false.
			if (val == "sub")
			{
				font.IsSubscript = true;
				return true;
			}
			if (val == "super")
			{
				font.IsSuperscript = true;
				return true;
			}
			return false;
		}

		internal int HandMultiClassNames(string cssClassStr)
		{

			// Combines the pool styles of the classes in a space-separated class attribute. The
			// first known class is copied into a new Style, and each later known class is merged
			// over it through ApplyToInnerStyleForOuterStyle, so for "a b" a font size set in b
			// overrides the one from a.
			String[] names = cssClassStr.Split(' ', ' ');
			int length = names.Length;

			Style multiNameStyle = null;
			for (int i = 0; i < length; i++)
			{
				string name = names[i].Trim();
				if (_styleMap.Contains(name))
				{
					int xfIndex = (int)_styleMap[name];
					Style preStyle = _worksheets.StylePool.GetRefStyle(xfIndex);
					if (multiNameStyle == null)
					{
						multiNameStyle = new Style(_worksheets);
						multiNameStyle.InnerCopy(preStyle, null);
					}
					else
					{
						ApplyToInnerStyleForOuterStyle(multiNameStyle, preStyle);
					}
				}
			}
			// Unknown names are skipped; with no known class the result is the default index 15,
			// otherwise the combined style's index from FindXFIndex.
			return multiNameStyle == null ? 15 : _worksheets.StylePool.FindXFIndex(multiNameStyle);
		}

		internal Style GetParentMultiNameStyle(HtmlNodeData nodeData)
		{
			// Finds a descendant-selector style for this element name and caches it on the
			// parent's MultiNameStyle, keyed by element name, so later lookups for the same name
			// under that parent reuse the first hit.
			if (nodeData.Parent != null && nodeData.Parent._MultiNameStyle != null && nodeData.Parent._MultiNameStyle.ContainsKey(nodeData._name))
			{
				return (Style)nodeData.Parent._MultiNameStyle[nodeData._name];
			}
			else
			{
				// Name + Class
				HtmlNodeData n = nodeData.Parent;
				// The first pass looks for an ancestor with a class and a key
				// "ancestorName.class%name", e.g. a td under a div with class x looks up
				// "div.x%td". A hit also merges that selector's HtmlStyle into the ancestor's
				// HtmlStyle. The whole class attribute is used, so a multi-class ancestor matches
				// only a key with that exact text.
				while (n != null)
				{
					if (!string.IsNullOrEmpty(n._class))
					{
						String cssName = n._name + "." + n._class + "%" + nodeData._name;
						Style ret = GetRefCssStyle(cssName);
						if (ret != null)
						{
							if (!nodeData.Parent.MultiNameStyle.ContainsKey(nodeData._name))
							{
								nodeData.Parent.MultiNameStyle.Add(nodeData._name, ret);
							}

							SetHtmlStyleByClsName(n, cssName, _htmlStyleMap);

							return ret;
						}
					}
					n = n.Parent;
				}

				// Name 
				n = nodeData.Parent;
				// The second pass ignores classes and tries "ancestorName%name" from the parent
				// upward, so the nearest ancestor with a key wins. The method returns null if
				// neither pass finds one.
				while (n != null)
				{
					String cssName = n._name + "%" + nodeData._name;
					Style ret = GetRefCssStyle(cssName);
					if (ret != null)
					{
						if (!nodeData.Parent.MultiNameStyle.ContainsKey(nodeData._name))
						{
							nodeData.Parent.MultiNameStyle.Add(nodeData._name, ret);
						}
						return ret;
					}
					n = n.Parent;
				}
			}
			return null;
		}

		internal int HandIdElementNestedStyle(string tableId, string tag)
		{
			// Finds the style for tag inside the element with id tableId through the key
			// "#id%tag", and an exact entry wins. Otherwise the first key ending with it, such as
			// "table#t1%td" for "#t1%td", is reused and stored under the exact key so the next
			// call hits directly. Hashtable order decides which key is first when several match,
			// and 15 is returned when none does.
			ICollection keys = _styleMap.Keys;
			IEnumerator iter = keys.GetEnumerator();
			string cssname = "#" + tableId + "%" + tag;

			if (_styleMap[cssname] != null)
			{
				return (int)_styleMap[cssname];
			}
			int xfIndex = 15;
			while (iter.MoveNext())
			{
				string key = (string)iter.Current;
				if (key.EndsWith(cssname))
				{
					xfIndex = (int)_styleMap[key];
					// The break right after Add is needed because a Hashtable enumerator cannot
					// continue once the table has been changed.
					_styleMap.Add(cssname, xfIndex);
					break;
				}
			}
			return xfIndex;
		}

		//对style的结构计算
		// 例如：当前类为 .border_hit_text .border_hit td
		internal bool CopyParentStyle(Style style, HtmlNodeData node)
		{
			// Fills properties of style from descendant-selector styles tied to the nearest
			// ancestor that has a class, and returns true if either copy returned true. A node
			// without a class returns false at once.
			if (node == null || string.IsNullOrEmpty(node._class)) return false;
			bool isDiff = false;
			string clz = node._class;
			string[] clzs = clz.Split(' ', ' ');

			//从后面找一个同时,需要合并的样式
			int baseClsPos = 0;
			// baseClsPos becomes the index of the node's last class that is found in _styleMap, or
			// stays 0 when none is found.
			for (int pos = clzs.Length - 1; pos >= 0; pos--)
			{
				if (_styleMap.Contains(clzs[pos]))
				{
					baseClsPos = pos;
					break;
				}
			}

			HtmlNodeData pnode = node.Parent;
			//如果父节点是有后代样式的话，查看后代样式是否同样适用于当前节点，同时保证后代样式的优先级级大于自己的样式

			//得到最近的类
			string parentClass = null;
			// Finds the nearest ancestor with any class; only the first name of that class is used
			// below.
			while (pnode != null)
			{
				if (pnode._class != null)
				{
					parentClass = pnode._class;
					break;
				}

				pnode = pnode.Parent;
			}

			pnode = node.Parent;
			if (parentClass != null)
			{
				//得到父元素的class,按需处理：比如.border_hit_text
				parentClass = parentClass.Split(' ', ' ')[0];

				//得到父元素的配置所在的位置
				while (pnode != null)
				{
					// From the parent upward, the first key "parentClass%ancestorName" found
					// supplies a style through CopyNotSet, and its HtmlStyle is merged into that
					// ancestor's HtmlStyle.
					string key = parentClass + "%" + pnode._name;
					if (_styleMap.ContainsKey(key))
					{
						//设置节点的类样式的相关属性
						int styleIndex = ((int)_styleMap[key]);

						Style s = _worksheets.StylePool.GetRefStyle(styleIndex);

						if (s != null)
						{
							isDiff = style.CopyNotSet(s, null);
						}

						//设置该节点类样式相关的CSS变量内容
						SetHtmlStyleByClsName(pnode, key, _htmlStyleMap);
						break;
					}

					pnode = pnode.Parent;
				}

				// The second key uses the class just before baseClsPos, with 0 treated as 1. For
				// classes "a b" with both mapped, baseClsPos is 1 and the key is parentClass%a;
				// with only a mapped, baseClsPos 0 becomes 1 and the key is also parentClass%a.
				if (baseClsPos == 0)
				{
					baseClsPos = 1;
				}
				//捆绑style，例如： table-pad,在可枚举的计算过程中，确保class selector+..的优先级是最大的
				string key0 = parentClass + "%" + clzs[baseClsPos - 1];
				if (_styleMap.ContainsKey(key0))
				{
					int styleIndex = ((int)_styleMap[key0]);
					Style s = _worksheets.StylePool.GetRefStyle(styleIndex);
					if (s != null)
					{
						//获取相关元素本地设置的样式，设置的样式会覆盖前面优先级的样式
						bool copyed = style.CopyNotSet(s, null);
						isDiff |= copyed;
					}

					//设置该节点类样式相关的CSS变量内容
					SetHtmlStyleByClsName(node, key0, _htmlStyleMap);
				}
			}

			return isDiff;
		}

		internal Style GetRefCssStyle(string cssClassStr)
		{
			// A null key, or a key missing from _styleMap, gives null; otherwise the pooled style
			// at the stored index is fetched through the worksheets.
			if (cssClassStr != null)
			{
				if (_styleMap.ContainsKey(cssClassStr))
				{
					int xfIndex = (int)_styleMap[cssClassStr];
					return _worksheets.GetRefStyle(xfIndex);
				}
			}
			return null;
		}




		/**
		 * @param nodeData
		 * @return XfIndex
		 */
		internal int GetClassStyleXfIndex(HtmlNodeData nodeData)
		{
			// Tries the whole class attribute first, then "name.class" such as "td.x"; with no
			// class or no match it returns 15.
			String cs0 = nodeData._class;
			int xfIndex = 15; //default
			if (cs0 != null)
			{
				if (_styleMap.ContainsKey(cs0))
				{
					xfIndex = ((int)_styleMap[cs0]);
				}
				else
				{
					String key = nodeData._name + "." + cs0;
					if (_styleMap.ContainsKey(key))
					{
						xfIndex = ((int)_styleMap[key]);
					}
				}
			}
			return xfIndex;
		}

		/**
		  * 根据是否有样式类名，得到相关的变量
		  */
		internal HtmlStyle GetHtmlStyle(HtmlNodeData preNode)
		{
			return GetHtmlStyle(preNode, _htmlStyleMap);
		}

		internal static HtmlStyle GetHtmlStyle(HtmlNodeData preNode, Hashtable htmlStyleMap)
		{
			// The first pass climbs only while nodes carry a class and returns the HtmlStyle keyed
			// by the first whole class attribute found; it stops at the first node without a
			// class.
			HtmlNodeData n = preNode;
			HtmlStyle hstyle = null;
			while (n != null && n._class != null)
			{


				if (htmlStyleMap.ContainsKey(n._class))
				{

					return (HtmlStyle)htmlStyleMap[n._class];
				}

				n = n.Parent;
			}

			string clzs = null;
			string nodeClzs = null;
			n = preNode;
			// If any ancestor has a class, nodeClzs ends up as the class of the outermost classed
			// node at or below body, reduced to its first name. The climb stops at body, compared
			// case-insensitively.
			while (n != null)
			{
				if (n._class != null)
				{
					clzs = n._class;
					break;
				}
				n = n.Parent;
			}


			if (clzs != null)
			{
				n = preNode;
				while (n != null)
				{
					if (n._class != null)
					{
						nodeClzs = n._class;
					}
					if (String.Compare(n._name, "body", true) == 0)
					{
						break;
					}
					n = n.Parent;
				}
				if (nodeClzs != null)
				{
					nodeClzs = nodeClzs.Split(' ', ' ')[0];
				}
			}
			// Each classed node from preNode upward is then tried as "outer%class", and finally
			// the outer class alone. For body > div.wrap > span > td.c, the first pass stops at
			// span, and the keys tried are "wrap%c", "wrap%wrap" and then "wrap".
			n = preNode;
			if (nodeClzs != null)
			{
				while (n != null)
				{
					if (n._class != null && htmlStyleMap.ContainsKey(nodeClzs + "%" + n._class))
					{
						hstyle = (HtmlStyle)htmlStyleMap[nodeClzs + "%" + n._class];
						return hstyle;
					}
					n = n.Parent;
				}

				if (htmlStyleMap.ContainsKey(nodeClzs))
				{
					return (HtmlStyle)htmlStyleMap[nodeClzs];
				}
			}

			return null;
		}

		internal static void ApplyToInnerStyleForOuterStyle(Style outerStyle, Style innerStyle)
		{
			// Copies into outerStyle each property that innerStyle marks as modified and leaves
			// the rest of outerStyle as it was; HandMultiClassNames uses this so that later
			// classes win.
			if (innerStyle == null) return;
			// Font Related

			//Process the font information.
			if (innerStyle.IsModified(StyleModifyFlag.Font))
			{
				//Inherit the font name
				if (innerStyle.IsModified(StyleModifyFlag.FontName))
				{
					outerStyle.Font.SetInternalName(innerStyle.Font.Name, true, innerStyle.Font.SchemeType);
				}

				//Inherit the font size
				if (innerStyle.IsModified(StyleModifyFlag.FontSize))
				{
					outerStyle.Font.Size = innerStyle.Font.Size;
				}

				//Inherit the font color
				if (innerStyle.IsModified(StyleModifyFlag.FontColor))
				{
					outerStyle.Font.InnerCopyColor(innerStyle.Font);
					outerStyle.SetModified(StyleModifyFlag.FontColor);
				}

				//Inherit the font italic
				if (innerStyle.IsModified(StyleModifyFlag.FontItalic))
				{
					outerStyle.Font.IsItalic = innerStyle.Font.IsItalic;
				}

				//Inherit the font weight
				if (innerStyle.IsModified(StyleModifyFlag.FontWeight))
				{
					outerStyle.Font.IsBold = innerStyle.Font.IsBold;
				}

				//Inherit the font underline
				if (innerStyle.IsModified(StyleModifyFlag.FontUnderline))
				{
					outerStyle.Font.Underline = innerStyle.Font.Underline;
				}

				//Inherit the font script
				if (innerStyle.IsModified(StyleModifyFlag.FontScript))
				{
					outerStyle.Font.BaseLine = innerStyle.Font.BaseLine;
				}

				//Inherit the font strike
				if (innerStyle.IsModified(StyleModifyFlag.FontStrike))
				{
					outerStyle.Font.IsStrikeout = innerStyle.Font.IsStrikeout;
				}
			}

			// Borders

			//Inherit the borders.
			if (innerStyle.IsModified(StyleModifyFlag.Borders))
			{
				//Inherit the left border
				if (innerStyle.IsModified(StyleModifyFlag.LeftBorder))
				{
					// Only visible borders are copied, so a side whose line style is None in
					// innerStyle keeps outerStyle's border.
					if (innerStyle.Borders[BorderType.LeftBorder].LineStyle != CellBorderType.None)
					{
						outerStyle.Borders[BorderType.LeftBorder].Copy(innerStyle.Borders[BorderType.LeftBorder]);
						outerStyle.SetModified(StyleModifyFlag.LeftBorder);
					}
				}

				//Inherit the right border
				if (innerStyle.IsModified(StyleModifyFlag.RightBorder)
					&& innerStyle.Borders[BorderType.RightBorder].LineStyle != CellBorderType.None)
				{
					outerStyle.Borders[BorderType.RightBorder].Copy(innerStyle.Borders[BorderType.RightBorder]);
					outerStyle.SetModified(StyleModifyFlag.RightBorder);
				}

				//Inherit the top border
				if (innerStyle.IsModified(StyleModifyFlag.TopBorder)
					&& innerStyle.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None)
				{
					outerStyle.Borders[BorderType.TopBorder].Copy(innerStyle.Borders[BorderType.TopBorder]);
					outerStyle.SetModified(StyleModifyFlag.TopBorder);
				}

				//Inherit the bottom border
				if (innerStyle.IsModified(StyleModifyFlag.BottomBorder)
					&& innerStyle.Borders[BorderType.BottomBorder].LineStyle != CellBorderType.None)
				{
					outerStyle.Borders[BorderType.BottomBorder].Copy(innerStyle.Borders[BorderType.BottomBorder]);
					outerStyle.SetModified(StyleModifyFlag.BottomBorder);
				}

				//Inherit the diagonal-up border
				if (innerStyle.IsModified(StyleModifyFlag.DiagonalUpBorder)
					&& innerStyle.Borders[BorderType.DiagonalUp].LineStyle != CellBorderType.None)
				{
					outerStyle.Borders[BorderType.DiagonalUp].Copy(innerStyle.Borders[BorderType.DiagonalUp]);
					outerStyle.SetModified(StyleModifyFlag.DiagonalUpBorder);
				}

				//Inherit the diagonal-down border
				if (innerStyle.IsModified(StyleModifyFlag.DiagonalDownBorder)
					&& innerStyle.Borders[BorderType.DiagonalDown].LineStyle != CellBorderType.None)
				{
					outerStyle.Borders[BorderType.DiagonalDown].Copy(innerStyle.Borders[BorderType.DiagonalDown]);
					outerStyle.SetModified(StyleModifyFlag.DiagonalDownBorder);
				}
			}

			// Cell shading

			//Inherit the cell shading
			if (innerStyle.IsModified(StyleModifyFlag.CellShading))
			{
				//First of all, reset to false.
				if (outerStyle.IsGradient)
				{
					outerStyle.IsGradient = false;
				}

				//Inherit the pattern.
				if (innerStyle.IsModified(StyleModifyFlag.Pattern))
				{
					outerStyle.Pattern = innerStyle.Pattern;
				}

				//Inherit the foreground color
				if (innerStyle.IsModified(StyleModifyFlag.ForegroundColor))
				{
					outerStyle.ForeInternalColor.InnerCopy(innerStyle.ForeInternalColor);
					outerStyle.SetModified(StyleModifyFlag.ForegroundColor);

					// A copied foreground color with no fill yet, and no background color from
					// innerStyle, switches outerStyle to a solid fill.
					if (outerStyle.Pattern == BackgroundType.None && !innerStyle.IsModified(StyleModifyFlag.BackgroundColor))
						outerStyle.Pattern = BackgroundType.Solid;
				}

				//Inherit the background color
				if (innerStyle.IsModified(StyleModifyFlag.BackgroundColor))
				{
					// For no fill or a solid fill, an empty inner background color clears the fill
					// and any other color makes it solid. Other patterns keep their pattern and
					// only take the color.
					if (outerStyle.Pattern == BackgroundType.None
						|| outerStyle.Pattern == BackgroundType.Solid)
					{
						outerStyle.IsGradient = false;
						if (innerStyle.BackgroundColor.IsEmpty)
						{
							outerStyle.Pattern = BackgroundType.None;
						}
						else
						{
							outerStyle.Pattern = BackgroundType.Solid;
						}

						outerStyle.BackgroundInternalColor.InnerCopy(innerStyle.BackgroundInternalColor);
						outerStyle.SetModified(StyleModifyFlag.BackgroundColor);

					}
					else
					{
						outerStyle.BackgroundInternalColor.InnerCopy(innerStyle.BackgroundInternalColor);
						outerStyle.SetModified(StyleModifyFlag.BackgroundColor);

					}
				}
			}

			//Gradient fill
			if (innerStyle.IsGradient)
			{
				// A gradient on innerStyle is copied along with both its colors, overriding colors
				// set by the shading step.
				outerStyle.IsGradient = true;
				outerStyle.Variant = innerStyle.Variant;
				outerStyle.GradientStyleType = innerStyle.GradientStyleType;
				outerStyle.ForegroundColor = innerStyle.ForegroundColor;
				outerStyle.SetModified(StyleModifyFlag.ForegroundColor);
				outerStyle.BackgroundColor = innerStyle.BackgroundColor;
				outerStyle.SetModified(StyleModifyFlag.BackgroundColor);

			}

			// Others

			//Inherit the horizontal alignment.
			if (innerStyle.IsModified(StyleModifyFlag.HorizontalAlignment))
			{
				outerStyle.HorizontalAlignment = innerStyle.HorizontalAlignment;
			}

			//Inherit the vertical alignment.
			if (innerStyle.IsModified(StyleModifyFlag.VerticalAlignment))
			{
				outerStyle.VerticalAlignment = innerStyle.VerticalAlignment;
			}

			//Inherit the rotation angle.
			if (innerStyle.IsModified(StyleModifyFlag.Rotation))
			{
				outerStyle.RotationAngle = innerStyle.RotationAngle;
			}

			//Inherit the indentlevel.
			if (innerStyle.IsModified(StyleModifyFlag.Indent))
			{
				// A zero indent does not clear an outer indent.
				if (innerStyle.IndentLevel != 0)
				{
					outerStyle.IndentLevel = innerStyle.IndentLevel;
				}
			}

			if (innerStyle.IsModified(StyleModifyFlag.NumberFormat))
			{
				// The custom format text and the number format id are copied together.
				outerStyle.InnerCustom = innerStyle.InnerCustom;
				outerStyle.SetInternalNumber(innerStyle.Number);
			}

			if (innerStyle.IsModified(StyleModifyFlag.WrapText))
			{
				outerStyle.IsTextWrapped = innerStyle.IsTextWrapped;
			}

			if (innerStyle.IsModified(StyleModifyFlag.ShrinkToFit))
			{
				outerStyle.ShrinkToFit = innerStyle.ShrinkToFit;
			}

			if (innerStyle.IsModified(StyleModifyFlag.TextDirection))
			{
				outerStyle.TextDirection = innerStyle.TextDirection;
			}
		}

		// for var apply rule 
		internal static void ApplyToInnerStyleForOuterStyle(HtmlStyle outerStyle, HtmlStyle innerStyle)
		{
			if (innerStyle == null)
			{
				return;
			}
			// Merges var data from innerStyle into outerStyle. These four plain fields are copied
			// even when innerStyle's value is null, and both maps are merged with innerStyle's
			// entries winning.
			outerStyle._fontRgba = innerStyle._fontRgba;
			outerStyle.Display = innerStyle.Display;
			outerStyle.textDecoration = innerStyle.textDecoration;
			outerStyle.textTransform = innerStyle.textTransform;

			if (innerStyle._varValuesMap != null)
			{
				// A missing outer map becomes a shallow copy, so later key changes on outerStyle
				// do not alter innerStyle's map.
				if (outerStyle._varValuesMap == null)
					outerStyle.VarValuesMap = (Hashtable)innerStyle._varValuesMap.Clone();
				else
					MergeHashtable(outerStyle._varValuesMap, innerStyle._varValuesMap);
			}

			if (innerStyle._varDefMap != null)
			{
				if (outerStyle._varDefMap == null)
					outerStyle._varDefMap = (Hashtable)innerStyle._varDefMap.Clone();
				else
					MergeHashtable(outerStyle.VarDefMap, innerStyle.VarDefMap);
			}
		}

		internal static void MergeHashtable(Hashtable t1, Hashtable t2)
		{
			// Copies every entry of t2 into t1, overwriting equal keys; the foreach cast requires
			// the keys to be strings.
			foreach (string key in t2.Keys)
			{
				if (t1.ContainsKey(key))
				{
					t1[key] = t2[key];
				}
				else
				{
					t1.Add(key, t2[key]);
				}
			}
		}

		internal static void SetHtmlStyleByClsName(HtmlNodeData nodeData, string key, Hashtable htmlStyleMap)
		{
			// A missing key gives null, which ApplyToInnerStyleForOuterStyle ignores, so an
			// unknown selector changes nothing.
			HtmlStyle hs = (HtmlStyle)htmlStyleMap[key];
			ApplyToInnerStyleForOuterStyle(nodeData.HtmlStyle, hs);
		}
	}
}
