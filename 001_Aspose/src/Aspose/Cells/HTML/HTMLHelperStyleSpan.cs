/*
 * Decides whether text in a left cell can be appended into (spread over) the right cell next to it
 * when a sheet is written as HTML. The two neighbouring styles are compared under three separate
 * tests: horizontal alignment, shading, and borders. Each side falls back to the default style for
 * any part it does not apply itself. IsAutoFilter is a flag set by the caller that changes how
 * borders are picked, so it must be set before IsBorderPass or GetRightestBorder is called.
 */
using Aspose.Cells;

namespace Aspose.Cells.HTML
{
    /// <summary>
    /// Helper class is used to detect the style is able to be appended.
    /// </summary>
    internal class HTMLHelperStyleSpan
    {
        /// <summary>
        /// Left and right cell styles; the constructor replaces a missing one with the default
        /// style, so the tests below read them without null checks.
        /// </summary>
        Style _lStyle = null;
        Style _rStyle = null;
        Style _dftStyle = null;
        /// <summary>
        /// When true, the border tests use the left or right style's own borders even if that style
        /// reports no applied border, instead of falling back to the default style.
        /// </summary>
        internal bool IsAutoFilter = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        internal HTMLHelperStyleSpan(Style dftStyle, Style leftStyle, Style rightStyle)
        {
            _lStyle = leftStyle == null ? dftStyle : leftStyle;
            _rStyle = rightStyle == null ? dftStyle : rightStyle;
            _dftStyle = dftStyle;
        }

