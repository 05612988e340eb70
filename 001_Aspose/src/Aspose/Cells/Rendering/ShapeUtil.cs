/*
 * Provides static helpers for shape drawing: the bounds of a comment box widened to reach its
 * arrow cell, a line's actual range chosen by the Is03 flag, and a proportion constant for each of
 * the two flag values. GetCommentShapeSize also writes the measured head width and height back
 * onto the shape as ColumnsWidth and RowsHeight.
 */
using System.Drawing;
using Aspose.Cells.Drawing;


namespace Aspose.Cells.Rendering
{
    internal class ShapeUtil
    {
        internal static Font defaultFont = new Font("Arial", 8f);
        internal static string MaxWidth = "MAXWIDTH";
        internal static string EndLine = "ENDLINE";

        internal static RectangleF GetCommentShapeSize(BaseShapeDrawing shape, bool isForPdf)
        {
            int arrowColumnIndex = shape.CommentArrowColumn;
            int arrowRowIndex = shape.CommentArrowRow;
            int startColIndex = shape.Column;
            int startRowIndex = shape.Row;
            float height = 0, width = 0, headWidth = 0, headHeight = 0;
            // When the arrow column is left of the box, the head is measured from column arrow+1
            // to the box's start column and Left offset. That head is added to the box width, plus
            // 5, so a 60 head and a 100 box give a width of 165.
            if (arrowColumnIndex + 1 <= startColIndex)
            {
                headWidth = shape.GetColumnsWidth(arrowColumnIndex + 1, 0, startColIndex, shape.Left);
                width = headWidth + shape.OriginalRect.Width + 5;
            }
            else
            {
                // Otherwise the width is the larger of the head and the box, plus 5, so 60 and 100
                // give 105.
                headWidth = shape.GetColumnsWidth(startColIndex, shape.Left, arrowColumnIndex + 1, 0);
                width = headWidth + 5;
                if (shape.OriginalRect.Width > headWidth)
                {
                    width = shape.OriginalRect.Width + 5;
                }
            }

            if (arrowRowIndex <= startRowIndex)
            {
                headHeight = shape.GetRowHeight(arrowRowIndex, 0, startRowIndex, shape.Top);
                height = headHeight + shape.OriginalRect.Height + 5;
            }
            else
            {
                headHeight = shape.GetRowHeight(startRowIndex, shape.Top, arrowRowIndex, 0);
                height = headHeight + 5;
                if (shape.OriginalRect.Height > headHeight)
                {
                    height = shape.OriginalRect.Height + 5;
                }
            }

            shape.ColumnsWidth = headWidth;
            shape.RowsHeight = headHeight;
            RectangleF result = new RectangleF(shape.OriginalRect.X, shape.OriginalRect.Y, width, height);
            // For PDF output the origin moves left by the head width when the arrow column is left
            // of the box, and up by the head height when the arrow row is at or above the box's
            // row. An arrow to the right of and below the box leaves the origin unmoved.
            if (isForPdf)
            {
                float x, y;
                if(shape.CommentArrowRow > shape.Row && shape.CommentArrowColumn + 1 <= shape.Column)
                {
                    x = -shape.ColumnsWidth;
                    y = 0;
                }                
                else if(shape.CommentArrowColumn + 1 > shape.Column && shape.CommentArrowRow <= shape.Row)
                {
                    x = 0;
                    y = -shape.RowsHeight;
                }
                else if(shape.CommentArrowColumn + 1 > shape.Column && shape.CommentArrowRow > shape.Row)
                {
                    x = 0;
                    y = 0;
                }
                else
                {
                    x = -shape.ColumnsWidth;
                    y = -shape.RowsHeight;
                }
  
                result.X += x;
                result.Y += y;
            }

            return result;
        }

        internal static RectangleF GetLineActualRange(BaseShapeDrawing shape)
        {
            if (shape.Is03)
            {
                // The cast throws InvalidCastException if the shape's runtime type does not match
                // its Is03 flag.
                return UtilShape2003.GetLineActualRange((ShapeShape2003)shape);
            }
            return UtilShape2007.GetLineActualRange((ShapeShape2007)shape);
        }

        internal static float GetProportion(bool is03)
        {
            return is03 ? 21600 : 100000;
        }
    }
}
