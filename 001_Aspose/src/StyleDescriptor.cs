/*
 * Builds the per-style data for an ODS export: an identifier, the name of a parent style it refers
 * to, font data, a number-format prefix, and flags for which property groups to write. ApplyIndex
 * runs InitNameAndClass before InitObjectType because the first sets styleOld, which the second
 * compares against. Named styles keep their sanitized name, with "Normal" becoming "Default".
 * Unnamed styles get "s" plus their index and point to the style found through StyleModifyFlag.
 * SetIndexName is a second path that names by index, points to "Default" and never takes the
 * default-style branch.
 */
using System;
using System.Text;
using Aspose.Cells;

//
// 摘要:
//     Represents the specified cell style.

internal sealed class StyleDescriptor
{
	//
	// 摘要:
	//     数字格式前缀
	internal string prefix;
	
	//
	// 摘要:
	//     字体信息
	internal FontWrapper FontInfo;
	
	//
	// 摘要:
	//     格式id串
	private string formatID;
	
	//
	// 摘要:
	//     引用样式名
	private string styleName;
	
	//
	// 摘要:
	//     链接名
	private string linkName;
	
	//
	// 摘要:
	//     Style类
	[FieldFlag]
	internal Style Style;
	
	//
	// 摘要:
	//     是否应用边框
	internal bool bBorder;
	
	//
	// 摘要:
	//     是否应用数值格式化
	internal bool bNumber;
	
	//
	// 摘要:
	//     是否应用对齐
	internal bool bAlignment;
	
	//
	// 摘要:
	//     是否应用保护
	internal bool bProtection;
	
	//
	// 摘要:
	//     是否应用图及颜色
	internal bool bFill;
	/// <summary>
	/// Parent style found through StyleModifyFlag; while it is null, InitObjectType makes no parent
	/// comparisons.
	/// </summary>
	[FieldFlag]
	private Style styleOld;
	
	//
	// 摘要:
	//     外部样式formatConditions
	[FieldFlag]
	internal FormatConditionCollection formatConditions;

	//
	// 摘要:
	//     构造
	internal StyleDescriptor(Style c)
	{
		Style = c;
		styleOld = null;
	}
	
	//
	// 摘要:
	//     处理名称
	//
	// 参数:
	//   IsStyle:
	//     IsStyle
	//
	//   cellname:
	//     cellname
	internal static string SanitizeName(bool isStyle, string cellname)
	{
		// Only sheet export rewrites names; otherwise the text is returned unchanged.
		if (!isStyle)
		{
			return cellname;
		}

		StringBuilder stringBuilder = new StringBuilder();
		foreach (char c in cellname.ToCharArray())
		{
			// Each character other than a letter, digit, '-', '.' or '_' becomes '_', so "Good
			// Bad%" becomes "Good_Bad_".
			if (char.IsLetterOrDigit(c))
			{
				stringBuilder.Append(c);
			}
			else if (c == '-' || c == '.' || c == '_')
			{
				stringBuilder.Append(c);
			}
			else
			{
				stringBuilder.Append('_');
			}
		}
		return stringBuilder.ToString();
	}
	
	//
	// 摘要:
	//     init formatid and reference style name
	//
	// 参数:
	//   s:
	//     style object
	//
	//   index:
	//     style index
	//
	// 返回结果:
	//     whether the style is the default style
	private bool InitNameAndClass(Style s, int index, OdsExportContext wbc)
	{
		bool result = false;
		if (s.Name != null)
		{
			 formatID = SanitizeName(wbc.isExportSheet, s.Name);
			// "Normal" has only letters and passes sanitizing unchanged; true marks the default
			// style for InitObjectType.
			if (formatID == "Normal")
			{
				formatID = "Default";
				result = true;
			}
		}
		else
		{
			formatID = "s" + ConversionHelper.FormatInt(index);
			// The bounds check guards the XFs lookup; a negative or too-large flag leaves styleOld
			// null and no reference name set.
			if (s.StyleModifyFlag >= 0 && s.StyleModifyFlag >= 0 && s.StyleModifyFlag < s.ParentStyleCollection.XFs.Count)
			{
				styleOld = s.ParentStyleCollection.XFs[s.StyleModifyFlag];
				if (styleOld.Name == "Normal")
				{
					SetReferenceName("Default");
				}
				else
				{
					SetReferenceName(SanitizeName(wbc.isExportSheet, styleOld.Name));
				}
			}
		}

		return result;
	}
	
