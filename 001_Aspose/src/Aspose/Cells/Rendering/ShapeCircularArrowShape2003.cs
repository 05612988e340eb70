/*
 * Draws a circular arrow through the table-driven AutoShape path rather than a hand-built
 * GraphicsPath. DrawShapeGraph resolves three adjust values from the shape's list, matching them
 * by count and ID and falling back per value. The resolved values replace the instance's default
 * array, which is passed with the static vertex, segment, formula, text-box and connection-point
 * tables into an AutoShapeImp on a 21600 by 21600 grid. The outline, then the text, is drawn
 * inside a saved graphics state that is restored at the end.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeCircularArrowShape2003 : BaseShape
	{
		internal ShapeCircularArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape):base(g,x,y,shape){}

        /// <summary>
        /// Equals int.MinValue. Table coordinates written as marker plus a small offset lie far
        /// below every plain coordinate used here (0 to 21600), so the two kinds cannot collide.
        /// </summary>
        internal const int marker = -2147483648;

        /// <summary>
        /// Holds the three adjust values in the order handed to AutoShapeImp. It is an instance
        /// field: each draw with a non-empty adjust list overwrites it, and a shape with an empty
        /// list keeps the values set here.
        /// </summary>
        private int[] mso_sptCircularArrowDefault = new int[] { 0xb40000, 0, 5500 };

		/// <summary>
		/// Replaces the base drawing for this shape type with AutoShape, and draws the text itself
		/// before restoring the graphics state.
		/// </summary>
		internal override void  DrawShapeGraph()
		{
            // Position and size are truncated to int, so fractional coordinates are dropped before
            // both the AutoShape and the text rectangle are built.
            int x = (int)this._shape.X;
            int y = (int)this._shape.Y;
            int w = (int)this._shape.Width;
            int h = (int)this._shape.Height;
            System.Drawing.RectangleF rf = new System.Drawing.RectangleF(x, y, w, h);
            // The state saved here is restored after the text, which undoes the antialiasing set
            // just below.
            System.Drawing.Drawing2D.GraphicsState state = this._graphics.Save();
            this._graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            int adj1 = 0;
            int adj2 = 0;
            int adj3 = 0;

            if (this._shape.Geometry.AdjustValues.Count > 0)
            {
                // With three values the order alone decides. With one or two, the IDs 327, 328 and
                // 329 decide which slot each value fills, and any unmatched slot keeps the same
                // fallback as the initial array.
                switch(this._shape.Geometry.AdjustValues.Count)
                {
                    case 3:
                        adj1 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value);
                        adj2 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value);
                        adj3 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[2]).Value);
                        break;
                    // Example: IDs 327 and 329 set adj1 and adj3 from the list and leave adj2 at
                    // 0. A pair in any other order or with other IDs falls to the last branch and
                    // uses all three fallbacks.
                    case 2:
                        if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327
                            && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 328)
                        {
                            adj1 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value);
                            adj2 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value);
                            adj3 = 5500;
                        }
                        else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327
                            && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329)
                        {
                            adj1 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value);
                            adj2 = 0;
                            adj3 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value);
                        }
                        else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328
                            && ((AgdShape)this._shape.Geometry.AdjustValues[1]).ID == 329)
                        {
                            adj1 = 0xb40000;
                            adj2 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value);
                            adj3 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value);
                        }
                        else
                        {
                            adj1 = 0xb40000;
                            adj2 = 0;
                            adj3 = 5500;
                        }
                        break;
                    // A single value whose ID is neither 327 nor 328 is taken as adj3, whatever
                    // its ID.
                    case 1:
                        if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327)
                        {
                            adj1 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value);
                            adj2 = 0;
                            adj3 = 5500;
                        }
                        else if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 328)
                        {
                            adj1 = 0xb40000;
                            adj2 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value);
                            adj3 = 5500;
                        }
                        else
                        {
                            adj1 = 0xb40000;
                            adj2 = 0;
                            adj3 = System.Convert.ToInt32(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value);
                        }
                        break;
                    // Four or more values are ignored, and the fallbacks are used.
                    default:
                        adj1 = 0xb40000;
                        adj2 = 0;
                        adj3 = 5500;
                        break;
                }
                // A fresh array is stored, so values from an earlier draw never mix with these.
                this.mso_sptCircularArrowDefault = new int[3] { adj1, adj2, adj3 };
            }

			// The two 21600 arguments give the size of the coordinate grid that the tables are
			// written in, and marker is passed for both of the following arguments.
			AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptCircularArrowVert ,
				mso_sptCircularArrowSegm ,
				mso_sptCircularArrowCalc ,
				mso_sptCircularArrowDefault ,
				mso_sptCircularArrowTextRect ,
				21600,
				21600,
				marker,marker,
				mso_sptCircularArrowConnectionPoints );

            // This writes White into the shape's own fill, so the change persists on the shape
            // after this call and is visible to later readers of it.
            if (this._shape.Fill.IsFillFormat)
            {
                this._shape.Fill.FillColor = System.Drawing.Color.White;
            }

			// The AutoShape takes the truncated bounds, the line's colour and weight, and the fill
			// colour as it stands after the step above.
			AutoShape autoShape = new  AutoShape(AutoShapeType2003.CircularArrow, 
				(int) x, 
				(int) y, 
				(int) w, 
				(int) h, 
                this._shape.Line.ForeColor,
                this._shape.Line.Weight,
                this._shape.Fill.FillColor,
				autoShapeImp);
						
			// Rotation is copied so that the AutoShape gets the shape's angle.
			autoShape.Rotation = this._shape.Rotation; 

			autoShape.Draw(_graphics, this._shape, rf);

			// Text is drawn while the saved state is still active, and only then is the state
			// restored.
			base.DrawText();

			this._graphics.Restore(state);
		}
			
		/// <summary>
		/// Vertices mix plain grid points with marker-plus-offset entries. In each of these, the
		/// two offsets differ by 0 to 2.
		/// </summary>
		private static readonly Point[] mso_sptCircularArrowVert = new Point[] {            
			new Point(marker + 3, marker + 3), new Point(marker + 20, marker + 20), new Point(marker + 19, marker + 18), new Point(marker + 17, marker + 16),
            new Point(0, 0), new Point(21600, 21600),			                                    
            new Point(marker + 9, marker + 8), new Point(marker + 11, marker + 10),
			new Point(marker + 24, marker + 23), new Point(marker + 31, marker + 30),
			new Point(marker + 29, marker + 28)}; 

		/// <summary>
		/// Path segment codes read by AutoShapeImp, kept as given.
		/// </summary>
		private static readonly ushort[] mso_sptCircularArrowSegm ={0xa404, 0xa504, 0x0003, 0x6000, 0x8000 
		}; // Path  
		/// <summary>
		/// Each connection point uses the same marker-plus-offset form as the vertices.
		/// </summary>
		private static readonly Point[] mso_sptCircularArrowConnectionPoints ={	
																				  new Point(marker + 50, marker + 49),
																				  new Point(marker + 42, marker + 43),
																				  new Point(marker + 52, marker + 51),
																				  new Point(marker + 24, marker + 23),
																				  new Point(marker + 31, marker + 30),
																				  new Point(marker + 29, marker + 28)}; // connection points 
		/// <summary>
		/// The first three entries name 0x147, 0x148 and 0x149, which are 327, 328 and 329 in
		/// decimal: the same IDs the switch in DrawShapeGraph tests. The rest of the table is
		/// passed on unchanged.
		/// </summary>
		private static readonly ShapeCalculationData[] mso_sptCircularArrowCalc ={
																					 new ShapeCalculationData(0x2000, 0x147, 0, 0),
																					 new ShapeCalculationData(0x2000, 0x148, 0, 0),
																					 new ShapeCalculationData(0x2000, 0x149, 0, 0),
																					 new ShapeCalculationData(0x8000, 10800, 0, 0x149),
																					 new ShapeCalculationData(0x4009, 10800, 0x147, 0),
																					 new ShapeCalculationData(0x400a, 10800, 0x147, 0),
																					 new ShapeCalculationData(0x4009, 10800, 0x148, 0),
																					 new ShapeCalculationData(0x400a, 10800, 0x148, 0),
																					 new ShapeCalculationData(0x2000, 0x404, 10800, 0),
																					 new ShapeCalculationData(0x2000, 0x405, 0x2a30, 0),
																					 new ShapeCalculationData(0x2000, 0x406, 10800, 0),
																					 new ShapeCalculationData(0x2000, 0x407, 0x2a30, 0),
																					 new ShapeCalculationData(0x6009, 0x402, 0x147, 0),
																					 new ShapeCalculationData(0x600a, 0x402, 0x147, 0),
																					 new ShapeCalculationData(0x6009, 0x402, 0x148, 0),
																					 new ShapeCalculationData(0x600a, 0x402, 0x148, 0),
																					 new ShapeCalculationData(0x2000, 0x40c, 10800, 0),
																					 new ShapeCalculationData(0x2000, 0x40d, 0x2a30, 0),
																					 new ShapeCalculationData(0x2000, 0x40e, 10800, 0),
																					 new ShapeCalculationData(0x2000, 0x40f, 0x2a30, 0),
																					 new ShapeCalculationData(0x8000, 0x5460, 0, 0x403),
																					 new ShapeCalculationData(0x4009, 13500, 0x148, 0),
																					 new ShapeCalculationData(0x400a, 13500, 0x148, 0),
																					 new ShapeCalculationData(0x2000, 0x415, 0x2a30, 0),
																					 new ShapeCalculationData(0x2000, 0x416, 0x2a30, 0),
																					 new ShapeCalculationData(0x2000, 0x149, 0, 2700),
																					 new ShapeCalculationData(0x6009, 0x419, 0x148, 0),
																					 new ShapeCalculationData(0x600a, 0x419, 0x148, 0),
																					 new ShapeCalculationData(0x2000, 0x41a, 0x2a30, 0),
																					 new ShapeCalculationData(0x2000, 0x41b, 0x2a30, 0),
																					 new ShapeCalculationData(0x6000, 0x422, 0x424, 0),
																					 new ShapeCalculationData(0x6000, 0x423, 0x425, 0),
																					 new ShapeCalculationData(0x6009, 0x427, 0x148, 0),
																					 new ShapeCalculationData(0x600a, 0x427, 0x148, 0),
																					 new ShapeCalculationData(0x2000, 0x420, 0x2a30, 0),
																					 new ShapeCalculationData(0x2000, 0x421, 0x2a30, 0),
																					 new ShapeCalculationData(0x6009, 0x429, 0x426, 0),
																					 new ShapeCalculationData(0x600a, 0x429, 0x426, 0),
																					 new ShapeCalculationData(0x200e, 0x148, 90, 0),
																					 new ShapeCalculationData(0x8000, 0x2a30, 0, 0x428),
																					 new ShapeCalculationData(0x2001, 0x403, 1, 2),
																					 new ShapeCalculationData(0x2000, 0x428, 2700, 0),
																					 new ShapeCalculationData(0x6002, 0x411, 0x409, 0),
																					 new ShapeCalculationData(0x6002, 0x410, 0x408, 0),
																					 new ShapeCalculationData(0x6002, 0x400, 0x438, 0),
																					 new ShapeCalculationData(0x4009, 10800, 0x42c, 0),
																					 new ShapeCalculationData(0x400a, 10800, 0x42c, 0),
																					 new ShapeCalculationData(0x6009, 0x402, 0x42c, 0),
																					 new ShapeCalculationData(0x600a, 0x402, 0x42c, 0),
																					 new ShapeCalculationData(0x2000, 0x42d, 10800, 0),
																					 new ShapeCalculationData(0x2000, 0x42e, 10800, 0),
																					 new ShapeCalculationData(0x2000, 0x42f, 10800, 0),
																					 new ShapeCalculationData(0x2000, 0x430, 10800, 0),
																					 new ShapeCalculationData(0xa000, 0x401, 0, 0x400),
																					 new ShapeCalculationData(0x200e, 0, 360, 0),
																					 new ShapeCalculationData(0xa006, 0x435, 0, 0x436),
																					 new ShapeCalculationData(0x6000, 0x401, 0x437, 0)}; // formulars  
		/// <summary>
		/// A single text box on the 21600 grid, built from the four values shown.
		/// </summary>
		private static readonly Rect[] mso_sptCircularArrowTextRect ={
																		 new Rect(3200, 3200, 18400, 18400)}; // textboxes  
	}
}
