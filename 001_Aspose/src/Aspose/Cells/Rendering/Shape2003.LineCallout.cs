/*
 * Draws six line-callout shape variants, each a BaseShape subclass whose DrawShapeGraph follows
 * the same path. It truncates the shape's bounds to integers, saves the graphics state and turns
 * on anti-aliasing, then lays any adjust values found in the shape's geometry over per-instance
 * defaults. Those values go into an AutoShapeImp together with static vertex, segment,
 * calculation, text-rectangle and connection-point tables laid out on a 21600 by 21600 grid. An
 * AutoShape then draws that geometry with the shape's line colour, line weight, fill colour and
 * rotation. Text is drawn after the outline, and the state saved at the start is restored last.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Four-segment callout with no border: it reads eight adjust values (IDs 327 to 334), draws as
    /// AutoShapeType2003.LineCallout4NoBorder and shares its vertices and defaults with the
    /// accent-bar 4 variant. Only its segment table and type differ from that variant.
    /// </summary>
    internal class ShapeLineCalloutNoBorder4Shape2003 : BaseShape
    {
        /// <summary>
        /// Base for the vertex and connection entries written as marker plus an offset; those
        /// entries are offsets from int.MinValue rather than grid positions. The same value is also
        /// passed twice to AutoShapeImp.
        /// </summary>
        internal const int marker = int.MinValue;

        /// <summary>
        /// The first five points walk the corners of the 21600 grid and return to (0,0). The
        /// remaining four points are marker pairs using offsets 0 through 7, as many offsets as
        /// there are adjust values in this class.
        /// </summary>
        private static readonly Point[] mso_sptLineCallout4Vert = new[]
		{
		    new Point(0, 0), new Point(21600, 0), new Point(21600, 21600),
			new Point(0, 21600), new Point(0, 0), new Point(marker, marker + 1),
			new Point(marker + 2, marker + 3), new Point(marker + 4, marker + 5),
			new Point(marker + 6, marker + 7)
		};

        /// <summary>
        /// Matches the accent-bar 1 table entry for entry except the fourth, which is 3 here and 1
        /// there. It has no trailing group like the accent-bar 2, 3 and 4 tables.
        /// </summary>
        private static readonly ushort[] mso_sptLineCallout4NoBorderSegm = new ushort[]
		{
		    4, 0x6000, (ushort) (0x8000 | 16), 3, 0xaa00, 32768
		};

        /// <summary>
        /// 10800 is half of 21600, so the first four points sit at the midpoints of the top, left,
        /// bottom and right edges of the grid. The last point is a marker pair.
        /// </summary>
        private static readonly Point[] mso_sptLineCalloutConnectionPoints = new[]
		{
		    new Point(10800, 0), new Point(0, 10800), new Point(10800, 21600),
			new Point(21600, 10800), new Point(marker, marker + 1)
		};

        /// <summary>
        /// Eight entries, one for each ID from 327 to 334 in ascending order. These are the same
        /// IDs that DrawShapeGraph matches against AgdShape.ID.
        /// </summary>
        private static readonly ShapeCalculationData[] mso_sptLineCalloutCalc = new[]
		{
		    new ShapeCalculationData(0x2000, 327, 0, 0), new ShapeCalculationData(0x2000, 328, 0, 0),
			new ShapeCalculationData(0x2000, 329, 0, 0), new ShapeCalculationData(0x2000, 330, 0, 0),
			new ShapeCalculationData(0x2000, 331, 0, 0), new ShapeCalculationData(0x2000, 332, 0, 0),
			new ShapeCalculationData(0x2000, 333, 0, 0), new ShapeCalculationData(0x2000, 334, 0, 0),
		};

        /// <summary>
        /// The single text rectangle spans the whole grid, so text is laid out over the full shape
        /// box.
        /// </summary>
        private static readonly Rect[] mso_sptLineCallout1TextRect = new[]
		{
		    new Rect(0, 0, 21600, 21600)
		};

        /// <summary>
        /// Instance field rather than static: DrawShapeGraph replaces it whenever the geometry
        /// carries adjust values, and the replacement stays for later calls on the same object.
        /// Several values, such as 23400 and 25200, lie beyond 21600 and so fall outside the grid
        /// box.
        /// </summary>
        private int[] mso_sptLineCallout4Default = new[] {
            23400, 24400, 25200, 21600, 25200, 4050, 23400, 4050 };

        internal ShapeLineCalloutNoBorder4Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            // Casting a float to int truncates toward zero. X 12.8 becomes 12 and Width 100.9
            // becomes 100, and rect is built from these truncated values, so any fraction is
            // dropped before drawing.
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;
            RectangleF rect = new RectangleF(x, y, width, height);

            // The state is saved before the smoothing mode changes so that the Restore at the end
            // of the method can return the graphics object to how the caller left it.
            GraphicsState tempState = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            // Each local starts at the value in the matching slot of the default array. Only
            // adjust values whose ID matches one of 327 to 334 replace a local.
            ArrayList list = _shape.Geometry.AdjustValues;
            int adj1 = 23400;
            int adj2 = 24400;
            int adj3 = 25200;
            int adj4 = 21600;
            int adj5 = 25200;
            int adj6 = 4050;
            int adj7 = 23400;
            int adj8 = 4050;
            // With an empty list the default array field is passed unchanged. With a non-empty
            // list the field is rebuilt even if no ID matched, in which case it keeps the same
            // numbers.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                // foreach casts each element to AgdShape, so an element of any other type throws
                // InvalidCastException. When an ID appears twice, the later entry wins because
                // each match simply reassigns.
                foreach (AgdShape agd in list)
                {
                    // Convert.ToInt32 throws when the value lies outside the int range. For a
                    // floating-point Value it rounds to the nearest integer with ties to even, so
                    // 4050.5 gives 4050 and 4051.5 gives 4052.
                    if (agd.ID == 327) adj1 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 328) adj2 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 329) adj3 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 330) adj4 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 331) adj5 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 332) adj6 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 333) adj7 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 334) adj8 = Convert.ToInt32(agd.Value);
                }
                // The array order adj1 to adj8 follows IDs 327 to 334, the same order as the
                // calculation table.
                mso_sptLineCallout4Default = new[] { adj1, adj2, adj3, adj4, adj5, adj6, adj7, adj8 };
            }

            // The two 21600 arguments match the extent of the literal vertex and text-rectangle
            // coordinates.
            AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptLineCallout4Vert, mso_sptLineCallout4NoBorderSegm,
                                                       mso_sptLineCalloutCalc, mso_sptLineCallout4Default,
                                                       mso_sptLineCallout1TextRect, 21600, 21600,
                                                       marker, marker, mso_sptLineCalloutConnectionPoints);

            // When IsFillFormat is true, the fill colour on the shape itself is overwritten with
            // white before it is read for the AutoShape. The change stays on _shape after this
            // method returns.
            if (_shape.Fill.IsFillFormat) _shape.Fill.FillColor = Color.White;
            // The AutoShape receives the truncated integer bounds, the line colour and weight, the
            // possibly replaced fill colour, and the geometry built above.
            AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout4NoBorder, x, y, width, height,
                                            _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor,
                                            autoShapeImp);
            // Rotation is assigned before Draw so that the outline is drawn rotated.
            autoShape.Rotation = _shape.Rotation;
            autoShape.Draw(_graphics, _shape, rect);

            // Text is drawn after the outline so it is painted over it, while the anti-aliasing
            // set above is still in effect.
            base.DrawText();

            // Restores the state saved at the start, undoing the smoothing change made in this
            // method.
            _graphics.Restore(tempState);
        }
    }


    /// <summary>
    /// One-segment callout with an accent bar. It reads four adjust values (IDs 327 to 330) and
    /// draws as AutoShapeType2003.LineCallout1AccentBar.
    /// </summary>
    internal class ShapeLineCalloutWithAccentBar1Shape2003 : BaseShape
    {
        internal const int marker = int.MinValue;
        /// <summary>
        /// Same corner walk as the other tables, followed by two marker pairs using offsets 0
        /// through 3.
        /// </summary>
        private static readonly Point[] mso_sptLineCallout1Vert = new[] {
		                                                       		new Point(0, 0), new Point(21600, 0),
		                                                       		new Point(21600, 21600), new Point(0, 21600),
		                                                       		new Point(0, 0), new Point(marker, marker + 1),
		                                                       		new Point(marker + 2, marker + 3)
		                                                       	};
        /// <summary>
        /// Identical to the no-border 4 table except for the fourth entry, 1 here instead of 3.
        /// </summary>
        private static readonly ushort[] mso_sptLineCallout1AccentBarSegm = new ushort[] {
		                                                                        	4, 0x6000,
		                                                                        	(ushort) (0x8000 | 16), 1,
		                                                                        	0xaa00, 32768
		                                                                        };
        private static readonly Point[] mso_sptLineCalloutConnectionPoints = new[] {
		                                                               		new Point(10800, 0), new Point(0, 10800),
		                                                               		new Point(10800, 21600), new Point(21600, 10800),
		                                                               		new Point(marker, marker + 1)
		                                                               	};
        /// <summary>
        /// Lists all eight IDs 327 to 334, although this class reads and passes only four adjust
        /// values.
        /// </summary>
        private static readonly ShapeCalculationData[] mso_sptLineCalloutCalc = new[] {
		                                                                 	new ShapeCalculationData(0x2000, 327, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 328, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 329, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 330, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 331, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 332, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 333, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 334, 0, 0),
		                                                                 };
        private static readonly Rect[] mso_sptLineCallout1TextRect = new[] { new Rect(0, 0, 21600, 21600) };
				
        /// <summary>
        /// Four values. The negative -1800 lies left of or above the grid box and 24300 lies beyond
        /// 21600, so these defaults sit outside the shape rectangle.
        /// </summary>
        private int[] mso_sptLineCallout1Default = new[] { -1800, 24300, -1800, 4050 };

        internal ShapeLineCalloutWithAccentBar1Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            // Truncated to int as in the other variants, so fractional position and size are lost.
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;
            RectangleF rect = new RectangleF(x, y, width, height);

            // Save and anti-alias before any drawing, as in every variant here.
            GraphicsState tempState = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            ArrayList list = _shape.Geometry.AdjustValues;
            int adj1 = -1800;
            int adj2 = 24300;
            int adj3 = -1800;
            int adj4 = 4050;
            // Only the first four IDs are read; entries with IDs 331 to 334 are ignored in this
            // class.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                foreach (AgdShape agd in list)
                {
                    if (agd.ID == 327) adj1 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 328) adj2 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 329) adj3 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 330) adj4 = Convert.ToInt32(agd.Value);
                }
                // Rebuilt in the order 327 to 330. The new array replaces the field for any later
                // draw of this instance.
                mso_sptLineCallout1Default = new[] { adj1, adj2, adj3, adj4 };
            }
            AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptLineCallout1Vert, mso_sptLineCallout1AccentBarSegm,
                                                       mso_sptLineCalloutCalc, mso_sptLineCallout1Default,
                                                       mso_sptLineCallout1TextRect, 21600, 21600,
                                                       marker, marker, mso_sptLineCalloutConnectionPoints);

            // The fill colour on the shape is set to white in place when IsFillFormat is true, and
            // it is read back in the next statement.
            if (_shape.Fill.IsFillFormat) _shape.Fill.FillColor = Color.White;
            AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout1AccentBar, x, y, width, height,
                                            _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor,
                                            autoShapeImp);
            autoShape.Rotation = _shape.Rotation;
            // Drawn into rect, the truncated bounds built at the start of the method.
            autoShape.Draw(_graphics, _shape, rect);

            // Text goes on top of the drawn callout.
            base.DrawText();

            _graphics.Restore(tempState);
        }
    }

    /// <summary>
    /// Two-segment callout with an accent bar. It reads four adjust values (IDs 327 to 330) and
    /// draws as AutoShapeType2003.LineCallout2AccentBar.
    /// </summary>
    internal class ShapeLineCalloutWithAccentBar2Shape2003 : BaseShape
    {
        internal const int marker = int.MinValue;
        /// <summary>
        /// After the corner walk and two marker pairs, the last two points take their x from the
        /// marker+2 entry, the same x as the second marker pair. Their y values are 0 and 21600, so
        /// they span the full grid height at that x.
        /// </summary>
        private static readonly Point[] mso_sptLineCallout2AccentBarVert = new[] {
		                                                               		new Point(0, 0), new Point(21600, 0),
		                                                               		new Point(21600, 21600), new Point(0, 21600),
		                                                               		new Point(0, 0), new Point(marker, marker + 1),
		                                                               		new Point(marker + 2, marker + 3),
		                                                               		new Point(marker + 2, 0),
		                                                               		new Point(marker + 2, 21600)
		                                                               	};
        /// <summary>
        /// The first six entries equal the accent-bar 1 table. A further group of three follows,
        /// ending in 0x8000 | 35 rather than 32768.
        /// </summary>
        private static readonly ushort[] mso_sptLineCallout2AccentBarSegm = new ushort[] {
		                                                              	4, 0x6000, (ushort) (0x8000 | 16),
		                                                              	1, 0xaa00, 32768,
		                                                              	1, 0xaa00, (ushort) (0x8000 | 35)
		                                                              };
        private static readonly Point[] mso_sptLineCalloutConnectionPoints = new[] {
		                                                               		new Point(10800, 0), new Point(0, 10800),
		                                                               		new Point(10800, 21600), new Point(21600, 10800),
		                                                               		new Point(marker, marker + 1)
		                                                               	};
        private static readonly ShapeCalculationData[] mso_sptLineCalloutCalc = new[] {
		                                                                 	new ShapeCalculationData(0x2000, 327, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 328, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 329, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 330, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 331, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 332, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 333, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 334, 0, 0),
		                                                                 };
        private static readonly Rect[] mso_sptLineCallout1TextRect = new[] { new Rect(0, 0, 21600, 21600) };
				
        /// <summary>
        /// Differs from the accent-bar 1 defaults only in the first value, -8280 instead of -1800.
        /// </summary>
        private int[] mso_sptLineCallout2Default = new[] { -8280, 24300, -1800, 4050 };

        internal ShapeLineCalloutWithAccentBar2Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;
            RectangleF rect = new RectangleF(x, y, width, height);

            GraphicsState tempState = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            // The locals start from the same numbers as the default field, so a list without
            // matching IDs leaves the geometry as declared.
            ArrayList list = _shape.Geometry.AdjustValues;
            int adj1 = -8280;
            int adj2 = 24300;
            int adj3 = -1800;
            int adj4 = 4050;
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                foreach (AgdShape agd in list)
                {
                    // Later duplicates win, and values outside the int range make Convert.ToInt32
                    // throw before anything is drawn.
                    if (agd.ID == 327) adj1 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 328) adj2 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 329) adj3 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 330) adj4 = Convert.ToInt32(agd.Value);
                }
                // Kept on the instance, so a later draw without adjust values still uses these
                // numbers rather than the declared ones.
                mso_sptLineCallout2Default = new[] { adj1, adj2, adj3, adj4 };
            }
            // Vertex and segment tables specific to this class are combined with the shared
            // calculation, text-rectangle and connection tables.
            AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptLineCallout2AccentBarVert, mso_sptLineCallout2AccentBarSegm,
                                                       mso_sptLineCalloutCalc, mso_sptLineCallout2Default,
                                                       mso_sptLineCallout1TextRect, 21600, 21600,
                                                       marker, marker, mso_sptLineCalloutConnectionPoints);

            // Overwrites the shape's own fill colour when IsFillFormat is true.
            if (_shape.Fill.IsFillFormat) _shape.Fill.FillColor = Color.White;
            AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout2AccentBar, x, y, width, height,
                                            _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor,
                                            autoShapeImp);
            // Rotation is copied from the source shape before drawing.
            autoShape.Rotation = _shape.Rotation;
            autoShape.Draw(_graphics, _shape, rect);

            base.DrawText();

            // The restore runs only after both the outline and the text are drawn.
            _graphics.Restore(tempState);
        }
    }

    /// <summary>
    /// Three-segment callout with an accent bar. It reads six adjust values (IDs 327 to 332) and
    /// draws as AutoShapeType2003.LineCallout3AccentBar.
    /// </summary>
    internal class ShapeLineCalloutWithAccentBar3Shape2003 : BaseShape
    {
        internal const int marker = int.MinValue;
        /// <summary>
        /// Three marker pairs use offsets 0 through 5. The final two points take their x from
        /// marker+4, the same x as the third marker pair, and run from y 0 to y 21600.
        /// </summary>
        private static readonly Point[] mso_sptLineCallout3AccentBarVert = new[] {
		                                                               		new Point(0, 0), new Point(21600, 0),
		                                                               		new Point(21600, 21600), new Point(0, 21600),
		                                                               		new Point(0, 0), new Point(marker, marker + 1),
		                                                               		new Point(marker + 2, marker + 3),
		                                                               		new Point(marker + 4, marker + 5),
		                                                               		new Point(marker + 4, 0),
		                                                               		new Point(marker + 4, 21600)
		                                                               	};
        /// <summary>
        /// Same layout as the accent-bar 2 table except for the fourth entry, 2 here instead of 1.
        /// </summary>
        private static readonly ushort[] mso_sptLineCallout3AccentBarSegm = new ushort[] {
		                                                              	4, 0x6000, (ushort) (0x8000 | 16),
		                                                              	2, 0xaa00, 32768,
		                                                              	1, 0xaa00, (ushort) (0x8000 | 35)
		                                                              };
        private static readonly Point[] mso_sptLineCalloutConnectionPoints = new[] {
		                                                               		new Point(10800, 0), new Point(0, 10800),
		                                                               		new Point(10800, 21600), new Point(21600, 10800),
		                                                               		new Point(marker, marker + 1)
		                                                               	};
        private static readonly ShapeCalculationData[] mso_sptLineCalloutCalc = new[] {
		                                                                 	new ShapeCalculationData(0x2000, 327, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 328, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 329, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 330, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 331, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 332, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 333, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 334, 0, 0),
		                                                                 };
        private static readonly Rect[] mso_sptLineCallout1TextRect = new[] { new Rect(0, 0, 21600, 21600) };
				
        /// <summary>
        /// Six values in three x,y-style pairs following IDs 327 to 332. The two 4050 entries
        /// repeat the same second coordinate.
        /// </summary>
        private int[] mso_sptLineCallout3Default = new[] { -10080, 24300, -3600, 4050, -1800, 4050 };

        internal ShapeLineCalloutWithAccentBar3Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;
            RectangleF rect = new RectangleF(x, y, width, height);

            GraphicsState tempState = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            // The list is read as stored; no sorting is needed because each ID maps to a fixed
            // local.
            ArrayList list = _shape.Geometry.AdjustValues;
            int adj1 = -10080;
            int adj2 = 24300;
            int adj3 = -3600;
            int adj4 = 4050;
            int adj5 = -1800;
            int adj6 = 4050;
            // Only the six IDs 327 to 332 are read here; 333 and 334 are ignored.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                foreach (AgdShape agd in list)
                {
                    if (agd.ID == 327) adj1 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 328) adj2 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 329) adj3 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 330) adj4 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 331) adj5 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 332) adj6 = Convert.ToInt32(agd.Value);
                }
                // Six elements, in ID order, replacing the instance field.
                mso_sptLineCallout3Default = new[] { adj1, adj2, adj3, adj4, adj5, adj6 };
            }
            // The two 21600 arguments match the grid used by every table in this class.
            AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptLineCallout3AccentBarVert, mso_sptLineCallout3AccentBarSegm,
                                                       mso_sptLineCalloutCalc, mso_sptLineCallout3Default,
                                                       mso_sptLineCallout1TextRect, 21600, 21600,
                                                       marker, marker, mso_sptLineCalloutConnectionPoints);

            // Sets the shape's fill colour to white in place when IsFillFormat is true.
            if (_shape.Fill.IsFillFormat) _shape.Fill.FillColor = Color.White;
            AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout3AccentBar, x, y, width, height,
                                            _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor,
                                            autoShapeImp);
            // Rotation is applied before Draw.
            autoShape.Rotation = _shape.Rotation;
            autoShape.Draw(_graphics, _shape, rect);

            // Text is drawn over the callout while the saved state is still pending.
            base.DrawText();

            _graphics.Restore(tempState);
        }
    }

    /// <summary>
    /// Four-segment callout with an accent bar. It reads eight adjust values (IDs 327 to 334) and
    /// draws as AutoShapeType2003.LineCallout4AccentBar, with the same defaults as the no-border 4
    /// variant.
    /// </summary>
    internal class ShapeLineCalloutWithAccentBar4Shape2003 : BaseShape
    {
        internal const int marker = int.MinValue;
        /// <summary>
        /// Same as the no-border 4 vertices plus two points whose x comes from marker+6, the fourth
        /// marker pair's x, running from y 0 to y 21600.
        /// </summary>
        private static readonly Point[] mso_sptLineCallout4AccentBarVert = new[] {
		                                                               		new Point(0, 0), new Point(21600, 0),
		                                                               		new Point(21600, 21600), new Point(0, 21600),
		                                                               		new Point(0, 0), new Point(marker, marker + 1),
		                                                               		new Point(marker + 2, marker + 3),
		                                                               		new Point(marker + 4, marker + 5),
		                                                               		new Point(marker + 6, marker + 7),
		                                                               		new Point(marker + 6, 0),
		                                                               		new Point(marker + 6, 21600)
		                                                               	};
        /// <summary>
        /// Same layout as the accent-bar 3 table except for the fourth entry, 3 here instead of 2.
        /// </summary>
        private static readonly ushort[] mso_sptLineCallout4AccentBarSegm = new ushort[] {
		                                                              	4, 0x6000, (ushort) (0x8000 | 16),
		                                                              	3, 0xaa00, 32768,
		                                                              	1, 0xaa00, (ushort) (0x8000 | 35)
		                                                              };
        private static readonly Point[] mso_sptLineCalloutConnectionPoints = new[] {
		                                                               		new Point(10800, 0), new Point(0, 10800),
		                                                               		new Point(10800, 21600), new Point(21600, 10800),
		                                                               		new Point(marker, marker + 1)
		                                                               	};
        private static readonly ShapeCalculationData[] mso_sptLineCalloutCalc = new[] {
		                                                                 	new ShapeCalculationData(0x2000, 327, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 328, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 329, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 330, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 331, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 332, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 333, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 334, 0, 0),
		                                                                 };
        private static readonly Rect[] mso_sptLineCallout1TextRect = new[] { new Rect(0, 0, 21600, 21600) };
				
        /// <summary>
        /// Identical to the no-border 4 defaults. Some values exceed 21600 and so lie outside the
        /// grid box.
        /// </summary>
        private int[] mso_sptLineCallout4Default = new[] {
            23400, 24400, 25200, 21600, 25200, 4050, 23400, 4050 };

        internal ShapeLineCalloutWithAccentBar4Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;
            RectangleF rect = new RectangleF(x, y, width, height);

            GraphicsState tempState = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            // All eight IDs 327 to 334 are recognised here, one per local.
            ArrayList list = _shape.Geometry.AdjustValues;
            int adj1 = 23400;
            int adj2 = 24400;
            int adj3 = 25200;
            int adj4 = 21600;
            int adj5 = 25200;
            int adj6 = 4050;
            int adj7 = 23400;
            int adj8 = 4050;
            // The count check skips the rebuild for an empty list, leaving the instance field as
            // it stands.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                foreach (AgdShape agd in list)
                {
                    if (agd.ID == 327) adj1 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 328) adj2 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 329) adj3 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 330) adj4 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 331) adj5 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 332) adj6 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 333) adj7 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 334) adj8 = Convert.ToInt32(agd.Value);
                }
                // Eight elements in ID order, so position n holds the value for ID 327 + n.
                mso_sptLineCallout4Default = new[] { adj1, adj2, adj3, adj4, adj5, adj6, adj7, adj8 };
            }
            // Uses this class's accent-bar vertex and segment tables with the shared calculation,
            // text and connection tables.
            AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptLineCallout4AccentBarVert, mso_sptLineCallout4AccentBarSegm,
                                                       mso_sptLineCalloutCalc, mso_sptLineCallout4Default,
                                                       mso_sptLineCallout1TextRect, 21600, 21600,
                                                       marker, marker, mso_sptLineCalloutConnectionPoints);

            // Overwrites the shape's own fill colour with white when IsFillFormat is true.
            if (_shape.Fill.IsFillFormat) _shape.Fill.FillColor = Color.White;
            AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout4AccentBar, x, y, width, height,
                                            _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor,
                                            autoShapeImp);
            autoShape.Rotation = _shape.Rotation;
            // The outline is drawn with the rotation assigned just above.
            autoShape.Draw(_graphics, _shape, rect);

            base.DrawText();

            // Returns the graphics object to the state saved before anti-aliasing was turned on.
            _graphics.Restore(tempState);
        }
    }

    /// <summary>
    /// One-segment callout with a border. It reads four adjust values (IDs 327 to 330) and draws as
    /// AutoShapeType2003.LineCallout1, using the same vertices and defaults as the accent-bar 1
    /// variant.
    /// </summary>
    internal class ShapeLineCalloutWithBorder1Shape2003 : BaseShape
    {
        internal const int marker = int.MinValue;
        private static readonly Point[] mso_sptLineCallout1Vert = new[] {
		                                                       		new Point(0, 0), new Point(21600, 0),
		                                                       		new Point(21600, 21600), new Point(0, 21600),
		                                                       		new Point(0, 0), new Point(marker, marker + 1),
		                                                       		new Point(marker + 2, marker + 3)
		                                                       	};
        /// <summary>
        /// Six entries. It differs from the accent-bar 1 table in the third entry, 32768 instead of
        /// 0x8000 | 16, and it has no trailing group.
        /// </summary>
        private static readonly ushort[] mso_sptLineCallout1Segm = new ushort[] {
		                                                        4, 0x6000, 32768,
		                                                        1, 0xaa00, 32768
		                                                    };
        private static readonly Point[] mso_sptLineCalloutConnectionPoints = new[] {
		                                                               		new Point(10800, 0), new Point(0, 10800),
		                                                               		new Point(10800, 21600), new Point(21600, 10800),
		                                                               		new Point(marker, marker + 1)
		                                                               	};
        private static readonly ShapeCalculationData[] mso_sptLineCalloutCalc = new[] {
		                                                                 	new ShapeCalculationData(0x2000, 327, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 328, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 329, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 330, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 331, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 332, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 333, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 334, 0, 0),
		                                                                 };
        private static readonly Rect[] mso_sptLineCallout1TextRect = new[] { new Rect(0, 0, 21600, 21600) };
				
        /// <summary>
        /// Same defaults as the accent-bar 1 variant.
        /// </summary>
        private int[] mso_sptLineCallout1Default = new[] { -1800, 24300, -1800, 4050 };

        internal ShapeLineCalloutWithBorder1Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            // Bounds truncated to int, as in every variant here.
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;
            RectangleF rect = new RectangleF(x, y, width, height);

            GraphicsState tempState = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            // Locals start from the declared defaults and are overridden only by IDs 327 to 330.
            ArrayList list = _shape.Geometry.AdjustValues;
            int adj1 = -1800;
            int adj2 = 24300;
            int adj3 = -1800;
            int adj4 = 4050;
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                foreach (AgdShape agd in list)
                {
                    // For a repeated ID, the last entry in the list wins.
                    if (agd.ID == 327) adj1 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 328) adj2 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 329) adj3 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 330) adj4 = Convert.ToInt32(agd.Value);
                }
                // Replaces the instance field, so the values carry over to later draws of this
                // object.
                mso_sptLineCallout1Default = new[] { adj1, adj2, adj3, adj4 };
            }
            // The two 21600 arguments match the extent of the literal coordinates in the tables.
            AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptLineCallout1Vert, mso_sptLineCallout1Segm,
                                                       mso_sptLineCalloutCalc, mso_sptLineCallout1Default,
                                                       mso_sptLineCallout1TextRect, 21600, 21600,
                                                       marker, marker, mso_sptLineCalloutConnectionPoints);

            // Sets the shape's fill colour to white in place when IsFillFormat is true.
            if (_shape.Fill.IsFillFormat) _shape.Fill.FillColor = Color.White;
            AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout1, x, y, width, height,
                                            _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor,
                                            autoShapeImp);
            autoShape.Rotation = _shape.Rotation;
            autoShape.Draw(_graphics, _shape, rect);

            // Text is drawn on top of the bordered callout.
            base.DrawText();

            _graphics.Restore(tempState);
        }
    }

    /// <summary>
    /// Two-segment callout with a border. It uses the same vertex and segment tables as the border
    /// 1 variant and differs only in its defaults and in drawing as AutoShapeType2003.LineCallout2.
    /// </summary>
    internal class ShapeLineCalloutWithBorder2Shape2003 : BaseShape
    {
        internal const int marker = int.MinValue;
        /// <summary>
        /// Two marker pairs using offsets 0 through 3, matching the four adjust values read below.
        /// </summary>
        private static readonly Point[] mso_sptLineCallout1Vert = new[] {
		                                                       		new Point(0, 0), new Point(21600, 0),
		                                                       		new Point(21600, 21600), new Point(0, 21600),
		                                                       		new Point(0, 0), new Point(marker, marker + 1),
		                                                       		new Point(marker + 2, marker + 3)
		                                                       	};
        private static readonly ushort[] mso_sptLineCallout1Segm = new ushort[] {
		                                                        4, 0x6000, 32768,
		                                                        1, 0xaa00, 32768
		                                                    };
        private static readonly Point[] mso_sptLineCalloutConnectionPoints = new[] {
		                                                               		new Point(10800, 0), new Point(0, 10800),
		                                                               		new Point(10800, 21600), new Point(21600, 10800),
		                                                               		new Point(marker, marker + 1)
		                                                               	};
        private static readonly ShapeCalculationData[] mso_sptLineCalloutCalc = new[] {
		                                                                 	new ShapeCalculationData(0x2000, 327, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 328, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 329, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 330, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 331, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 332, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 333, 0, 0),
		                                                                 	new ShapeCalculationData(0x2000, 334, 0, 0),
		                                                                 };
        private static readonly Rect[] mso_sptLineCallout1TextRect = new[] { new Rect(0, 0, 21600, 21600) };
				
        /// <summary>
        /// Differs from the border 1 defaults only in the first value, -8280 instead of -1800.
        /// </summary>
        private int[] mso_sptLineCallout2Default = new[] { -8280, 24300, -1800, 4050 };

        internal ShapeLineCalloutWithBorder2Shape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;
            RectangleF rect = new RectangleF(x, y, width, height);

            GraphicsState tempState = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            // The locals mirror the default field, so IDs that are absent keep their declared
            // values.
            ArrayList list = _shape.Geometry.AdjustValues;
            int adj1 = -8280;
            int adj2 = 24300;
            int adj3 = -1800;
            int adj4 = 4050;
            // An empty list leaves the field untouched. A non-empty one rebuilds it from the four
            // locals.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                foreach (AgdShape agd in list)
                {
                    if (agd.ID == 327) adj1 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 328) adj2 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 329) adj3 = Convert.ToInt32(agd.Value);
                    if (agd.ID == 330) adj4 = Convert.ToInt32(agd.Value);
                }
                // Four elements in ID order, stored on the instance for later calls.
                mso_sptLineCallout2Default = new[] { adj1, adj2, adj3, adj4 };
            }
            // Combines the border 1 vertex and segment tables with this class's defaults.
            AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptLineCallout1Vert, mso_sptLineCallout1Segm,
                                                       mso_sptLineCalloutCalc, mso_sptLineCallout2Default,
                                                       mso_sptLineCallout1TextRect, 21600, 21600,
                                                       marker, marker, mso_sptLineCalloutConnectionPoints);

            // Writes white into the shape's fill colour when IsFillFormat is true, before the
            // colour is read below.
            if (_shape.Fill.IsFillFormat) _shape.Fill.FillColor = Color.White;
            AutoShape autoShape = new AutoShape(AutoShapeType2003.LineCallout2, x, y, width, height,
                                            _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor,
                                            autoShapeImp);
            autoShape.Rotation = _shape.Rotation;
            // Drawn with the rotation copied from the source shape.
            autoShape.Draw(_graphics, _shape, rect);

            base.DrawText();

            // The saved state is restored after the text is drawn.
            _graphics.Restore(tempState);
        }
    }
}
