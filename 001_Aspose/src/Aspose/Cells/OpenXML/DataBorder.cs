using System;

namespace Aspose.Cells.OpenXML
{
    /// <summary>
    /// Describes the style of borders for styles
    /// </summary>
    class DataBorder
    {
        /// <summary>
        /// whether contain diagonal down border
        /// </summary>
        internal bool IsDiagonalDown = false;
        /// <summary>
        /// whether contain diagonal up border
        /// </summary>
        internal bool IsDiagonalUp = false;

        internal int Index;
        /// <summary>
        /// Describes the top border
        /// </summary>
        internal DataBorderLine Top;
        /// <summary>
        /// Describes the left border
        /// </summary>
        internal DataBorderLine Left;
        /// <summary>
        /// Describes the bottom border
        /// </summary>
        internal DataBorderLine Bottom;
        /// <summary>
        /// Describes the right border
        /// </summary>
        internal DataBorderLine Right;
        /// <summary>
        /// Describes the diagonal border
        /// </summary>
        internal DataBorderLine Diagonal;
        /// <summary>
        /// Describes the horizontal border of the range
        /// wheter it is null, depends on the location of the worksheet cell
        /// </summary>
        internal DataBorderLine Horizontal;
        /// <summary>
        /// Describes the vertical border of the range
        /// wheter it is null, depends on the location of the worksheet cell
        /// </summary>
        internal DataBorderLine Vertical;

        /// <summary>
        /// Set to one border line
        /// </summary>
        /// <param name="bi"></param>
        /// <param name="border"></param>
        private void SetOneBorderLine(DataBorderLine bi, Border border)
        {
            // A null, empty or "undefined" style leaves the target's existing line style as it
            // was; only a named style replaces it.
            if (bi.Style != null && bi.Style.Length > 0 && bi.Style != "undefined")
                border.LineStyle = OpenXMLUtil.BorderLineStyleFromString(bi.Style);

            // The colour is copied even when the style was skipped, so a line with only a colour
            // still changes the border colour.
            border.InternalColor.InnerCopy(bi.InternalColor);
        }

        /// <summary>
        /// Set the border's data to a worksheet cell's style
        /// </summary>
        /// <param name="style">worksheet's cell style</param>
        internal void SetDataToStyle(Style style)
        {
            if (Top != null) SetOneBorderLine(Top, style.Borders[BorderType.TopBorder]);
            if (Bottom != null) SetOneBorderLine(Bottom, style.Borders[BorderType.BottomBorder]);
            if (Left != null) SetOneBorderLine(Left, style.Borders[BorderType.LeftBorder]);
            if (Right != null) SetOneBorderLine(Right, style.Borders[BorderType.RightBorder]);

            // The horizontal and vertical borders are created only when this data holds such a
            // line; otherwise the style's existing ones are left untouched.
            if (Horizontal != null || Vertical != null)
            {
                if (Horizontal != null)
                {
                    // A new Border replaces any existing horizontal border, so none of its earlier
                    // settings survive.
                    style.Borders.HBorder = new Aspose.Cells.Border(style.Borders, BorderType.Horizontal);
                    SetOneBorderLine(Horizontal, style.Borders.HBorder);
                }
                if (Vertical != null)
                {
                    style.Borders.VBorder = new Aspose.Cells.Border(style.Borders, BorderType.Vertical);
                    SetOneBorderLine(Vertical, style.Borders.VBorder);
                }
            }//end if (Horizontal!= null || Vertical!= null)

            // One Diagonal line serves both directions, so when both flags are set the down and up
            // borders get the same colour and style. Flags without a Diagonal line change nothing.
            if (Diagonal != null)
            {
                // If both down and up are true
                if (IsDiagonalDown)
                {
                    SetOneBorderLine(Diagonal, style.Borders[BorderType.DiagonalDown]);
                }

                if (IsDiagonalUp)
                {
                    SetOneBorderLine(Diagonal, style.Borders[BorderType.DiagonalUp]);
                }
            }//end if (Diagonal != null)
        }//end method SetDataToStyle

