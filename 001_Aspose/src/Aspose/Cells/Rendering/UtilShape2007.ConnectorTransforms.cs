/*
 * Computes sizes, offsets, paths and matrices used when drawing connectors, line arrowheads and
 * block-arrow shapes. GetConnectorOffset asks GetInternalArrowAreaNew for the extent of each
 * arrowhead. It then folds flips into an equivalent rotation before deciding which end pads which
 * side. GetAcctualRectByDrawPath builds an arrow outline, rotates its points with
 * GetTransformAsLine and bounds them, and may assign Width and Height on the passed shape first.
 * GetLineCapHeadSize and GetPenCustomCapSize size arrowheads for pens. The methods share no state
 * beyond their arguments.
 */
using System;
using STW = System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Geometry;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Charts;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal;

namespace Aspose.Cells.Rendering
{
	internal partial struct  UtilShape2007
	{
		/// <summary>
		/// Looks up an arrowhead's two extents from fixed tables, chosen by line weight (up to 1,
		/// or above 1), head width, head length and style. Cases with no matching branch leave the
		/// ref value as the caller passed it, so callers must initialize both refs.
		/// </summary>
		private static void GetInternalArrowAreaNew(ArrowheadStyleType headStyle, ArrowheadWidthType headWidth, ArrowheadLengthType headLength, ShapeLineFormat line, ref float width, ref float height)
		{
			// Thin-line tables. For example, a weight of 0.75 with Medium width and style Arrow
			// gives width 7.
			if (line.Weight <= 1)
			{
				// Short width has no default branch, so any style other than the five listed keeps
				// the incoming width.
				if (headWidth == ArrowheadWidthType.Short)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.ArrowDiamond:
						case ArrowheadStyleType.ArrowOval:
						case ArrowheadStyleType.ArrowOpen:
							width = 6.5f;
							break;
						case ArrowheadStyleType.Arrow:
						case ArrowheadStyleType.ArrowStealth:
							width = 4.5f;
							break;
					}
					
				}
				else if (headWidth == ArrowheadWidthType.Medium)
				{
					// Here ArrowOpen and unlisted styles share the default of 9.
					switch (headStyle)
					{
						case ArrowheadStyleType.ArrowDiamond:
						case ArrowheadStyleType.ArrowOval:
							width = 13f;
							break;
						case ArrowheadStyleType.Arrow:
						case ArrowheadStyleType.ArrowStealth:
							width = 7f;
							break;
						case ArrowheadStyleType.ArrowOpen:
						default:
							width = 9f;
							break;
					}
				}
				else
				{
					// The widest setting: diamond and oval heads get 23, every other style 12.5.
					switch (headStyle)
					{
						case ArrowheadStyleType.ArrowDiamond:
						case ArrowheadStyleType.ArrowOval:
							width = 23f;
							break;
						case ArrowheadStyleType.Arrow:
						case ArrowheadStyleType.ArrowStealth:
							width = 12.5f;
							break;
						case ArrowheadStyleType.ArrowOpen:
						default:
							width = 12.5f;
							break;
					}
				}
				// The length lookup runs independently of the width lookup, keyed by the same
				// style.
				if (headLength == ArrowheadLengthType.Narrow)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.ArrowDiamond:
						case ArrowheadStyleType.ArrowOval:
							height = 6.5f;
							break;
						case ArrowheadStyleType.Arrow:
						case ArrowheadStyleType.ArrowStealth:
							height = 4.5f;
							break;
						case ArrowheadStyleType.ArrowOpen:
						default:
							height = 6;
							break;
					}
					
				}
				else if (headLength == ArrowheadLengthType.Medium)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.ArrowDiamond:
						case ArrowheadStyleType.ArrowOval:
							height = 10;
							break;
						case ArrowheadStyleType.Arrow:
						case ArrowheadStyleType.ArrowStealth:
							height = 7;
							break;
						case ArrowheadStyleType.ArrowOpen:
						default:
							height = 8.5f;
							break;
					}
				}
				else
				{
					// For the longest setting, ArrowOpen matches Arrow and ArrowStealth at 12.5,
					// while diamond and oval grow to 18.
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
						case ArrowheadStyleType.ArrowStealth:
						case ArrowheadStyleType.ArrowOpen:
							height = 12.5f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
						case ArrowheadStyleType.ArrowOval:
							height = 18;
							break;
						default:
							height = 12.5f;
							break;
					}
				}
			}
			else
			{
				// Heavier lines use a separate table with no default branches, so unlisted styles
				// leave both refs unchanged.
				if (headWidth == ArrowheadWidthType.Short)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.ArrowDiamond:
						case ArrowheadStyleType.ArrowOval:
						case ArrowheadStyleType.ArrowOpen:
							width = 10f;
							break;
						case ArrowheadStyleType.Arrow:
						case ArrowheadStyleType.ArrowStealth:
							width = 4f;
							break;
					}
				}
				else if (headWidth == ArrowheadWidthType.Medium)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.ArrowDiamond:
						case ArrowheadStyleType.ArrowOval:
						case ArrowheadStyleType.ArrowOpen:
							width = 14f;
							break;
						case ArrowheadStyleType.Arrow:
						case ArrowheadStyleType.ArrowStealth:
							width = 8f;
							break;
					}
				}
				else
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.ArrowDiamond:
						case ArrowheadStyleType.ArrowOval:
						case ArrowheadStyleType.ArrowOpen:
							width = 20f;
							break;
						case ArrowheadStyleType.Arrow:
						case ArrowheadStyleType.ArrowStealth:
							width = 16f;
							break;
					}
				}
				// Narrow length: diamond, oval and open heads get 10, the plain and stealth arrows
				// 4.
				if (headLength == ArrowheadLengthType.Narrow)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.ArrowOval:
						case ArrowheadStyleType.ArrowOpen:
						case ArrowheadStyleType.ArrowDiamond:
							height = 10f;
							break;
						case ArrowheadStyleType.Arrow:
						case ArrowheadStyleType.ArrowStealth:
							height = 4;
							break;
					}
				}
				else
				{
					if (headLength == ArrowheadLengthType.Medium)
					{
						switch (headStyle)
						{
							case ArrowheadStyleType.ArrowDiamond:
							case ArrowheadStyleType.ArrowOval:
							case ArrowheadStyleType.ArrowOpen:
								height = 14f;
								break;
							case ArrowheadStyleType.Arrow:
							case ArrowheadStyleType.ArrowStealth:
								height = 8f;
								break;
						}
						
					}
					else
					{
						switch (headStyle)
						{
							case ArrowheadStyleType.ArrowOval:
							case ArrowheadStyleType.ArrowOpen:
							case ArrowheadStyleType.ArrowDiamond:
								height = 20f;
								break;
							case ArrowheadStyleType.Arrow:
							case ArrowheadStyleType.ArrowStealth:
								height = 16f;
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns four padding values for a connector. Entries 0 and 1 are shifts taken from half
		/// of one end's extent. Entries 2 and 3 are totals of both ends' half extents, plus the
		/// line weight on one axis. The axes swap between the 0/180 and 90/270 cases.
		/// </summary>
		internal static float[] GetConnectorOffset(ShapeShape2007 shape, bool nonRotationCal)
		{
			// Any rotation other than 0, 90, 180 or 270 after normalization matches no case below,
			// so all four entries stay zero.
			float[] result = new float[4];
			float beginWidth = 0;
			float beginHeight = 0;
			float endWidth = 0;
			float endHeight = 0;

			if (shape.Line.BeginheadStyle != ArrowheadStyleType.None)
			{
				// The refs are passed height-first, so the width-table value lands in beginHeight
				// and the length-table value in beginWidth; the same holds for the end head.
				GetInternalArrowAreaNew(shape.Line.BeginheadStyle, shape.Line.BeginheadWidth, shape.Line.BeginheadLength, shape.Line, ref beginHeight, ref beginWidth);
			}
			if (shape.Line.EndheadStyle != ArrowheadStyleType.None)
			{
				GetInternalArrowAreaNew(shape.Line.EndheadStyle, shape.Line.EndheadWidth, shape.Line.EndheadLength, shape.Line, ref endHeight, ref endWidth);
			}
			// Only diamond and oval ends add half their length-table extent along the line; other
			// styles contribute nothing there.
			bool isBeginDiamond = (shape.Line.BeginheadStyle == ArrowheadStyleType.ArrowDiamond || shape.Line.BeginheadStyle == ArrowheadStyleType.ArrowOval);
			bool isEndDiamond = (shape.Line.EndheadStyle == ArrowheadStyleType.ArrowDiamond || shape.Line.EndheadStyle == ArrowheadStyleType.ArrowOval);

			// With nonRotationCal the shape's rotation is ignored, but its flip flags still take
			// part in the normalization below.
			int rotation = nonRotationCal ? 0 : shape.Rotation;
			bool isVFlip = shape.IsVerticalFlipped;
			bool isHFlip = shape.IsHorizonalFlipped;
			// Rewrites flip-and-rotation combinations into an equivalent rotation with fewer
			// flips, so the switch needs only four cases. For example, rotation 0 with only a
			// horizontal flip becomes 180 with a vertical flip, and both flips at 0 become a plain
			// 180. Combinations not listed, such as 270 with one flip, pass through unchanged.
			if (rotation == 0 && shape.IsHorizonalFlipped && !shape.IsVerticalFlipped)
			{
				rotation = 180;
				isVFlip = true;
				isHFlip = false;
			}
			else if (rotation == 0 && shape.IsHorizonalFlipped && shape.IsVerticalFlipped)
			{
				rotation = 180;
				isHFlip = false;
				isVFlip = false;
			}
			else if (rotation == 90 && shape.IsHorizonalFlipped && !shape.IsVerticalFlipped)
			{
				rotation = 270;
				isHFlip = false;
				isVFlip = true;
			}
			else if (rotation == 90 && !shape.IsHorizonalFlipped && shape.IsVerticalFlipped)
			{
				rotation = 270;
				isHFlip = true;
				isVFlip = false;
			}
			else if (rotation == 180 && shape.IsHorizonalFlipped && !shape.IsVerticalFlipped)
			{
				rotation = 0;
				isHFlip = false;
				isVFlip = true;
			}
			else if (rotation == 180 && shape.IsHorizonalFlipped && shape.IsVerticalFlipped)
			{
				rotation = 0;
				isHFlip = false;
				isVFlip = false;
			}
			else if (rotation == 270 && shape.IsHorizonalFlipped && shape.IsVerticalFlipped)
			{
				rotation = 90;
				isHFlip = false;
				isVFlip = false;
			}

			// For example, plain Arrow heads at both ends, Medium/Medium, weight 1, rotation 0:
			// each extent is 7, no end is a diamond, so the result is {0, 0, 0, 3.5 + 3.5 + 1 =
			// 8}.
			switch (rotation)
			{
				case 0:
					result[0] = isBeginDiamond ? -beginWidth / 2 : 0;
					result[1] = isVFlip ? -endHeight / 2 : 0;
					result[2] = (isBeginDiamond ? beginWidth / 2 : 0) + (isEndDiamond ? endWidth / 2 : 0);
					result[3] = beginHeight / 2 + endHeight / 2 + shape.Line.Weight;
					break;
				case 90:
					// At 90 degrees the beginning head supplies the shift only when both flips
					// remain set; otherwise the end head does.
					if (isVFlip && isHFlip)
					{
						result[0] = -beginHeight / 2;
					}
					else result[0] = -endHeight / 2;


					if (isVFlip && isHFlip)
					{
						result[1] = isEndDiamond ? endWidth / 2 : 0;
					}
					else result[1] = isBeginDiamond ? beginWidth / 2 : 0;

					result[2] = beginHeight / 2 + endHeight / 2 + shape.Line.Weight;
					result[3] = (isBeginDiamond ? beginWidth / 2 : 0) + (isEndDiamond ? endWidth / 2 : 0);
					break;
				case 180:
					result[0] = isEndDiamond ? -endWidth / 2 : 0;
					result[1] = isVFlip ? -beginHeight / 2 : 0;
					result[2] = (isBeginDiamond ? beginWidth / 2 : 0) + (isEndDiamond ? endWidth / 2 : 0);
					result[3] = beginHeight / 2 + endHeight / 2 + shape.Line.Weight;
					break;
				case 270:
					// At 270 each flip flag is tested on its own, unlike the 90 case, which needs
					// both.
					if (isHFlip)
					{
						result[0] = -beginHeight / 2;
					}
					else result[0] = -endHeight / 2;

					if (isVFlip)
					{
						result[1] = isEndDiamond ? endWidth / 2 : 0;
					}
					else result[1] = isBeginDiamond ? beginWidth / 2 : 0;
					result[2] = beginHeight / 2 + endHeight / 2 + shape.Line.Weight;
					result[3] = (isBeginDiamond ? beginWidth / 2 : 0) + (isEndDiamond ? endWidth / 2 : 0);
					break;
			}
			return result;
		}
		/// <summary>
		/// Builds a custom geometry with one adjust value, one guide, one handle and a single
		/// unfilled path of a move and three lines. It lays that geometry out at the shape's X/Y
		/// with the OriginalRect size and returns the first path created.
		/// </summary>
		internal static GraphicsPath GetElbowConnectorNew(ShapeShape2007 _shape)
		{

			long adj1 = 0;
			// Without a geometry or adjust values, adj1 falls back to 50000.
			if (_shape.Geometry != null && _shape.Geometry.AdjustValues.Count > 0)
			{
				adj1 = System.Convert.ToInt64(_shape.Geometry.AdjustValues[0]);
				// A negative adj1 is made positive only when the shape is horizontally flipped,
				// not rotated 180, and taller than wide. For example, -20000 becomes 20000.
				if (_shape.IsHorizonalFlipped && _shape.Rotation != 180 && adj1 < 0 && _shape.Width < _shape.Height)
				{
					adj1 = Math.Abs(adj1);
				}
			}
			else
			{
				adj1 = (long)(50000);
			}

			Geometry2D geo = new Geometry2D(
				   new AdjustValueEx[] {
					   new AdjustValueEx("adj1", adj1),
				   },
				   new GeometryGuideEx[] {
					   new GeometryGuideEx("x1",
					GeometryGuideOperationEx.MultiplyDivide,
						-27273042329602L,
						27273042316901L,
						100000L,
						false)
				   },
				   null,
				   new AdjustHandle[] {
					 new AdjustHandle(false,
						27273042316901L,
						-2147483647L,
						2147483647L,
						long.MaxValue,
						long.MaxValue,
						long.MaxValue,
						-27273042329612L,
						(long)-27273042329607L)
				   },
				   new PathEx[] { 
					new PathEx(
                   			new PathCommandEx[]{PathCommandEx.MoveTo, PathCommandEx.LineTo, PathCommandEx.LineTo,PathCommandEx.LineTo},
							new long[]{
								-27273042329608, -27273042329609,
								-27273042329612, -27273042329609,
								-27273042329612, -27273042329611,
								-27273042329610, -27273042329611
								},
							0L, 0L,
							PathFillModeEx.None,
							true, true),
				   },
				   new AdjustmentPoint(-27273042329608, -27273042329609),
				   new AdjustmentPoint(-27273042329610, -27273042329611));
			// Marked Custom so the geometry is laid out from the definition above rather than from
			// a preset.
			geo.Preset = ShapeTypeEx.Custom;
			float tmpXX = _shape.X;
			float tmpYY = _shape.Y;
			// The position comes from X/Y, but the size comes from OriginalRect, not from
			// Width/Height.
			float tmpW = _shape.OriginalRect.Width;
			float tmpH = _shape.OriginalRect.Height;
			RectangleF actSize = new RectangleF(tmpXX, tmpYY, tmpW, tmpH);
			GraphicsPath[] gPaths = geo.CreateShapeElements(actSize.X, actSize.Y, actSize.Width, actSize.Height);
			// Only the first path is handed back; CreateShapeElements may create more.
			return gPaths[0];
		}
		/// <summary>
		/// Returns the bounds of a block arrow as drawn: its outline rotated about the shape's
		/// center and grown by half the line weight. Other shape types get OriginalRect plus the
		/// same growth.
		/// </summary>
		internal static RectangleF GetAcctualRectByDrawPath(ShapeShape2007 shape)
		{
			// Copied before the zero-size fix-up below, so the rectangle given to the generators
			// keeps OriginalRect's size, while shape.Width/Height may change.
			RectangleF result = new RectangleF(shape.OriginalRect.X, shape.OriginalRect.Y, shape.OriginalRect.Width, shape.OriginalRect.Height);

			// A zero width is replaced by the source shape's point width converted to pixels. If
			// that is zero as well, 0.001 keeps it nonzero.
			if (shape.OriginalRect.Width == 0)
			{
				shape.Width = UtilDrawing.ToPixel(shape.SourceShape.WidthPt);
				if (shape.Width == 0)
					shape.Width = 0.001f;
			}
			if (shape.OriginalRect.Height == 0)
			{
				shape.Height = UtilDrawing.ToPixel(shape.SourceShape.HeightPt);
				if (shape.Height == 0)
					shape.Height = 0.001f;
			}

			GraphicsPath gp = null;
			// Only these four arrow types produce an outline; for any other type gp stays null and
			// the bounds are not rotated.
			switch (shape.AutoShapeType)
			{
				case AutoShapeType.RightArrow:
					gp = ShapeRightArrowShape2007.GenerateGraphs(shape, result, false);
					break;
				case AutoShapeType.DownArrow:
					gp = ShapeDownArrowShape2007.GenerateGraphs(shape, result, false);
					break;
				case AutoShapeType.UpArrow:
					// The up-arrow generator returns two paths; only the first is needed, so the
					// second is disposed at once.
					GraphicsPath[] upArrowPaths = ShapeUpArrowShape2007.GetGraphs(shape, result, false);
					upArrowPaths[1].Dispose();
					gp = upArrowPaths[0];
					break;
				case AutoShapeType.LeftArrow:
					gp = ShapeLeftArrowShape2007.GenerateGraphs(shape, result, false);
					break;
			}
			if (gp != null)
			{
				// PathPoints returns a copy of the points, so transforming them leaves gp
				// untouched, and gp can be disposed right after.
				PointF[] points = gp.PathPoints;
				Matrix m = GetTransformAsLine(shape);
				m.TransformPoints(points);
				m.Dispose();
				gp.Dispose();
				result = UtilShape2003.GetRectFromPoints(points);
			}
			// Grows each side by half the stroke. For example, weight 2 adds 1 on every side, so
			// width and height each grow by 2.
			result.Inflate(shape.Line.Weight / 2f, shape.Line.Weight / 2f);
			return result;
		}
		/// <summary>
		/// Builds a rotation about the center of the shape's X/Y/Width/Height box, with no flips.
		/// Because Matrix operations prepend by default, points are first moved so the center is at
		/// the origin, then rotated, then moved back.
		/// </summary>
		internal static Matrix GetTransformAsLine(ShapeShape2007 shape)
		{
			Matrix compTrans = new Matrix();
			RectangleF actRect = new RectangleF(shape.X, shape.Y, shape.Width, shape.Height);
			PointF center = new PointF(actRect.X + actRect.Width / 2, actRect.Y + actRect.Height / 2);
			compTrans.Translate(UtilDrawing.ToPointNetNoChange(center.X), UtilDrawing.ToPointNetNoChange(center.Y));
			compTrans.Rotate(shape.Rotation);
			compTrans.Translate(-UtilDrawing.ToPointNetNoChange(center.X), -UtilDrawing.ToPointNetNoChange(center.Y));
			return compTrans;
		}

		/// <summary>
		/// Builds the shape's flip-then-rotate transform about its center. RotateAt prepends, so
		/// points are rotated first and then mirrored. Each flip maps x to 2*cx - x; for example,
		/// with cx = 50, x = 10 becomes 90.
		/// </summary>
		internal static Matrix CalcTransform(ShapeShape2007 shape)
		{
			float cx, cy;
			if (!shape.IsInGroup)
			{
				// Outside a group, a shape whose rotation falls in the 45 to 135 band takes its
				// center with the X and Y roles swapped: cx from Y and Height, cy from X and
				// Width.
				if (shape.IsRotation45_135)
				{
					cx = (float)(shape.Y + shape.Height / 2);
					cy = (float)(shape.X + shape.Width / 2);
				}
				else
				{
					cx = (float)(shape.X + shape.Width / 2);
					cy = (float)(shape.Y + shape.Height / 2);
				}
			}
			else
			{
				cx = (float)(shape.X + shape.Width / 2);
				cy = (float)(shape.Y + shape.Height / 2);
			}
			Matrix ret = new Matrix(shape.IsHorizonalFlipped ? -1 : 1, 0, 0, shape.IsVerticalFlipped ? -1 : 1,
				shape.IsHorizonalFlipped ? UtilDrawing.ToPointNetNoChange(cx * 2) : 0,
				shape.IsVerticalFlipped ? UtilDrawing.ToPointNetNoChange(cy * 2) : 0);

			// A single flip reverses the direction of rotation, so the angle is negated when
			// exactly one flip is set; two flips cancel out and keep the angle.
			ret.RotateAt(shape.IsHorizonalFlipped ^ shape.IsVerticalFlipped ? -shape.Rotation : shape.Rotation, new PointF(UtilDrawing.ToPointNetNoChange(cx), UtilDrawing.ToPointNetNoChange(cy)));

			return ret;
		}

		/// <summary>
		/// Sizes an arrowhead for a pen cap in three weight bands: up to 1, between 1 and 2, and 2
		/// or more. The first two bands use fixed tables. The last band computes sizes from the
		/// rounded weight and, for computed styles, divides them by that weight.
		/// </summary>
		internal static SizeF GetLineCapHeadSize(ArrowheadStyleType headStyle, ArrowheadWidthType headWidth, ArrowheadLengthType headLength, ShapeLineFormat line)
		{
			float retWidth = 0f;
			float retHeight = 0f;
			if (line.Weight <= 1)
			{
				#region 线宽 1pt
				#region 箭头类型
				if (headWidth == ArrowheadWidthType.Short)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retWidth = 2.5f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retWidth = 6f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retWidth = 4f;
							break;
					}
				}
				else if (headWidth == ArrowheadWidthType.Medium)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retWidth = 8f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retWidth = 4f;
							break;
					}
				}
				else
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retWidth = 10f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retWidth = 12f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retWidth = 10f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retWidth = 4f;
							break;
					}
				}
				#endregion
				#region 箭头长度
				if (headLength == ArrowheadLengthType.Narrow)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retHeight = 3f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retHeight = 4f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retHeight = 6f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retHeight = 4f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retHeight = 4f;
							break;
					}
				}
				else if (headLength == ArrowheadLengthType.Medium)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retHeight = 4f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retHeight = 4f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retHeight = 10f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retHeight = 4f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retHeight = 4f;
							break;
					}
				}
				else
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retHeight = 6f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retHeight = 10f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retHeight = 12f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retHeight = 10f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retHeight = 6f;
							break;
					}
				}
				#endregion
				#endregion
			}
			else if (line.Weight < 2)
			{
				#region 线宽 >1 && <2
				#region 箭头类型
				if (headWidth == ArrowheadWidthType.Short)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retWidth = 2.5f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retWidth = 6f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retWidth = 4f;
							break;
					}
				}
				else if (headWidth == ArrowheadWidthType.Medium)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retWidth = 6f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retWidth = 4f;
							break;
					}
				}
				else
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retWidth = 6f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retWidth = 4f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retWidth = 4f;
							break;
					}
				}
				#endregion
				#region 箭头长度
				if (headLength == ArrowheadLengthType.Narrow)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retHeight = 3f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retHeight = 4f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retHeight = 8f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retHeight = 4f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retHeight = 4f;
							break;
					}
				}
				else if (headLength == ArrowheadLengthType.Medium)
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retHeight = 4f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retHeight = 8f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retHeight = 8f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retHeight = 4f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retHeight = 4f;
							break;
					}
				}
				else
				{
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							retHeight = 6f;
							break;
						case ArrowheadStyleType.ArrowDiamond:
							retHeight = 6f;
							break;
						case ArrowheadStyleType.ArrowOpen:
							retHeight = 8f;
							break;
						case ArrowheadStyleType.ArrowOval:
							retHeight = 6f;
							break;
						case ArrowheadStyleType.ArrowStealth:
							retHeight = 6f;
							break;
					}
				}
				#endregion
				#endregion
			}
			else
			{
				#region 线宽 >= 2
				// Rounds half up: 2.4 gives 2 and 2.5 gives 3. Since the weight is at least 2
				// here, the divisor used later is never below 2.
				int currentWeightPt = (int)(line.Weight + 0.5f);
				// Set when any computed style matched in either the width or the length section,
				// and then applied to both values.
				bool isreg = false;
				#region 箭头类型
				// Short width starts from 3; Diamond, Oval and Stealth keep that value and do not
				// set isreg.
				if (headWidth == ArrowheadWidthType.Short)
				{
					retWidth = 3f;
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							isreg = true;
							int currentWeightPtMinus = currentWeightPt - 2;
							int[] regWidth = new int[] { 6, 7, 8, 11, 12, 15, 16, 17, 20, 21, 24, 27, 28, 30, 32 };
							// The table is indexed by weight minus 2. Past its 15 entries the last
							// value grows by 2 per point. For example, weight 17 gives index 15,
							// so 32 + 2 = 34.
							if (regWidth.Length > currentWeightPtMinus)
							{
								retWidth = regWidth[currentWeightPtMinus];
							}
							else retWidth = regWidth[regWidth.Length - 1] + 2 * (currentWeightPtMinus - 14);
							break;
						case ArrowheadStyleType.ArrowDiamond:

							break;
						case ArrowheadStyleType.ArrowOpen:
							isreg = true;
							int trueWeightPtMinus = currentWeightPt - 2;
							// Same indexing, with 4 per point past the end. For example, weight 3
							// gives index 1, which is 11.
							int[] regWidth1 = new int[] { 9, 11, 14, 18, 22, 24, 28, 32, 35, 39, 42, 45, 48, 53, 56 };
							if (regWidth1.Length > trueWeightPtMinus)
							{
								retWidth = regWidth1[trueWeightPtMinus];
							}
							else retWidth = regWidth1[regWidth1.Length - 1] + 4 * (trueWeightPtMinus - 14);
							break;
						case ArrowheadStyleType.ArrowOval:

							break;
						case ArrowheadStyleType.ArrowStealth:

							break;
					}
				}
				else if (headWidth == ArrowheadWidthType.Medium)
				{
					retWidth = 3f;
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							isreg = true;
							int trueWeightPt = currentWeightPt;
							// Odd and even weights follow separate integer formulas. Weight 5
							// gives 10 + 6*2/2 = 16; weight 6 gives 12 + 6*2/2 = 18.
							if (2 == trueWeightPt)
								retWidth = 9;
							else
							{
								int mod = trueWeightPt % 2;
								if (1 == mod)
									retWidth = 10 + 6 * (trueWeightPt - 3) / 2;
								else retWidth = 12 + 6 * (trueWeightPt - 4) / 2;
							}
							break;
						case ArrowheadStyleType.ArrowDiamond:
							isreg = true;
							// Diamond and oval heads stay at 8 below weight 3, then add 3 per
							// point. Weight 4 gives 12.
							if (currentWeightPt < 3)
								retWidth = 8;
							else
								retWidth = 9 + 3 * (currentWeightPt - 3);
							break;
						case ArrowheadStyleType.ArrowOpen:
							isreg = true;
							if (currentWeightPt == 2)
								retWidth = 12;
							else
								retWidth = 14 + 4 * (currentWeightPt - 3);
							break;
						case ArrowheadStyleType.ArrowOval:
							isreg = true;
							if (currentWeightPt < 3)
								retWidth = 8f;
							else
								retWidth = 9 + 3 * (currentWeightPt - 3);
							break;
						case ArrowheadStyleType.ArrowStealth:

							break;
					}
				}
				else
				{
					retWidth = 5;
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							isreg = true;
							// Wide Arrow is 14 at weight 2, otherwise 5 per point. Weight 4 gives
							// 20.
							if (currentWeightPt == 2)
								retWidth = 14;
							else
								retWidth = 5 * (currentWeightPt);
							break;
						case ArrowheadStyleType.ArrowDiamond:

							break;
						case ArrowheadStyleType.ArrowOpen:
							isreg = true;
							if (2 == currentWeightPt)
								retWidth = 16;
							else
								retWidth = 6 * (currentWeightPt);
							break;
						case ArrowheadStyleType.ArrowOval:

							break;
						case ArrowheadStyleType.ArrowStealth:

							break;
					}
				}
				#endregion
				#region 箭头长度
				if (headLength == ArrowheadLengthType.Narrow)
				{
					retHeight = 2f;
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							isreg = true;
							int trueWeightPt = currentWeightPt;
							// Narrow length grows by 2 per point from 6 at weight 2, so weight 3
							// gives 8.
							retHeight = 6 + 2 * (trueWeightPt - 2);
							break;
						case ArrowheadStyleType.ArrowDiamond:

							break;
						case ArrowheadStyleType.ArrowOpen:
							isreg = true;
							int trueWeightPtMinus = currentWeightPt - 2;
							// The table has 17 entries indexed by weight minus 2, with 4 per point
							// past its end. Weight 19 gives index 17, so 56 + 4 = 60.
							int[] regHeight = new int[] { 8, 10, 12, 16, 18, 22, 26, 28, 32, 34, 38, 40, 42, 46, 50, 52, 56 };
							if (regHeight.Length > trueWeightPtMinus)
							{
								retHeight = regHeight[trueWeightPtMinus];
							}
							else retHeight = regHeight[regHeight.Length - 1] + 4 * (trueWeightPtMinus - 16);
							break;
						case ArrowheadStyleType.ArrowOval:

							break;
						case ArrowheadStyleType.ArrowStealth:

							break;
					}
				}
				else if (headLength == ArrowheadLengthType.Medium)
				{
					retHeight = 3f;
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							isreg = true;
							int trueWeightPt = currentWeightPt;
							if (2 == trueWeightPt)
								retHeight = 8;
							else
							{
								int mod = trueWeightPt % 2;
								if (1 == mod)
									retHeight = 8 + 6 * (trueWeightPt - 3) / 2;
								else retHeight = 12 + 6 * (trueWeightPt - 4) / 2;
							}
							break;
						case ArrowheadStyleType.ArrowDiamond:
							isreg = true;
							if (currentWeightPt < 3)
								retHeight = 8;
							else
								retHeight = 9 + 3 * (currentWeightPt - 3);
							break;
						case ArrowheadStyleType.ArrowOpen:
							isreg = true;
							// Medium open heads grow by 4 per point from 10, so weight 3 gives 14.
							retHeight = 10 + 4 * (currentWeightPt - 2);
							break;
						case ArrowheadStyleType.ArrowOval:
							isreg = true;
							if (currentWeightPt < 3)
								retHeight = 8;
							else
								retHeight = 9 + 3 * (currentWeightPt - 3);
							break;
						case ArrowheadStyleType.ArrowStealth:

							break;
					}
				}
				else
				{
					retHeight = 5;
					switch (headStyle)
					{
						case ArrowheadStyleType.Arrow:
							isreg = true;
							if (currentWeightPt == 2)
								retHeight = 13;
							else
								retHeight = 5 * (currentWeightPt);
							break;
						case ArrowheadStyleType.ArrowDiamond:

							break;
						case ArrowheadStyleType.ArrowOpen:
							isreg = true;
							if (2 == currentWeightPt)
								retHeight = 15;
							else
								retHeight = 6 * (currentWeightPt);
							break;
						case ArrowheadStyleType.ArrowOval:

							break;
						case ArrowheadStyleType.ArrowStealth:

							break;
					}
				}
				#endregion
				// Both values are divided whenever either section set the flag. For example,
				// weight 4 with Short-width Diamond (3, not computed) and Medium-length Diamond
				// (12) yields 0.75 and 3.
				if (isreg)
				{
					retWidth /= currentWeightPt;
					retHeight /= currentWeightPt;
				}
				#endregion
			}
			return new SizeF(retWidth, retHeight);
		}

		/// <summary>
		/// Reads the size of a pen's custom cap. An AdjustableArrowCap gives its own Width/Height;
		/// the other cap type gives the bounds of its stroke path. A null or other cap yields an
		/// empty size.
		/// </summary>
		internal static SizeF GetPenCustomCapSize(CustomLineCap cap)
		{
			SizeF result = new SizeF();
			AdjustableArrowCap arrowCap = cap as AdjustableArrowCap;
			GarmenixCustomLineCap clc = cap as GarmenixCustomLineCap;
			if (arrowCap != null)
			{
				result.Width = arrowCap.Width;
				result.Height = arrowCap.Height;
			}
			else if (clc != null)
			{
				// The stroke path's bounds are taken in the cap's own coordinates, before any pen
				// scaling.
				result.Width = (float)clc.StrokePath.GetBounds().Width;
				result.Height = (float)clc.StrokePath.GetBounds().Height;
			}
			return result;
		}

		/// <summary>
		/// Gets a shape's width or height in pixels. A free-floating shape uses its relative size.
		/// Otherwise the size is the difference between the anchor's edges.
		/// </summary>
		internal static double GetShapeWidthOrHeightFromClientAnchor(Shape shape, bool isW)
		{
			if (shape.InnerPlacement == PlacementType.FreeFloating)
			{
				return shape.GetRelativeWHPixel(isW);
			}
			else
			{
				double result = 0;
				if (isW)
				{
					result = (shape.ClientAnchor.DRight - shape.ClientAnchor.DLeft);
				}
				else
				{
					result = shape.ClientAnchor.DBottom - shape.ClientAnchor.DTop;
				}
				// For example, DLeft 10 and DRight 60 give 50, then 49. A span of 1 or less is
				// returned unchanged.
				if (result > 1)
				{
					result--;//右下角主要用于定位,减去1个像素得到线条,否则直接布局为下个单元格线条,导致单无格选择位置不符合浏览位置
				}
				return result;
			}
		}
	}
}
