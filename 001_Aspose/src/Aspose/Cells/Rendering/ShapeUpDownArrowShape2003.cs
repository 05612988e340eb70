/*
 * Builds the outline of a vertical double-headed arrow as a path of straight lines inside the
 * given rectangle's size. GenerateRoundedGraph turns the shape's adjust values into the shaft
 * width and the distance of the lower head base from the top, falling back to fixed constants when
 * values are missing. Two degenerate cases return small three-line paths. Otherwise it fills ten
 * points walking clockwise from the left tip of the upper head and closes them into one polygon.
 * Points are placed at _offsetX and _offsetY plus the rectangle's size, so the rectangle's own X
 * and Y are not used.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Represents custom up & down arrow shape.
    /// </summary>
    class ShapeUpDownArrowShape2003 : BaseShape
	{
        #region ++Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
		internal ShapeUpDownArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
			
		}

		#endregion

		#region ++GenerateRoundedGraph
		/// <summary>
		/// Builds the path at _offsetX and _offsetY using only the rectangle's width and height.
		/// </summary>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
            // Both start at 1 but every branch of the switch below overwrites them.
            float widthArrow = 1.0f;
            float heightArrow = 1.0f;
            PointF[] pointsShape = new PointF[10];
            
			GraphicsPath gp = new GraphicsPath();
            switch (_shape.Geometry.AdjustValues.Count)
            {
                case 2:
                    // With two values they are used by position and their IDs are not checked. For
                    // example, width 100 with a first value of Proportion / 4 gives a shaft width
                    // of 100 - 2 * 25 = 50, centred from x 25 to 75.
                    widthArrow = rectangle.Width - 2 * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion) * rectangle.Width;
                    // For example, height 200 with a second value of Proportion / 5 gives 200 - 40
                    // = 160. The upper head base then lies at 200 - 160 = 40 and the lower head
                    // base at 160.
                    heightArrow = rectangle.Height - Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) / Proportion * rectangle.Height;
                    break;
                case 1:
                    // A lone value that is not AdjustValue1 is taken as the second adjust value
                    // whatever its ID, and the shaft width uses its fixed constant.
                    if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue1)
                    {
                        widthArrow = rectangle.Width - 2 * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion) * rectangle.Width;
                        heightArrow = rectangle.Height - rectangle.Height * (4342f / Proportion); ;
                    }
                    else
                    {
                        widthArrow = rectangle.Width - 2 * (rectangle.Width * (5116f / Proportion));
                        heightArrow = rectangle.Height - Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion * rectangle.Height;
                    }
                    break;
                default:
                    // With no values, or three or more, both sizes come from the fixed constants.
                    heightArrow = rectangle.Height - rectangle.Height * (4342f / Proportion);
                    widthArrow = rectangle.Width - 2 * (rectangle.Width * (5116f / Proportion));
                    break;
            }
            // When the shaft has no width and the height value equals the rectangle's width, the
            // path is three separate lines: the horizontal centre line and the two halves of the
            // right edge. No CloseFigure is added in this case.
            if (widthArrow <= 0 && heightArrow == rectangle.Width)
            {
                pointsShape[0] = new PointF(_offsetX, rectangle.Height / 2.0f + _offsetY);
                pointsShape[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
                pointsShape[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2.0f + _offsetY);
                pointsShape[3] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);

                gp.AddLine(pointsShape[0], pointsShape[2]);
                gp.AddLine(pointsShape[1], pointsShape[2]);
                gp.AddLine(pointsShape[2], pointsShape[3]);

                return gp;
            }
            else if (widthArrow <= 0 && heightArrow <= 0)
            {
                pointsShape[0] = new PointF(_offsetX, _offsetY);
                pointsShape[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2.0f + _offsetY);
                pointsShape[2] = new PointF(_offsetX, rectangle.Height + _offsetY);

                gp.AddLine(pointsShape[0], pointsShape[1]);
                gp.AddLine(pointsShape[1], pointsShape[2]);
                gp.AddLine(pointsShape[2], pointsShape[0]);

                return gp;
            }
            else
            {
                // All four listed cases compute identical points, so flipping does not change the
                // outline here.
                switch (_shape.LineDrawType)
                {
                    case ShapeLineDrawTypeShape2003.Normal:
                        {
                            // Points 0 to 2 form the upper head: left end of its base, top apex,
                            // right end. Points 3 and 4 run down the shaft's right side, 5 to 7
                            // form the lower head with its bottom apex, and 8 and 9 run back up
                            // the shaft's left side.
                            pointsShape[0] = new PointF(_offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[1] = new PointF(rectangle.Width / 2.0f + _offsetX, _offsetY);
                            pointsShape[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[3] = new PointF((rectangle.Width - widthArrow) / 2.0f + widthArrow + _offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[4] = new PointF((rectangle.Width - widthArrow) / 2.0f + widthArrow + _offsetX, heightArrow + _offsetY);
                            pointsShape[5] = new PointF(rectangle.Width + _offsetX, heightArrow + _offsetY);
                            pointsShape[6] = new PointF(rectangle.Width / 2.0f + _offsetX, rectangle.Height + _offsetY);
                            pointsShape[7] = new PointF(_offsetX, heightArrow + _offsetY);
                            pointsShape[8] = new PointF((rectangle.Width - widthArrow) / 2.0f + _offsetX, heightArrow + _offsetY);
                            pointsShape[9] = new PointF((rectangle.Width - widthArrow) / 2.0f + _offsetX, rectangle.Height - heightArrow + _offsetY);
                        }
                        break;
                    case ShapeLineDrawTypeShape2003.FlipVertical:
                        {
                            pointsShape[0] = new PointF(_offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[1] = new PointF(rectangle.Width / 2.0f + _offsetX, _offsetY);
                            pointsShape[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[3] = new PointF((rectangle.Width - widthArrow) / 2.0f + widthArrow + _offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[4] = new PointF((rectangle.Width - widthArrow) / 2.0f + widthArrow + _offsetX, heightArrow + _offsetY);
                            pointsShape[5] = new PointF(rectangle.Width + _offsetX, heightArrow + _offsetY);
                            pointsShape[6] = new PointF(rectangle.Width / 2.0f + _offsetX, rectangle.Height + _offsetY);
                            pointsShape[7] = new PointF(_offsetX, heightArrow + _offsetY);
                            pointsShape[8] = new PointF((rectangle.Width - widthArrow) / 2.0f + _offsetX, heightArrow + _offsetY);
                            pointsShape[9] = new PointF((rectangle.Width - widthArrow) / 2.0f + _offsetX, rectangle.Height - heightArrow + _offsetY);
                        }
                        break;
                    case ShapeLineDrawTypeShape2003.FlipBOTH:
                        {
                            pointsShape[0] = new PointF(_offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[1] = new PointF(rectangle.Width / 2.0f + _offsetX, _offsetY);
                            pointsShape[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[3] = new PointF((rectangle.Width - widthArrow) / 2.0f + widthArrow + _offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[4] = new PointF((rectangle.Width - widthArrow) / 2.0f + widthArrow + _offsetX, heightArrow + _offsetY);
                            pointsShape[5] = new PointF(rectangle.Width + _offsetX, heightArrow + _offsetY);
                            pointsShape[6] = new PointF(rectangle.Width / 2.0f + _offsetX, rectangle.Height + _offsetY);
                            pointsShape[7] = new PointF(_offsetX, heightArrow + _offsetY);
                            pointsShape[8] = new PointF((rectangle.Width - widthArrow) / 2.0f + _offsetX, heightArrow + _offsetY);
                            pointsShape[9] = new PointF((rectangle.Width - widthArrow) / 2.0f + _offsetX, rectangle.Height - heightArrow + _offsetY);
                        }
                        break;
                    case ShapeLineDrawTypeShape2003.FlipHorizontal:
                        {
                            pointsShape[0] = new PointF(_offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[1] = new PointF(rectangle.Width / 2.0f + _offsetX, _offsetY);
                            pointsShape[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[3] = new PointF((rectangle.Width - widthArrow) / 2.0f + widthArrow + _offsetX, rectangle.Height - heightArrow + _offsetY);
                            pointsShape[4] = new PointF((rectangle.Width - widthArrow) / 2.0f + widthArrow + _offsetX, heightArrow + _offsetY);
                            pointsShape[5] = new PointF(rectangle.Width + _offsetX, heightArrow + _offsetY);
                            pointsShape[6] = new PointF(rectangle.Width / 2.0f + _offsetX, rectangle.Height + _offsetY);
                            pointsShape[7] = new PointF(_offsetX, heightArrow + _offsetY);
                            pointsShape[8] = new PointF((rectangle.Width - widthArrow) / 2.0f + _offsetX, heightArrow + _offsetY);
                            pointsShape[9] = new PointF((rectangle.Width - widthArrow) / 2.0f + _offsetX, rectangle.Height - heightArrow + _offsetY);
                        }
                        break;
                    default:
                        break;
                }

                // The ten segments join consecutive points, and the last returns from point 9 to
                // point 0 before CloseFigure ends the polygon.
                gp.AddLine(pointsShape[0], pointsShape[1]);
                gp.AddLine(pointsShape[1], pointsShape[2]);
                gp.AddLine(pointsShape[2], pointsShape[3]);
                gp.AddLine(pointsShape[3], pointsShape[4]);
                gp.AddLine(pointsShape[4], pointsShape[5]);
                gp.AddLine(pointsShape[5], pointsShape[6]);
                gp.AddLine(pointsShape[6], pointsShape[7]);
                gp.AddLine(pointsShape[7], pointsShape[8]);
                gp.AddLine(pointsShape[8], pointsShape[9]);
                gp.AddLine(pointsShape[9], pointsShape[0]);
                gp.CloseFigure();

                return gp;
            }
		}

		#endregion
	}
}