        /// <summary>
        /// New a DataBorder instance and set the data from a worksheet cell's style
        /// </summary>
        /// <param name="style">worksheet cell's style</param>
        /// <returns>new DataBorder instance</returns>
        internal static DataBorder GetDataBorder(Style style)
        {
            DataBorder border = new DataBorder();

            // The four outer lines are always filled, even when no line is drawn, while the
            // horizontal and vertical lines are filled only when the style has them.
            border.Top = DataBorderLine.GetDataBorderLine(style, BorderType.TopBorder);
            border.Left = DataBorderLine.GetDataBorderLine(style, BorderType.LeftBorder);
            border.Bottom = DataBorderLine.GetDataBorderLine(style, BorderType.BottomBorder);
            border.Right = DataBorderLine.GetDataBorderLine(style, BorderType.RightBorder);

            if (style.Borders.HBorder != null)
            {
                border.Horizontal = DataBorderLine.GetDataBorderLine(style.Borders.HBorder);
            }//end if (style.Borders.HBorder != null)
            if (style.Borders.VBorder != null)
            {
                border.Vertical = DataBorderLine.GetDataBorderLine(style.Borders.VBorder);
            }//end if (style.Borders.VBorder != null)

            // Option 1 means down only, 2 means up only and 3 means both. Any other value leaves
            // both flags false, so no diagonal line is taken.
            int opt = style.Borders.DiagonalOption;
            switch (opt)
            {
                case 0:
                    border.IsDiagonalDown = false;
                    border.IsDiagonalUp = false;
                    break;
                case 1:
                    border.IsDiagonalDown = true;
                    border.IsDiagonalUp = false;
                    break;
                case 2:
                    border.IsDiagonalDown = false;
                    border.IsDiagonalUp = true;
                    break;
                case 3:
                    border.IsDiagonalDown = true;
                    border.IsDiagonalUp = true;
                    break;
            }
            // Down is checked first, so when both flags are set the shared Diagonal line is read
            // from the down border.
            if (border.IsDiagonalDown)
            {
                border.Diagonal = DataBorderLine.GetDataBorderLine(style, BorderType.DiagonalDown);
            }
            else if (border.IsDiagonalUp)
            {
                border.Diagonal = DataBorderLine.GetDataBorderLine(style, BorderType.DiagonalUp);
            }

            return border;
        }

        /// <summary>
        /// Is the same
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        internal static bool IsEquals(DataBorder obj1, DataBorder obj2)
        {
            // Two nulls count as equal, and a single null counts as unequal.
            if (obj1 == null && obj2 == null)
                return true;
            else if (obj1 != null && obj2 != null)
            {
                // All seven lines and both diagonal flags must match for the borders to be equal.
                if (!DataBorderLine.IsEquals(obj1.Bottom, obj2.Bottom))
                    return false;
                else if (!DataBorderLine.IsEquals(obj1.Top, obj2.Top))
                    return false;
                else if (!DataBorderLine.IsEquals(obj1.Left, obj2.Left))
                    return false;
                else if (!DataBorderLine.IsEquals(obj1.Right, obj2.Right))
                    return false;
                else if (!DataBorderLine.IsEquals(obj1.Diagonal, obj2.Diagonal))
                    return false;
                else if (!DataBorderLine.IsEquals(obj1.Horizontal, obj2.Horizontal))
                    return false;
                else if (!DataBorderLine.IsEquals(obj1.Vertical, obj2.Vertical))
                    return false;
                else if (obj1.IsDiagonalDown != obj2.IsDiagonalDown)
                    return false;
                else if (obj1.IsDiagonalUp != obj2.IsDiagonalUp)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }
    }//end class DataBorder
}//end namespace Aspose.Cells.OpenXML
