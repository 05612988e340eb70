/*
 * Draws a curved right arrow autoshape from fixed vertex, segment, calculation, text-rectangle and
 * connection-point tables, passed to AutoShapeImp. DrawShapeGraph takes the shape's truncated
 * bounds and fits up to three adjust values from its geometry into an array. That array starts as
 * {13000, 19400, 14400}, and those values fill any slot the geometry does not set. An AutoShape
 * built from those tables, the line settings and the fill colour is drawn, and the shape's text
 * follows. The graphics state is saved first and restored last, and the merged array stays in an
 * instance field between calls.
 */
using System;
using System.Drawing;

using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{
    internal class ShapeCurvedRightArrowShape2003 : BaseShape
    {
        /// <summary>
        /// Same value as int.MinValue; given as both arguments after the 21600 pair in the
        /// AutoShapeImp constructor.
        /// </summary>
        internal const int marker = -2147483648;
        /// <summary>
        /// Twenty-two vertices, handed to AutoShapeImp as its first argument.
        /// </summary>
        private static readonly Point[] mso_sptCurvedRightArrowVert = new Point[]
        {
            new Point(0,0),new Point(43200,-2147483643),new Point(21600,0),new Point(-2147483635,-2147483633),new Point(0,-2147483642),new Point(43200,-2147483634),new Point(-2147483635,-2147483633),
                new Point(21600,-2147483642),new Point(21600,0),new Point(0,0),new Point(43200,-2147483643),new Point(0,-2147483639),new Point(-2147483646,-2147483637),new Point(-2147483646,-2147483631),
                new Point(21600,-2147483629),new Point(-2147483646,-2147483630),new Point(-2147483646,-2147483632),new Point(0,-2147483642),new Point(43200,-2147483634),new Point(-2147483646,-2147483632),
                new Point(0,-2147483640),new Point(0,-2147483639)
        };
        /// <summary>
        /// Eleven segment codes, written in decimal here; 32770 and 32768 are 0x8002 and 0x8000.
        /// </summary>
        private static readonly ushort[] mso_sptCurvedRightArrowSegm = new ushort[]
        {
            41732,42244,1,24576,32770,41732,4,42244,1,24576,32768
        };

        /// <summary>
        /// Twenty-three calculation entries, paired in the AutoShapeImp call with the adjust array.
        /// </summary>
        static private readonly ShapeCalculationData[] mso_sptCurvedRightDownArrowCalc = new ShapeCalculationData[]{
                new ShapeCalculationData(8192, 327, 0, 0),
                new ShapeCalculationData(8192, 328, 0, 0),
                new ShapeCalculationData(8192, 329, 0, 0),
                new ShapeCalculationData(32768, 21600, 0, 328),
                new ShapeCalculationData(32768, 21600, 0, 329),
                new ShapeCalculationData(24576, 327, 1027, 0),
                new ShapeCalculationData(57344, 328, 328, 1031),
                new ShapeCalculationData(8192, 327, 21600, 0),
                new ShapeCalculationData(24576, 1033, 1030, 0),
                new ShapeCalculationData(8193, 1029, 1, 2),
                new ShapeCalculationData(40975, 1028, 21600, 1033),
                new ShapeCalculationData(24576, 1034, 1033, 0),
                new ShapeCalculationData(24591, 1030, 1029, 21600),
                new ShapeCalculationData(32768, 21600, 0, 1036),
                new ShapeCalculationData(24576, 1029, 1030, 0),
                new ShapeCalculationData(8193, 1038, 1, 2),
                new ShapeCalculationData(24576, 1035, 1030, 0),
                new ShapeCalculationData(40960, 1035, 0, 1027),
                new ShapeCalculationData(24576, 1040, 1027, 0),
                new ShapeCalculationData(24576, 1039, 1033, 0),
                new ShapeCalculationData(8193, 327, 2, 7),
                new ShapeCalculationData(40960, 328, 0, 1044),
                new ShapeCalculationData(8193, 1030, 1, 2)
        };
        /// <summary>
        /// One text rectangle, passed to AutoShapeImp.
        /// </summary>
        private static readonly Rect[] mso_sptCurvedLeftRightArrowTextRect = new Rect[] {
                new Rect(2900, -2147483628, 18700, -2147483627)
            };
        /// <summary>
        /// Five connection points, passed as the final AutoShapeImp argument.
        /// </summary>
        private static readonly Point[] mso_sptCurvedRightArrowConnectionPoints = new Point[] {
                new Point(0, -2147483633),new Point(-2147483646, -2147483630),new Point(21600, -2147483629),new Point(-2147483646, -2147483631),new Point(21600, -2147483626)
            };
        /// <summary>
        /// Adjust array for AutoShapeImp, reassigned by DrawShapeGraph only when the geometry
        /// supplies at least one adjust value.
        /// </summary>
        private int[] mso_sptCurvedRightDownArrowDefault = new int[] { 13000, 19400, 14400 };

        /// <summary>
        /// Passes everything straight to BaseShape; no work is done until DrawShapeGraph runs.
        /// </summary>
        internal ShapeCurvedRightArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        /// <summary>
        /// Paints the arrow, then its text, and leaves the smoothing mode of _graphics as it found
        /// it.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            // Each cast drops the fraction, so Y = 30.9 and Height = 80.2 become 30 and 80.
            int xPoint = (int)_shape.X;
            int yPoint = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;

            RectangleF rectF = new RectangleF(xPoint, yPoint, width, height);

            // The state is captured before smoothing changes so the closing Restore can put back
            // the caller's setting.
            System.Drawing.Drawing2D.GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);

            int defaultAdvalue1 = 0;
            int defaultAdvalue2 = 0;
            int defaultAdvalue3 = 0;

            // If the geometry has no adjust values, the array from the previous call, or the
            // initial one, is used again.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                switch (_shape.Geometry.AdjustValues.Count)
                {
                    // Three values are copied by position, whatever their IDs are.
                    case 3:
                        defaultAdvalue1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                        defaultAdvalue2 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
                        defaultAdvalue3 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[2]).Value);
                        break;
                    // Two values are honoured only for the ID pairs 327/328, 327/329 and 328/329,
                    // in that order. IDs 327 and 329 with values 11000 and 16000 give {11000,
                    // 19400, 16000}.
                    case 2:
                        if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 328)
                        {
                            defaultAdvalue1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            defaultAdvalue2 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
                            defaultAdvalue3 = 14400;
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
                            // An unrecognised or reversed pair discards both values and falls back
                            // to {13000, 19400, 14400}.
                            defaultAdvalue1 = 13000;
                            defaultAdvalue2 = 19400;
                            defaultAdvalue3 = 14400;
                        }
                        break;
                    // One value goes to slot one for ID 327, to slot two for ID 328, and to slot
                    // three for any other ID.
                    case 1:
                        if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
                        {
                            defaultAdvalue1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            defaultAdvalue2 = 19400;
                            defaultAdvalue3 = 14400;
                        }
                        else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328)
                        {
                            defaultAdvalue1 = 13000;
                            defaultAdvalue2 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            defaultAdvalue3 = 14400;
                        }
                        else
                        {
                            defaultAdvalue1 = 13000;
                            defaultAdvalue2 = 19400;
                            defaultAdvalue3 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                        }
                        break;
                    // Only four or more values land here, and all of them are ignored.
                    default:
                        defaultAdvalue1 = 13000;
                        defaultAdvalue2 = 19400;
                        defaultAdvalue3 = 14400;
                        break;
                }

                // The values above came through Convert.ToInt32, which rounds a fractional number
                // to the nearest integer, ties to even.
                mso_sptCurvedRightDownArrowDefault = new int[3] { defaultAdvalue1, defaultAdvalue2, defaultAdvalue3 };
            }

            // The two 21600 values and both marker arguments are the same on every call; only the
            // adjust array varies.
            AutoShapeImp autoShape = new AutoShapeImp(
                                                        mso_sptCurvedRightArrowVert,
                                                        mso_sptCurvedRightArrowSegm,
                                                        mso_sptCurvedRightDownArrowCalc,
                                                        mso_sptCurvedRightDownArrowDefault,
                                                        mso_sptCurvedLeftRightArrowTextRect,
                                                        21600,
                                                        21600,
                                                        marker,
                                                        marker,
                                                        mso_sptCurvedRightArrowConnectionPoints
                                                    );

            // If IsFillFormat is true, _shape's fill colour is set to white and stays that way
            // after this method; the AutoShape below reads that colour.
            if (_shape.Fill.IsFillFormat)
            {
                _shape.Fill.FillColor = Color.White;
            }

            // Outline colour and weight come from _shape.Line, and the fill colour comes from
            // _shape.Fill as set above.
            AutoShape curvedShape = new AutoShape(AutoShapeType2003.CurvedRightArrow, xPoint, yPoint, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShape);
            // Rotation is set before Draw so that the drawing is turned like the source shape.
            curvedShape.Rotation = _shape.Rotation;

            curvedShape.Draw(_graphics, _shape, rectF);

            // Drawing the text after the shape keeps it visible above the fill.
            DrawText();

            // Ends the anti-aliased section; leaving it out would keep anti-aliasing on for later
            // drawing on _graphics.
            _graphics.Restore(state);
        }
       
    }
}