        /// <summary>
        /// Identify if two styles are able to be appended according to horizonal alignment.
        /// </summary>
        internal bool IsAlignPass()
        {
            // Each side takes its own alignment only if it applies one, otherwise the default
            // style's alignment.
            TextAlignmentType thisAlignment = _lStyle.IsAlignmentApplied ? _lStyle.HorizontalAlignment : _dftStyle.HorizontalAlignment;
            TextAlignmentType nextAlignment = _rStyle.IsAlignmentApplied ? _rStyle.HorizontalAlignment : _dftStyle.HorizontalAlignment;
            // A CenterAcross cell can only continue into another CenterAcross cell; for example,
            // CenterAcross followed by General fails here, but CenterAcross followed by
            // CenterAcross reaches the final true.
            if (thisAlignment == TextAlignmentType.CenterAcross && nextAlignment != TextAlignmentType.CenterAcross)
            {
                return false;
            }
            else if (thisAlignment == TextAlignmentType.Right || thisAlignment == TextAlignmentType.Center)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Identify if two styles are able to be appended according to pattern and background color.
        /// </summary>
        internal bool IsPatternPass()
        {
            bool thisApplied = _lStyle.IsModified(StyleModifyFlag.CellShading);
            bool nextApplied = _rStyle.IsModified(StyleModifyFlag.CellShading);
            // If neither side sets shading, both show the same default fill, so they match without
            // comparing colours.
            if (!thisApplied && !nextApplied)  //Style is not applied.
            {
                return true;
            }
            else //Some of style is applied.
            {
                // A side that does not set shading is compared using the default style's fill, so
                // one shaded side is still checked against the default fill.
                Style tempThisStyle = thisApplied ? _lStyle : _dftStyle;
                Style tempNextStyle = nextApplied ? _rStyle : _dftStyle;
                if (tempThisStyle.Pattern == tempNextStyle.Pattern &&
                    tempThisStyle.ForeInternalColor.IsEqual(tempNextStyle.ForeInternalColor) &&
                    tempThisStyle.BackgroundInternalColor.IsEqual(tempNextStyle.BackgroundInternalColor))
                {
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Compares one border edge of two styles by line style and colour, reading each style's
        /// Borders directly with no null or None handling.
        /// </summary>
        internal bool IsBorderEqual(Style style1, Style style2, BorderType type)
        {
            return style1.Borders[type].LineStyle == style2.Borders[type].LineStyle && style1.Borders[type].InternalColor.IsEqual(style2.Borders[type].InternalColor);
        }

        /// <summary>
        /// Null-aware comparison of one edge: missing and None-styled borders both count as absent,
        /// so two absent edges match and one absent edge against a drawn edge does not.
        /// </summary>
        internal bool IsSameBorder(BorderCollection leftBorders, BorderCollection rightBorders,BorderType type)
        {
            Border leftBorder = GetBorder(leftBorders, type);
            Border rightBorder = GetBorder(rightBorders, type);
            if (leftBorder == null)
            {
                return rightBorder == null;
            }
            else if (rightBorder == null)
            {
                return false;
            }
            else
            {
                return leftBorder.LineStyle == rightBorder.LineStyle && leftBorder.InternalColor.IsEqual(rightBorder.InternalColor);
            }
        }

        /// <summary>
        /// Returns null both for a null collection and for a border whose line style is None, so
        /// callers only have to check for null.
        /// </summary>
        internal Border GetBorder(BorderCollection borders, BorderType type)
        {
            if (borders == null)
            {
                return null;
            }

            Border border = borders[type];
            
            return border.LineStyle == CellBorderType.None?null : border;
        }

        /// <summary>
        /// Identify if two styles are able to be appended according to border style.
        /// </summary>
        internal bool IsBorderPass()
        {
            // Picks the left borders: the style's own borders if it applies them or IsAutoFilter
            // is set, otherwise the default style's borders, or null if the default applies none
            // either.
            BorderCollection borders1 = !_lStyle.IsBorderApplied && !IsAutoFilter
                ? _dftStyle.IsBorderApplied?_dftStyle.GetInternalBorders():null
                : _lStyle.GetInternalBorders();

            BorderCollection borders2 = !_rStyle.IsBorderApplied && !IsAutoFilter
                ? _dftStyle.IsBorderApplied ?_dftStyle.GetInternalBorders():null
                : _rStyle.GetInternalBorders();

            // Neither side has any borders, so nothing can differ.
            if(borders1 == null && borders2 == null)
            {
                return true;
            }

            // A drawn right edge on the left cell or a drawn left edge on the right cell would be
            // a line between the two cells, so they cannot be joined.
            if (GetBorder(borders1, BorderType.RightBorder) != null || GetBorder(borders2, BorderType.LeftBorder) != null)
            {
                return false;
            }

            // Top and bottom edges must match so the joined area has an unbroken line along each
            // side.
            if (!IsSameBorder(borders1, borders2, BorderType.TopBorder))
            {
                return false;
            }

            if (!IsSameBorder(borders1, borders2, BorderType.BottomBorder))
            {
                return false;
            }

            return true;
         
        }

        /// <summary>
        /// True when only the bottom edge is drawn; top, left, right and both diagonals must be
        /// None.
        /// </summary>
        private bool IsBottomBorderOnly(Style style)
        {
            return style.GetInternalBorders() !=null
                && style.Borders[BorderType.TopBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.RightBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.LeftBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.BottomBorder].LineStyle != CellBorderType.None
                && style.Borders[BorderType.DiagonalDown].LineStyle == CellBorderType.None
                && style.Borders[BorderType.DiagonalUp].LineStyle == CellBorderType.None;
        }

        private bool IsTopBorderOnly(Style style)
        {
            return style.GetInternalBorders() !=null
                && style.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None
                && style.Borders[BorderType.RightBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.BottomBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.LeftBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.DiagonalDown].LineStyle == CellBorderType.None
                && style.Borders[BorderType.DiagonalUp].LineStyle == CellBorderType.None;
        }

        /// <summary>
        /// Requires a drawn bottom edge with top, right and both diagonals None; the left edge is
        /// not tested and may be anything.
        /// </summary>
        private bool IsBottomAndLeftBorderOnly(Style style)
        {
            return style.GetInternalBorders() != null
                && style.Borders[BorderType.TopBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.RightBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.BottomBorder].LineStyle != CellBorderType.None
                && style.Borders[BorderType.DiagonalDown].LineStyle == CellBorderType.None
                && style.Borders[BorderType.DiagonalUp].LineStyle == CellBorderType.None;
        }

        /// <summary>
        /// Requires a drawn top edge with right, bottom and both diagonals None; the left edge is
        /// not tested.
        /// </summary>
        private bool IsTopAndLeftBorderOnly(Style style)
        {
            return style.GetInternalBorders() != null
                && style.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None
                && style.Borders[BorderType.RightBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.BottomBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.DiagonalDown].LineStyle == CellBorderType.None
                && style.Borders[BorderType.DiagonalUp].LineStyle == CellBorderType.None;
        }

        /// <summary>
        /// Requires drawn top and bottom edges with right and both diagonals None; the left edge is
        /// not tested.
        /// </summary>
        private bool IsTopBottomAndLeftBorderOnly(Style style)
        {
            return style.GetInternalBorders() != null
                && style.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None
                && style.Borders[BorderType.RightBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.BottomBorder].LineStyle != CellBorderType.None
                && style.Borders[BorderType.DiagonalDown].LineStyle == CellBorderType.None
                && style.Borders[BorderType.DiagonalUp].LineStyle == CellBorderType.None;
        }

        /// <summary>
        /// Requires drawn top and bottom edges with left and both diagonals None; the right edge is
        /// not tested.
        /// </summary>
        private bool IsTopBottomBorderOnly(Style style)
        {
            return style.GetInternalBorders() != null
                && style.Borders[BorderType.TopBorder].LineStyle != CellBorderType.None
                && style.Borders[BorderType.BottomBorder].LineStyle != CellBorderType.None
                && style.Borders[BorderType.LeftBorder].LineStyle == CellBorderType.None
                && style.Borders[BorderType.DiagonalDown].LineStyle == CellBorderType.None
                && style.Borders[BorderType.DiagonalUp].LineStyle == CellBorderType.None;
        }

        /// <summary>
        /// Returns the right cell's drawn right edge, or null when it is None or the chosen style
        /// has no borders.
        /// </summary>
        internal Border GetRightestBorder()
        {
            var rs = this._rStyle.IsBorderApplied ? this._rStyle : this._dftStyle;
            // With IsAutoFilter set, the right style is used even when it applies no border,
            // matching the choice IsBorderPass makes.
            if(IsAutoFilter)
            {
                rs = this._rStyle;
            }
            return this.GetBorder(rs.GetInternalBorders(), BorderType.RightBorder);
        }
    }
}