	//
	// 摘要:
	//     init font, number format prefix and applied flags
	private void InitObjectType(Style s, bool cellNotModified)
	{
		// Used as the baseline when the parent style has not applied a group itself.
		Style style = s.ParentStyleCollection.Workbook.StandardStyle;
		if (s.IsFontApplied)
		{
			FontInfo = new FontWrapper(s.Font);
		}
		else if (styleOld != null && s.GetFontIfExists() != null)
		{
			Font stdFont = styleOld.IsFontApplied ? styleOld.Font : s.ParentStyleCollection.Workbook.DefaultFont;
			// An inherited font is kept only if its color index is non-zero and it differs from
			// the parent's font, or from the workbook default font.
			if (!s.Font.ColorIndex.Equals(0) && !s.Font.EqualsFontWithSimilarBackground(stdFont, s.ParentStyleCollection.DefaultFontColorIndex, s.ParentStyleCollection.DefaultFontColorIndex))
			{
				FontInfo = new FontWrapper(s.Font);
			}
		}
		
		Style = s;
		// The prefix stays null unless the format is applied here or its index differs from the
		// parent's Number.
		s.GetNumberFormat(out var idx, out var na);
		if (s.IsNumberFormatApplied)
		{
			prefix = "nf" + NumberFormatter.ToCssString(idx);
		}
		else if (styleOld != null && idx != styleOld.Number)
		{
			prefix = "nf" + NumberFormatter.ToCssString(idx);
		}
		// For the default style every group except numbers is written, and no comparison is made.
		if (cellNotModified)
		{
			bAlignment = true;
			bBorder = true;
			bProtection = true;
			bFill = true;
			return;
		}
		// Each group is first taken from its applied flag; if that is false and a parent exists,
		// the style is compared to the parent when the parent applied the group, else to the
		// standard style.
		bool num = bAlignment = Style.IsAlignmentApplied;
		if (!num && styleOld != null)
		{
			Style style2;
			if (styleOld.IsAlignmentApplied)
			{
				style2 = styleOld;
			}
			else
			{
				Style style3 = style;
				style2 = style3;
			}
			Style cs = style2;
			if (s.HorizontalAlignment != cs.HorizontalAlignment || s.IndentLevel != cs.IndentLevel || s.VerticalAlignment != cs.VerticalAlignment || s.IsTextWrapped != cs.IsTextWrapped || s.ShrinkToFit != cs.ShrinkToFit || s.RotationAngle != cs.RotationAngle || s.TextDirection != cs.TextDirection)
			{
				bAlignment = true;
			}
		}
		num = bBorder = Style.IsBorderApplied;
		// Borders count only when the parent applied none and this style has some.
		if (!num && styleOld != null && !styleOld.IsBorderApplied && s.HasBorders)
		{
			bBorder = true;
		}
		num = bProtection = Style.IsProtectionApplied;
		if (!num && styleOld != null)
		{
			Style style4;
			if (styleOld.IsProtectionApplied)
			{
				style4 = styleOld;
			}
			else
			{
				Style style3 = style;
				style4 = style3;
			}
			Style cs2 = style4;
			if (s.IsLocked != cs2.IsLocked || s.IsFormulaHidden != cs2.IsFormulaHidden)
			{
				bProtection = true;
			}
		}
		num = bFill = Style.IsFillApplied;
		// With no parent, the fill flag is simply the applied flag.
		if (num || styleOld == null)
		{
			return;
		}

		Style style5;
		if (styleOld.IsFillApplied)
		{
			style5 = styleOld;
		}
		else
		{
			Style style3 = style;
			style5 = style3;
		}
		Style cs3 = style5;
		// Only the pattern is compared, not colors.
		if (s.Pattern != cs3.Pattern)
		{
			bFill = true;
		}
	}
	
	//
	// 摘要:
	//     init the StyleDescriptor
	//
	// 参数:
	//   index:
	//     Style index
	//
	//   wbc:
	//     OdsExportContext
	internal void ApplyIndex(int index, OdsExportContext wbc)
	{
		Style style = Style;
		bool cellNotModified = InitNameAndClass(style, index, wbc);
		InitObjectType(style, cellNotModified);
	}
	
	//
	// 摘要:
	//     set the name from the index and init the flags
	internal void SetIndexName(int index)
	{
		// Unlike ApplyIndex, this path sets bNumber and always points to "Default".
		formatID = "s" + NumberFormatter.ToCssString(index);
		styleName = "Default";
		bNumber = true;
		InitObjectType(Style, false);
	}

	//
	// 摘要:
	//     get object id
	internal string GetName()
	{
		return formatID;
	}
	
	//
	// 摘要:
	//     set object id
	internal void SetName(string Value)
	{
		formatID = Value;
	}
	
	//
	// 摘要:
	//     引用样式名
	internal string GetReferenceName()
	{
		return styleName;
	}
	
	//
	// 摘要:
	//     引用样式名
	internal void SetReferenceName(string Value)
	{
		styleName = Value;
	}
	
	//
	// 摘要:
	//     链接名
	internal string GetLinkName()
	{
		return linkName;
	}
	
	//
	// 摘要:
	//     链接名
	internal void SetLinkName(string Value)
	{
		linkName = Value;
	}
	
	//
	// 摘要:
	//     同名判断
	internal bool MatchesName(Style c)
	{
		// The comparison is case-sensitive against the unsanitized name, and a null formatID never
		// matches.
		if (formatID != null && formatID.Equals(c.Name))
		{
			return true;
		}
		return false;
	}

	//
	// 摘要:
	//     空样式
	internal Style GetEmptyStyle()
	{
		return null;
	}
}
