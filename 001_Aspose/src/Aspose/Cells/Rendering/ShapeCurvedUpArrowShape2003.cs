/*
 * Draws a curved up arrow autoshape by combining fixed geometry tables with the shape's adjust
 * values in AutoShapeImp, then painting it through AutoShape. DrawShapeGraph truncates the shape's
 * bounds to integers. It maps up to three adjust values from the geometry onto slots whose
 * fallbacks are 13000, 19400 and 7200. The line colour and weight and the fill colour come from
 * the shape. After the arrow is drawn the shape's text is drawn, all inside a saved and restored
 * graphics state. The merged array lives in an instance field, so a call with no adjust values
 * reuses the last one.
 */
using System;
using System.Drawing;

using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{
    internal class ShapeCurvedUpArrowShape2003 : BaseShape
    {
        /// <summary>
        /// Holds int.MinValue; supplied as both arguments following the two 21600 values in the
        /// AutoShapeImp call.
        /// </summary>
        internal const int marker = -2147483648;

        /// <summary>
        /// Adjust array for AutoShapeImp; DrawShapeGraph swaps in a new array only when the
        /// geometry lists at least one adjust value.
        /// </summary>
        private int[] mso_sptCurvedLeftUpArrowDefault = new int[] { 13000, 19400, 7200 };

        /// <summary>
        /// Hands the graphics target, position and shape record to BaseShape and does nothing else.
        /// </summary>
        internal ShapeCurvedUpArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Paints the arrow and its text, and restores the smoothing mode of _graphics before
        /// returning.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            // Truncating casts: X = 5.99 and Width = 40.5 become 5 and 40.
            int xPoint = (int)_shape.X;
            int yPoint = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;

            RectangleF rectF = new RectangleF(xPoint, yPoint, width, height);

            // Saving here, before anti-aliasing is enabled, is what lets the final Restore undo
            // that setting.
            System.Drawing.Drawing2D.GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);

            int defaultAdvalue1 = 0;
            int defaultAdvalue2 = 0;
            int defaultAdvalue3 = 0;

            // No adjust values means the field keeps its current array, from construction or from
            // an earlier call.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                switch (_shape.Geometry.AdjustValues.Count)
                {
                    // Three values are taken in order; IDs are ignored.
                    case 3:
                        defaultAdvalue1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                        defaultAdvalue2 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
                        defaultAdvalue3 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[2]).Value);
                        break;
                    // Only the ID pairs 327/328, 327/329 and 328/329, in that order, keep their
                    // values. IDs 327 and 328 with values 12000 and 17000 give {12000, 17000,
                    // 7200}.
                    case 2:
                        if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 328)
                        {
                            defaultAdvalue1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            defaultAdvalue2 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
                            defaultAdvalue3 = 7200;
                        }
                        else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
                        {
                            defaultAdvalue1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            defaultAdvalue2 = 19400;
                            defaultAdvalue3 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
                        }
                        else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
                        {
                            defaultAdvalue1 = 13000;
                            defaultAdvalue2 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            defaultAdvalue3 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
                        }
                        else
                        {
                            // Every other pair, a reversed one included, is dropped in favour of
                            // the three fallbacks.
                            defaultAdvalue1 = 13000;
                            defaultAdvalue2 = 19400;
                            defaultAdvalue3 = 7200;
                        }
                        break;
                    // A lone value fills slot one for ID 327 and slot two for ID 328; any other ID
                    // sends it to slot three, so ID 328 with 18000 gives {13000, 18000, 7200}.
                    case 1:
                        if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
                        {
                            defaultAdvalue1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            defaultAdvalue2 = 19400;
                            defaultAdvalue3 = 7200;
                        }
                        else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328)
                        {
                            defaultAdvalue1 = 13000;
                            defaultAdvalue2 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            defaultAdvalue3 = 7200;
                        }
                        else
                        {
                            defaultAdvalue1 = 13000;
                            defaultAdvalue2 = 19400;
                            defaultAdvalue3 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                        }
                        break;
                    // Taken only with four or more values, none of which are used.
                    default:
                        defaultAdvalue1 = 13000;
                        defaultAdvalue2 = 19400;
                        defaultAdvalue3 = 7200;
                        break;
                }

                // The Convert.ToInt32 calls above round a fractional Value to the nearest integer,
                // ties to even, instead of truncating it.
                mso_sptCurvedLeftUpArrowDefault = new int[3] { defaultAdvalue1, defaultAdvalue2, defaultAdvalue3 };
            }

            // Combines the static tables with the merged adjust array; the 21600 pair and both
            // markers never change.
            AutoShapeImp autoShape = new AutoShapeImp(
                                                        mso_sptCurvedUpArrowVert,
                                                        mso_sptCurvedUpArrowSegm,
                                                        mso_sptCurvedLeftUpArrowCalc,
                                                        mso_sptCurvedLeftUpArrowDefault,
                                                        mso_sptCurvedUpDownArrowTextRect,
                                                        21600,
                                                        21600,
                                                        marker,
                                                        marker,
                                                        mso_sptCurvedUpArrowConnectionPoints

                                                    );

            // With IsFillFormat true, the fill colour on _shape is replaced by white and remains
            // so after this call; the AutoShape below takes that colour.
            if (_shape.Fill.IsFillFormat)
            {
                _shape.Fill.FillColor = Color.White;
            }

            AutoShape curvedShape = new AutoShape(AutoShapeType2003.CurvedUpArrow, xPoint, yPoint, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShape);
            // Copied before Draw so the arrow is drawn with the source shape's rotation.
            curvedShape.Rotation = _shape.Rotation;

            curvedShape.Draw(_graphics, _shape, rectF);

            // Text follows the arrow so that it is painted over the fill.
            DrawText();

            // Drops the anti-aliasing set above; without this, later drawing on _graphics would
            // keep it.
            _graphics.Restore(state);
        }

        /// <summary>
        /// Twenty-two vertices, the first argument to AutoShapeImp.
        /// </summary>
        private static readonly Point[] mso_sptCurvedUpArrowVert = new Point[] {
                new Point(0, -21600), new Point(-2147483643, 21600),new Point(0, 0),new Point(-2147483639, 21600),new Point(-2147483640, 21600),new Point(-2147483642, -21600),
                    new Point(-2147483634, 21600),new Point(-2147483640, 21600),new Point(-2147483642, 0),new Point(0, 0),new Point(0, -21600),new Point(-2147483643, 21600),
                    new Point(-2147483633, -2147483636),new Point(-2147483637, -2147483646),new Point(-2147483631, -2147483646),new Point(-2147483629, 0),
                    new Point(-2147483630, -2147483646),new Point(-2147483632, -2147483646),new Point(-2147483642, -21600),new Point(-2147483634, 21600),
                    new Point(-2147483632, -2147483646),new Point(-2147483633, -2147483636)
            };
        /// <summary>
        /// Eleven segment codes; 0x8002 and 0x8000 equal 32770 and 32768.
        /// </summary>
        private static readonly ushort[] mso_sptCurvedUpArrowSegm = new ushort[]{41732,0x1,42244,0x1,24576,0x8002,41732,0x4,42244,24576,0x8000,};
        /// <summary>
        /// Five connection points, the last AutoShapeImp argument.
        /// </summary>
        private static readonly Point[] mso_sptCurvedUpArrowConnectionPoints = new Point[] {
                new Point(-2147483629, 0), new Point(-2147483631, -2147483646), new Point(-2147483626, 0), new Point(-2147483633, 21600), new Point(-2147483630, -2147483646)
            };
        /// <summary>
        /// Twenty-three calculation entries that AutoShapeImp uses with the adjust array.
        /// </summary>
        static private readonly ShapeCalculationData[] mso_sptCurvedLeftUpArrowCalc = new ShapeCalculationData[]{
                new ShapeCalculationData(8192, 327, 0, 0),new ShapeCalculationData(8192, 328, 0, 0),new ShapeCalculationData(8192, 329, 0, 0),
                    new ShapeCalculationData(32768, 21600, 0, 328),new ShapeCalculationData(8192, 329, 0, 0),new ShapeCalculationData(24576, 327, 1027, 0),
                    new ShapeCalculationData(57344, 328, 328, 1031),new ShapeCalculationData(8192, 327, 21600, 0),new ShapeCalculationData(24576, 1033, 1030, 0),
                    new ShapeCalculationData(8193, 1029, 1, 2),new ShapeCalculationData(40975, 1028, 21600, 1033),new ShapeCalculationData(24576, 1034, 1033, 0),
                    new ShapeCalculationData(24591, 1030, 1029, 21600),new ShapeCalculationData(32768, 21600, 0, 1036),new ShapeCalculationData(24576, 1029, 1030, 0),
                    new ShapeCalculationData(8193, 1038, 1, 2),new ShapeCalculationData(24576, 1035, 1030, 0),new ShapeCalculationData(40960, 1035, 0, 1027),
                    new ShapeCalculationData(24576, 1040, 1027, 0),new ShapeCalculationData(24576, 1039, 1033, 0),new ShapeCalculationData(8193, 327, 2, 7),
                    new ShapeCalculationData(40960, 328, 0, 1044),new ShapeCalculationData(8193, 1030, 1, 2)
            };
        /// <summary>
        /// A single text rectangle for AutoShapeImp.
        /// </summary>
        private static readonly Rect[] mso_sptCurvedUpDownArrowTextRect = new Rect[] {
                new Rect(-2147483628, 2900, -2147483627, 18700)
            };
    }
}
