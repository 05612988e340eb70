/*
 * Draws a curved downward arrow with the same AutoShape pipeline as the circular arrow, using its
 * own tables. DrawShapeGraph picks three adjust values by count and by IDs 327, 328 and 329,
 * filling any slot not supplied from the instance's default array. It stores them in that array
 * and hands them with static vertex, segment, formula, text-box and connection-point tables to
 * AutoShapeImp on a 21600 grid. Drawing runs inside a saved graphics state, with antialiasing on,
 * and the text is drawn before the state is restored.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{

	internal class ShapeCurvedDownArrowShape2003 : BaseShape
	{
		internal ShapeCurvedDownArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape):base(g, x, y, shape){}

        /// <summary>
        /// Equals int.MinValue. Table entries written as marker plus a small offset stay apart from
        /// plain grid values such as 0, 21600 and 43200.
        /// </summary>
        internal const int marker = -2147483648;

        /// <summary>
        /// Instance field: a non-empty adjust list replaces it on each draw, while an empty list
        /// leaves these three values in force.
        /// </summary>
        private int[] mso_sptCurvedRightDownArrowDefault = new int[] { 0x32c8, 0x4bc8, 0x3840 };

		/// <summary>
		/// Replaces the base drawing with AutoShape, and draws the text before the graphics state
		/// is restored.
		/// </summary>
		internal override void  DrawShapeGraph()
		{
            // Truncation to int drops any fractional position or size before the AutoShape and the
            // text rectangle are built.
            int x = (int)this._shape.X;
            int y = (int)this._shape.Y;
            int w = (int)this._shape.Width;
            int h = (int)this._shape.Height;
            System.Drawing.RectangleF rf = new System.Drawing.RectangleF(x, y, w, h);
            System.Drawing.Drawing2D.GraphicsState state = this._graphics.Save();
            this._graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            int adj1 = 0;
            int adj2 = 0;
            int adj3 = 0;

            // A local reference to the shape's own list, used for every read below.
            System.Collections.ArrayList agdArrayList = this._shape.Geometry.AdjustValues;

            if (agdArrayList.Count > 0)
            {
                // Three values are taken in order. For one or two, the IDs choose the slot, and
                // each missing slot gets the value from the initial array.
                switch(agdArrayList.Count)
                {
                    case 3:
                        adj1 = System.Convert.ToInt32(((AgdShape)agdArrayList[0]).Value);
                        adj2 = System.Convert.ToInt32(((AgdShape)agdArrayList[1]).Value);
                        adj3 = System.Convert.ToInt32(((AgdShape)agdArrayList[2]).Value);
                        break;
                    // Example: IDs 328 and 329 set adj2 and adj3 and keep the fallback for adj1.
                    // Any other pairing of IDs gives all three fallbacks.
                    case 2:
                        if (((AgdShape)agdArrayList[0]).ID == 327
                            && ((AgdShape)agdArrayList[1]).ID == 328)
                        {
                            adj1 = System.Convert.ToInt32(((AgdShape)agdArrayList[0]).Value);
                            adj2 = System.Convert.ToInt32(((AgdShape)agdArrayList[1]).Value);
                            adj3 = 0x3840;
                        }
                        else if (((AgdShape)agdArrayList[0]).ID == 327
                            && ((AgdShape)agdArrayList[1]).ID == 329)
                        {
                            adj1 = System.Convert.ToInt32(((AgdShape)agdArrayList[0]).Value);
                            adj2 = 0x4bc8;
                            adj3 = System.Convert.ToInt32(((AgdShape)agdArrayList[1]).Value);
                        }
                        else if (((AgdShape)agdArrayList[0]).ID == 328
                            && ((AgdShape)agdArrayList[1]).ID == 329)
                        {
                            adj1 = 0x32c8;
                            adj2 = System.Convert.ToInt32(((AgdShape)agdArrayList[0]).Value);
                            adj3 = System.Convert.ToInt32(((AgdShape)agdArrayList[1]).Value);
                        }
                        else
                        {
                            adj1 = 0x32c8;
                            adj2 = 0x4bc8;
                            adj3 = 0x3840;
                        }
                        break;
                    // One value is adj1 for ID 327 and adj2 for ID 328. Any other ID makes it
                    // adj3.
                    case 1:
                        if (((AgdShape)agdArrayList[0]).ID == 327)
                        {
                            adj1 = System.Convert.ToInt32(((AgdShape)agdArrayList[0]).Value);
                            adj2 = 0x4bc8;
                            adj3 = 0x3840;
                        }
                        else if (((AgdShape)agdArrayList[0]).ID == 328)
                        {
                            adj1 = 0x32c8;
                            adj2 = System.Convert.ToInt32(((AgdShape)agdArrayList[0]).Value);
                            adj3 = 0x3840;
                        }
                        else
                        {
                            adj1 = 0x32c8;
                            adj2 = 0x4bc8;
                            adj3 = System.Convert.ToInt32(((AgdShape)agdArrayList[0]).Value);
                        }
                        break;
                    // Four or more values are ignored and the fallbacks apply.
                    default:
                        adj1 = 0x32c8;
                        adj2 = 0x4bc8;
                        adj3 = 0x3840;
                        break;
                }
                // A new array is assigned, so nothing from an earlier draw carries over.
                this.mso_sptCurvedRightDownArrowDefault = new int[3] { adj1, adj2, adj3 };
            }

			// The two 21600 arguments give the grid size that the tables are written in, and
			// marker fills both of the next two arguments.
			AutoShapeImp autoShapeImp = new AutoShapeImp(mso_sptCurvedDownArrowVert ,                	
				mso_sptCurvedDownArrowSegm ,
				mso_sptCurvedRightDownArrowCalc ,
				mso_sptCurvedRightDownArrowDefault ,
				mso_sptCurvedUpDownArrowTextRect ,
				21600,
				21600,
				marker,marker,
				mso_sptCurvedDownArrowConnectionPoints );

            // This sets the shape's own fill to White, so the change stays on the shape after the
            // call.
            if (this._shape.Fill.IsFillFormat)
            {
                this._shape.Fill.FillColor = System.Drawing.Color.White;
            }
			AutoShape autoShape = new  AutoShape(AutoShapeType2003.CurvedDownArrow, 
				(int) x, 
				(int) y, 
				(int) w, 
				(int) h, 
                this._shape.Line.ForeColor,
                this._shape.Line.Weight,
                this._shape.Fill.FillColor,
				autoShapeImp);
								
			// Rotation is copied so that the AutoShape is drawn at the shape's angle.
			autoShape.Rotation = this._shape.Rotation;

			autoShape.Draw(_graphics, this._shape, rf);

			// Drawing the text before Restore keeps it under the same antialiasing as the outline.
			base.DrawText();

			this._graphics.Restore(state);
		}

		/// <summary>
		/// Several entries are literal negative numbers in the marker range. For example,
		/// -2147483643 equals marker + 5, the same form as the marker + n entries, and 43200 is
		/// twice the grid size.
		/// </summary>
		private static readonly Point[] mso_sptCurvedDownArrowVert = new Point[] {
																					  new Point(0, 0), new Point(-2147483643, 43200), new Point(0, 21600),
																					  new Point(marker + 15, marker + 13), new Point(-2147483642, 0), new Point(-2147483634, 43200), new Point(-2147483633, -2147483635), new Point(-2147483642, 21600),
																					  new Point(0, 21600),
																					  new Point(0, 0), new Point(-2147483643, 43200), new Point(-2147483639, 0), new Point(-2147483637, -2147483646), new Point(-2147483631, -2147483646), 
																					  new Point(-2147483629, 21600), new Point(-2147483630, -2147483646), new Point(-2147483632, -2147483646), new Point(-2147483642, 0), new Point(-2147483634, 43200), new Point(marker + 16, marker + 2), new Point(-2147483640, 0), new Point(-2147483639, 0)};
		
		/// <summary>
		/// Segment codes for the path, passed to AutoShapeImp unchanged. The 0x6000 code appears
		/// twice in this table.
		/// </summary>
		private static readonly ushort[] mso_sptCurvedDownArrowSegm = new ushort[]{0xa504, 0xa304, 0x0001, 0x6000, 0x8002, 0xa504, 0x0004, 0xa304, 0x0001, 0x6000, 0x8000};
		/// <summary>
		/// Connection points mix marker offsets with the grid edges 0 and 21600.
		/// </summary>
		private static readonly Point[] mso_sptCurvedDownArrowConnectionPoints = new Point[] {new Point(marker + 15, 0), new Point(marker + 22, 21600), new Point(marker + 17, marker + 2), new Point(marker + 19, 21600), new Point(marker + 18, marker + 2)};
        /// <summary>
        /// The first three entries name 0x147, 0x148 and 0x149, which are 327, 328 and 329 in
        /// decimal: the IDs the switch above matches. The rest of the table is passed through as
        /// given.
        /// </summary>
        private static readonly ShapeCalculationData[] mso_sptCurvedRightDownArrowCalc = new ShapeCalculationData[] 
                                {new ShapeCalculationData(0x2000, 0x147, 0, 0), 
                                 new ShapeCalculationData(0x2000, 0x148, 0, 0), 
                                 new ShapeCalculationData(0x2000, 0x149, 0, 0), 
                                 new ShapeCalculationData(0x8000, 0x5460, 0, 0x148), 
                                 new ShapeCalculationData(0x8000, 0x5460, 0, 0x149),
				                    
                                 new ShapeCalculationData(0x6000, 0x147, 0x403, 0), 
                                 new ShapeCalculationData(0xe000, 0x148, 0x148, 0x407),
				                    
                                 new ShapeCalculationData(0x2000, 0x147, 0x5460, 0), 
                                 new ShapeCalculationData(0x6000, 0x409, 0x406, 0), 
                                 new ShapeCalculationData(0x2001, 0x405, 1, 2), 
                                 new ShapeCalculationData(0xa00f, 0x404, 0x5460, 0x409), 
                                 new ShapeCalculationData(0x6000, 0x40a, 0x409, 0),
				                    
                                 new ShapeCalculationData(0x600f, 0x406, 0x405, 0x5460),
				                   	
                                 new ShapeCalculationData(0x8000, 0x5460, 0, 0x40c),
                                 new ShapeCalculationData(0x6000, 0x405, 0x406, 0), 
                                 new ShapeCalculationData(0x2001, 0x40e, 1, 2),
                                 new ShapeCalculationData(0x6000, 0x40b, 0x406, 0),
                                 new ShapeCalculationData(0xa000, 0x40b, 0, 0x403),
				                    
                                 new ShapeCalculationData(0x6000, 0x410, 0x403, 0),
                                 new ShapeCalculationData(0x6000, 0x40f, 0x409, 0),
                                 new ShapeCalculationData(0x2001, 0x147, 2, 7),
                                 new ShapeCalculationData(0xa000, 0x148, 0, 0x414),
                                 new ShapeCalculationData(0x2001, 0x406, 1, 2)
                                };

		/// <summary>
		/// One text box. Its first and third values are marker offsets, and the other two are plain
		/// grid values.
		/// </summary>
		private static readonly Rect[] mso_sptCurvedUpDownArrowTextRect = new Rect[]{new Rect(marker + 20, 0xb54, marker + 21, 0x490c)}; // textboxes  
	}
}
