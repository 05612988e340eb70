/*
 * Draws an oval callout, either as a plain ellipse or as an AutoShape built from static tables,
 * and lays out its text inside the ellipse. DrawShapeGraph saves the graphics state, turns on
 * anti-aliasing and reads up to two adjust values into the instance default pair. It then scales
 * them against the shape's size to choose a path. When both are positive and their scaled extents
 * fit within the bounds, it strokes and fills an ellipse; otherwise it hands the tables to
 * AutoShapeImp and draws an OvalCallout AutoShape. Both paths call the DrawText override with the
 * shape's original rectangle and restore the saved state last.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    class ShapeEllipseCalloutShape2003 : BaseShape
    {
        /// <summary>
        /// Adjust pair handed to AutoShapeImp. Replaced only when the shape has adjust values, so
        /// without them an earlier call's pair on this instance is reused.
        /// </summary>
        private int[] mso_sptWedgeEllipseCalloutDefault = new int[] { 1350, 25920 };

        #region ++Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        internal ShapeEllipseCalloutShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		    
		    
		}

		#endregion

		#region ++DrawShapeGraph

		/// <summary>
		/// Draws the ellipse callout.
		/// </summary>
		internal override void DrawShapeGraph()
		{
			// Coordinates are truncated to whole numbers before building the drawing rectangle.
			int left = (int)_shape.X;
			int top = (int)_shape.Y;
			int width = (int)_shape.Width;
			int height = (int)_shape.Height;

			RectangleF rect = new RectangleF(left, top, width, height);
                
			// Restored on both exits, after the text is drawn, so anti-aliasing stays confined to
			// this shape.
			GraphicsState preS = _graphics.Save();				
			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

			int x1 = 1350;
			int y1 = 25920;
            // Unmatched ID pairings leave x1 and y1 at the 1350 and 25920 fallbacks.
            // Three or more values use the fallbacks too.
            if (_shape.Geometry.AdjustValues.Count > 0)
			{
				switch (_shape.Geometry.AdjustValues.Count)
				{
					case 2:
						// IDs must appear in this order; the same two IDs swapped leave the
						// fallbacks in place.
						if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue1 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == (int)MsoShapeParameters.AdjustValue2)
						{
							// Convert.ToInt32 throws if a stored value cannot be represented as an
							// int.
							x1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
							y1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
						}
						else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue1 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == (int)MsoShapeParameters.ScaleY)
						{
							x1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
							y1 = 25920;
						}
						else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue2 && ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == (int)MsoShapeParameters.ScaleY)
						{
							x1 = 1350;
							// With AdjustValue2 first, y1 comes from index 0 and the ScaleY entry
							// is not read.
							y1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						}
						break;
					case 1:
						// A single value sets only its own coordinate; the other keeps its
						// fallback.
						if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue1)
						{
							x1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
							y1 = 25920;
						}
						else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == (int)MsoShapeParameters.AdjustValue2)
						{
							x1 = 1350;
							y1 = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
						}
						break;
					default:
						x1 = 1350;
						y1 = 25920;
						break;
				}
                // Saved so that the AutoShapeImp fallback below, and later calls on this instance,
                // use the chosen pair.
                mso_sptWedgeEllipseCalloutDefault = new int[] { x1, y1 };
			}
			// The extents are the rectangle's size scaled by the adjust values relative to
			// Proportion. A value equal to Proportion gives the full width or height, and Abs
			// keeps the extents non-negative.
			float eWith = (float)System.Math.Abs(rect.Width * (x1 / Proportion));
			float eHeight = (float)System.Math.Abs(rect.Height * (y1 / Proportion));
			
			Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);

			// The plain ellipse is used only when both adjust values are positive and both scaled
			// extents fit within the bounds; any other case falls through to the AutoShape.
			if (x1 > 0 && y1 > 0)
			{
				if(eWith <= rect.Width && eHeight <= rect.Height)
				{
					if (!_shape.Line.IsNoLine)
					{
						// The outline is stroked before the fill, so the fill paints over the
						// inner half of the stroke.
						_graphics.DrawEllipse(pen, rect);
					}
					if (!_shape.Fill.IsNoFill)
					{
                        System.Drawing.Drawing2D.GraphicsPath gph = new GraphicsPath();
						// The fill brush is built from a rectangular path equal to the bounds, so
						// the brush covers the whole ellipse area.
						gph.AddRectangle(rect);
                        System.Drawing.Brush fillColor = UtilShape2003.GetFillBrush(_shape.Fill, gph);
                        _graphics.FillEllipse(fillColor, rect);
                        // The brush and the path are disposed here because nothing uses them after
                        // the fill.
                        fillColor.Dispose();
                        gph.Dispose();
					}
					DrawText(_shape.OriginalRect);
					
					// Restore before the early return so both exits leave the graphics state as
					// they found it.
					_graphics.Restore(preS);
					
					return;
				}
			}
						
			AutoShapeImp autoShapeImpWrap = new AutoShapeImp(mso_sptWedgeEllipseCalloutVert, mso_sptWedgeEllipseCalloutSegm, mso_sptWedgeEllipseCalloutCalc,
				mso_sptWedgeEllipseCalloutDefault, mso_sptWedgeEllipseCalloutTextRect, 21600, 21600, 
				marker, marker, mso_sptWedgeEllipseCalloutConnectionPoints);
						
			// When the fill reports IsFillFormat, the shape's own FillColor is set to white and
			// stays changed after drawing.
			if (_shape.Fill.IsFillFormat) _shape.Fill.FillColor = Color.White;
			AutoShape autoShape = new AutoShape(AutoShapeType2003.OvalCallout, left, top, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, autoShapeImpWrap);


            autoShape.Rotation = _shape.Rotation;
            autoShape.Draw(_graphics, _shape, rect);

			DrawText(_shape.OriginalRect);
			
			_graphics.Restore(preS);
		}

		#endregion

		#region ++DrawText
		/// <summary>
		/// Draw the Text of ellipse Callout.
		/// </summary>
		/// <param name="rectText"></param>
		internal override void DrawText(RectangleF rectText)
		{
			// Any flip or rotation on the graphics is dropped first, so the text is laid out in
			// the root transform rather than with the shape's transforms.
			_graphics.RestoreRootTransorm();

            // Get the margin of rectText at here.
			rectText = ShapeHelperShape2003.GetInnerRectOfEllipse(rectText);
			if (!_shape.Line.IsNoLine)
			{
				// Shrinks each side by half the line weight. For example, a 4-point line takes 2
				// points off every edge, keeping text off the stroke.
				rectText.Inflate(-_shape.Line.Weight / 2.0f, -_shape.Line.Weight / 2.0f);
			}

            // Check the Horizontal alignment is left or right
			float textOffsetWidth = UtilShape2003.GetTextOffSetWidth(_shape.Font.Size);
			// Top is treated as a left alignment and Bottom as a right alignment. The extra offset
			// applies only when the matching margin truncates to 0, so a margin of 0.5 still gets
			// it.
			if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)//Left
			{
				if ((int)_shape.TextFrame.LeftMargin == 0)
				{
					rectText.X += textOffsetWidth;
				}
			}
			else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)//Right
			{
				if ((int)_shape.TextFrame.RightMargin == 0)
				{
					rectText.Width -= textOffsetWidth;
				}
			}

            // Get the rect of the text by the text of the margin
			rectText.X += _shape.TextFrame.LeftMargin;
			// The margins are applied after the alignment offset, so both shifts add up on the
			// left side.
			rectText.Width -= _shape.TextFrame.LeftMargin + _shape.TextFrame.RightMargin;

			rectText.Y += _shape.TextFrame.TopMargin;
			rectText.Height -= _shape.TextFrame.TopMargin+ _shape.TextFrame.BottomMargin;

			// A box shorter than one line of text is grown evenly to the font height. For example,
			// a height of 10 with a font height of 14 grows by 2 on each side. If that exceeds the
			// original height of, say, 12, only the height is cut back to 12 and Y stays 2 above
			// its old value.
			if (rectText.Height < _shape.Font.Height)
			{
                rectText.Inflate(0.0f, (_shape.Font.Height - rectText.Height) / 2.0f);
				if (rectText.Height > _shape.OriginalRect.Height) rectText.Height = _shape.OriginalRect.Height;
			}
            
            // Text consisting of a single newline is not drawn, but the rectangle work above still
            // runs.
            if (_shape.Text.Equals("\n")) return;

			UtilShape2003.DrawText(_graphics, _shape, rectText, _shape.Text, _shape.TextOrientation, _shape.Font, _shape.FontColor, _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment);
		}

        #endregion

        internal const int marker = -2147483648;
        /// <summary>
        /// Two corner points span the full 21600 space; the remaining entries start from
        /// int.MinValue through marker and are not coordinates.
        /// </summary>
        private static readonly Point[] mso_sptWedgeEllipseCalloutVert = new Point[5]
			{
				new Point(0, 0),							 // pos of start arrow
				new Point(21600, 21600), 					 // pos of ellipse end of arrow
				new Point(marker, -2147483647), 		     // adj value 1 for pos of arrow   
				new Point(-2147483646, -2147483645),		 // adj value 2 for pos of arrow 
				new Point(-2147483644, -2147483643)			 // Scaling factor y						
			};

		private static readonly ushort[] mso_sptWedgeEllipseCalloutSegm = new ushort[]
			{
				0xB504, 1, 
				0x6000, 0x8000
			};

		/// <summary>
		/// Eight points around the ellipse at the four edge midpoints and four diagonal positions,
		/// followed by one trailing entry built from values near int.MinValue.
		/// </summary>
		private static readonly Point[] mso_sptWedgeEllipseCalloutConnectionPoints = new Point[]
			{
				new Point(10800, 0), new Point(3160, 3160), new Point(0, 10800), new Point(3160, 18440), new Point(10800, 21600), 
				new Point(18440, 18440), new Point(21600, 10800), new Point(18440, 3160), new Point(-2147483644, -2147483643)
			};

		private static readonly ShapeCalculationData[] mso_sptWedgeEllipseCalloutCalc = new ShapeCalculationData[15]
			{
				new ShapeCalculationData((ushort)0x4000, (ushort)0x2A30, (ushort)1030, (ushort)0),	// x ellipse radius		= width /2
				new ShapeCalculationData((ushort)0x4000, (ushort)0x2A30, (ushort)1031, (ushort)0),	// y ellipse radius		= height/2
				new ShapeCalculationData((ushort)0x4000, (ushort)0x2A30, (ushort)1032, (ushort)0),	// x ellipse middle		= left + width/2
				new ShapeCalculationData((ushort)0x4000, (ushort)0x2A30, (ushort)1033, (ushort)0),	// y ellipse middle		= top + height/2
				new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue1, 0, 0),	// adjustable value 1
				new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue2, 0, 0),	// adjustable value 2
				new ShapeCalculationData((ushort)0x4009, (ushort)0x2A30, (ushort)1034, (ushort)0),	// (adjval1-1/2)*width
				new ShapeCalculationData((ushort)0x400A, (ushort)0x2A30, (ushort)1034, (ushort)0),	// ((1-adjval1) - 1/2)*width
				new ShapeCalculationData((ushort)0x4009, (ushort)0x2A30, (ushort)1035, (ushort)0),	//(adjval2-1/2)*height
				new ShapeCalculationData((ushort)0x400A, (ushort)0x2A30, (ushort)1035, (ushort)0),	//((1-adjval2) - 1/2)*height
				new ShapeCalculationData((ushort)0x200E, (ushort)1036, (ushort)0x0000, (ushort)0x000B),
				new ShapeCalculationData((ushort)0x200E, (ushort)1036, (ushort)0x000B, (ushort)0x0000),
				new ShapeCalculationData((ushort)0x6008, (ushort)1038, (ushort)1037, (ushort)0),
				new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue1, 0, 10800),
				new ShapeCalculationData(8192, (int)MsoShapeParameters.AdjustValue2, 0, 10800)
			};

		/// <summary>
		/// Text area from (3200, 3200) to (18400, 18400) in the 21600 space. DrawText does not use
		/// it and takes its box from GetInnerRectOfEllipse instead.
		/// </summary>
		private static readonly Rect[] mso_sptWedgeEllipseCalloutTextRect = new Rect[]
			{
				new Rect(new Point(3200, 3200), new Point(18400, 18400))
			};
    }
}
