/*
 * Carries a shape's position as an anchor row and column plus offsets and size, along with its
 * object, image and drawing property data. It is built one way on import and another on export.
 * The import constructor takes raw numbers in the order row, y, column, x, height, width. The
 * export constructor reads an existing Shape. Comments give only their cell, while other shapes
 * have their anchor cell and bounds read under Move placement.
 */
using Aspose.Cells.Drawing;
using System.Collections;

namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSShape
    {
        internal Shape Shape;
        internal double Left;
        internal double Top;
        internal double Height;
        internal double Width;
        internal int Row;
        internal int Column;
        internal OdsDrawObjectData ObjectInfo;
        internal ODSDataFillImage ImageInfo;
        internal System.Collections.Hashtable _drawProps;

        internal string Name;
        internal string Title;
        internal string Desc;

        /// <summary>
        /// Imp 用
        /// </summary>
        internal ODSShape(int row, int y, int column, int x, int height, int width)
        {
            this.Row = row;
            this.Column = column;
            this.Top = y;
            this.Left = x;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Exp用
        /// </summary>
        internal ODSShape(Shape shape)
        {
            this.Shape = shape;
            if (shape.MsoDrawingType == MsoDrawingType.Comment)
            {
                Comment comment = ((CommentShape)shape).Comment;
                this.Row = comment.Row;
                this.Column = comment.Column;
            }
            else
            {
                // The placement is saved first and restored at the end, so the shape leaves this
                // constructor with the placement it had.
                PlacementType placemnet = shape.Placement0;
                shape.Placement0 = PlacementType.Move;
                this.Row = shape.UpperLeftRow;
                this.Column = shape.UpperLeftColumn;
                Left = shape.Left;
                Top = shape.Top;
                Width = shape.Width;
                Height = shape.Height;
                shape.Placement0 = placemnet;
            }
        }
    }
}
