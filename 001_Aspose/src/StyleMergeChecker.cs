/*
 * Decides whether two neighbouring cell styles look alike enough to be merged, testing horizontal
 * alignment, shading and borders separately. The constructor puts the default style in place of a
 * missing previous or next style. Each check then falls back to the default style wherever a
 * source style has not applied that property. Set useBaseBorders before calling the border methods
 * to make them read each source style's own borders.
 */
using System;

using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;

/// <summary>
/// Checks whether the alignment, shading and borders of two adjacent cell styles allow them to be merged.
/// </summary>
internal sealed class StyleMergeChecker
{
    internal StyleMergeChecker(Style defaultStyle, Style previousStyle, Style nextStyle)
    {
        this.srcStyle1 = previousStyle == null ? defaultStyle : previousStyle;
        this.srcStyle2 = nextStyle == null ? defaultStyle : nextStyle;
        this.defaultStyle = defaultStyle;
    }

    /// <summary>
    /// When true, IsBorderCompatible and GetRightBorderForStyle use the source styles' own borders
    /// even if IsBorderApplied is false.
    /// </summary>
    internal bool useBaseBorders = false;

    private Style srcStyle1, srcStyle2, defaultStyle;

    /// <summary>
    /// Only the first style's alignment can reject a merge, apart from the CenterAcross rule. For
    /// example, Left then Right passes, but Right then Left fails.
    /// </summary>
    internal bool IsAlignmentCompatible()
    {
        TextAlignmentType t1 = this.srcStyle1.IsAlignmentApplied ? this.srcStyle1.HorizontalAlignment : this.defaultStyle.HorizontalAlignment;
        TextAlignmentType t2 = srcStyle2.IsAlignmentApplied ? srcStyle2.HorizontalAlignment : this.defaultStyle.HorizontalAlignment;
        if (t1 == TextAlignmentType.CenterAcross && t2 != TextAlignmentType.CenterAcross)
        {
            return false;
        }
        if (t1 == TextAlignmentType.Right || t1 == TextAlignmentType.Center)
        {
            return false;
        }

        return true;
    }

    internal bool IsShadingCompatible()
    {
        bool isShading1 = this.srcStyle1.IsModified(StyleModifyFlag.CellShading);
        bool isShading2 = this.srcStyle2.IsModified(StyleModifyFlag.CellShading);
        // Neither style has its own shading, so both show the default and match.
        if (!isShading1 && !isShading2)
        {
            return true;
        }
        // A style without its own shading is compared through the default style; the pattern and
        // both colours must then be equal.
        Style s1 = isShading1 ? this.srcStyle1 : this.defaultStyle;
        Style s2 = isShading2 ? srcStyle2 : this.defaultStyle;
        if (s1.Pattern == s2.Pattern && s1.BackgroundColor.Equals(s2.BackgroundColor) && s1.ForegroundColor.Equals(s2.ForegroundColor))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares one edge of two styles directly, so unlike AreBordersCompatible it does not treat a
    /// None line style as absent.
    /// </summary>
    internal bool IsBorderTypeCompatible(Style style1, Style style2, BorderType borderType)
    {
        return style1.Borders[borderType].LineStyle == style2.Borders[borderType].LineStyle
        && style1.Borders[borderType].Color.Equals(style2.Borders[borderType].Color);
    }

    internal bool AreBordersCompatible(BorderCollection bc1, BorderCollection bc2, BorderType borderType)
    {
        Border v1 = GetAppliedBorder(bc1, borderType);
        Border v2 = GetAppliedBorder(bc2, borderType);
        if (v1 == null)
        {
            return v2 == null;
        }
        if (v2 == null)
        {
            return false;
        }
        return v1.LineStyle == v2.LineStyle
        && v1.Color.Equals(v2.Color);
    }

    /// <summary>
    /// Returns null for a missing collection or a None line style, so absent and invisible borders
    /// compare as equal.
    /// </summary>
    internal Border GetAppliedBorder(BorderCollection bc1, BorderType borderType)
    {
        if (bc1 == null)
        {
            return null;
        }
        Border v = bc1[borderType];
        if (v.LineStyle != CellBorderType.None)
        {
            return v;
        }
        return null;
    }

    internal bool IsBorderCompatible()
    {
        // bc1 is null only when useBaseBorders is false and neither the first style nor the
        // default has applied borders.
        BorderCollection bc1 = (this.srcStyle1.IsBorderApplied || useBaseBorders) ? this.srcStyle1.BorderCollection : (this.defaultStyle.IsBorderApplied ? this.defaultStyle.BorderCollection : null);
        BorderCollection bc2 = (this.srcStyle2.IsBorderApplied || useBaseBorders) ? this.srcStyle2.BorderCollection : (this.defaultStyle.IsBorderApplied ? this.defaultStyle.BorderCollection : null);

        if (bc1 == null && bc2 == null)
        {
            return true;
        }
        // Any visible border on the shared edge, the first style's right or the second style's
        // left, blocks the merge.
        if (GetAppliedBorder(bc1, BorderType.RightBorder) != null || GetAppliedBorder(bc2, BorderType.LeftBorder) != null)
        {
            return false;
        }            
        // The top and bottom borders must each be absent on both styles or have the same line
        // style and colour.
        if (!AreBordersCompatible(bc1, bc2, BorderType.TopBorder))
        {
            return false;
        }
        if (!AreBordersCompatible(bc1, bc2, BorderType.BottomBorder))
        {
            return false;
        }
        return true;
    }

    internal Border GetRightBorderForStyle()
    {
        // The default style stands in when the second style has no applied borders, unless
        // useBaseBorders overrides this below. The method returns the right border only if it is
        // visible, otherwise null.
        Style srcStyle = (this.srcStyle2.IsBorderApplied) ? this.srcStyle2 : this.defaultStyle;
        if (useBaseBorders) srcStyle = this.srcStyle2;
        if (srcStyle.BorderCollection != null)
        {
            Border top = srcStyle.Borders[BorderType.RightBorder];
            if (top.LineStyle != CellBorderType.None)
            {
                return top;
            }
        }
        return null;
    }
}
