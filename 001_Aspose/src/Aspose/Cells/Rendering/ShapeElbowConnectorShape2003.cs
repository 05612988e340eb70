/*
 * Draws a 2003-format elbow connector by describing it as a generic auto shape and handing it to
 * AutoShape for rendering. Each DrawShapeGraph call reads the first adjust value (10800 when
 * absent), stores it in the defaults field, and builds an AutoShapeImp from the static vertex,
 * segment and calculation tables, with 21600 and 21600 as its size arguments. The AutoShape gets
 * the shape's bounds, line color and weight, fill color, rotation and flips, and draws into a
 * rectangle placed at the base offsets.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Rendering.Shapes;
using Aspose.Cells.Utility;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// ShapeElbowConnectorShape2003
    /// </summary>
    class ShapeElbowConnectorShape2003:BaseShape
    {
        /// <summary>
        /// Passed as two of AutoShapeImp's arguments. It equals int.MinValue, the same value used
        /// as the x of the two middle vertices.
        /// </summary>
        internal const int marker = int.MinValue;

        /// <summary>
        /// Adjust values for AutoShapeImp. DrawShapeGraph replaces this array on every call, so the
        /// initial 10800 only holds until the first draw.
        /// </summary>
        int[] mso_sptDefault10800 = new int[] { 10800 };

        internal ShapeElbowConnectorShape2003(Aspose.Cells.Rendering.AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            // Bounds are truncated to int for AutoShape, while the target rectangle below keeps
            // the float Width and Height.
            int x = (int)this._shape.X;
            int y = (int)this._shape.Y;
            int width = (int)this._shape.Width;
            int height = (int)this._shape.Height;
            int p1 = 0;

            System.Collections.ArrayList avList = this._shape.Geometry.AdjustValues;
            if (avList.Count > 0)
            {
                // The first adjust value is used only when its ID is 0x0147, the same number the
                // calculation entry carries; any other ID, or an empty list, falls back to 10800.
                // Geometry must be set when this runs.
                if (((AgdShape)avList[0]).ID == 0x0147)
                {
                    p1 = Convert.ToInt32(((AgdShape)avList[0]).Value);
                }
                else
                {
                    p1 = 10800;
                }
            }
            else
            {
                p1 = 10800;
            }
            this.mso_sptDefault10800 = new int[] { p1 };


            AutoShapeImp imp = new AutoShapeImp(
                mso_sptConnectorElbowVert,
                mso_sptConnectorElbowSegm,
                mso_sptConnectorElbowCalc,
                mso_sptDefault10800,
                null,
                21600, 21600,
                marker, marker,
                mso_sptEmptyConnectionPoints
            );

            AutoShape sh = new AutoShape(AutoShapeType2003.ConnectorElbow, x, y, width, height, this._shape.Line.ForeColor, this._shape.Line.Weight, this._shape.Fill.FillColor, imp);

            sh.Rotation = this._shape.Rotation;
            sh.FlipHorizontal = this._shape.IsHorizonalFlipped;
            sh.FlipVertical = this._shape.IsVerticalFlipped;
            // The target rectangle takes its position from the base offsets, not from the shape's
            // X and Y.
            RectangleF r = new RectangleF(this._offsetX, this._offsetY, this._shape.Width, this._shape.Height);
            sh.Draw(_graphics, this._shape, r);

        }


        #region mso_sptConnectorElbowVert

        /// <summary>
        /// Four vertices: the two middle ones have x set to int.MinValue, the marker value, and y
        /// values of 0 and 21600.
        /// </summary>
        private static readonly Point[] mso_sptConnectorElbowVert = new Point[]
{
    new Point( 0 , 0 ),
    new Point( -2147483648 , 0  ), new Point( -2147483648 , 21600  ),
    new Point( 21600 , 21600 )
};
        #endregion

        #region mso_sptConnectorElbowSegm

        private static readonly ushort[] mso_sptConnectorElbowSegm = new ushort[] {
    3, 0x8000
};
        #endregion

        #region mso_sptConnectorElbowCalc

        private static readonly ShapeCalculationData[] mso_sptConnectorElbowCalc = new
    ShapeCalculationData[] {
            new ShapeCalculationData( 0x2000, 0x0147, 0,
         0 )};
        #endregion

        #region mso_sptEmptyConnectionPoints

        private static readonly Point[] mso_sptEmptyConnectionPoints = new Point[0];
        #endregion

    }
}
