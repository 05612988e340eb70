/*
 * Builds a closed 32-point outline with four tips, at the midpoints of the rectangle's four edges.
 * GetOutline first turns the frame's adjustment list into eight offsets: four scaled by the
 * rectangle's height and four by its width. It then places every vertex from those offsets and
 * adds them to a new path as one polygon. Each adjustment's column picks which offset pair its row
 * value feeds, and a pair with no adjustment takes a fixed default.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Web.UI.WebControls;

internal sealed class QuadArrowShape : ShapeBase
{
	/// <summary>
	/// Passes every argument to ShapeBase unchanged; this class adds no fields, so each GetOutline
	/// call recomputes everything from the current frame.
	/// </summary>
	internal QuadArrowShape( RenderContext context, float f1, float f2, ShapeRenderer2 t ): base( context, f1, f2, t)
	{
		
	}

	/// <summary>
	/// Each offset is an adjustment value divided by ShapeScale, times the height for the dy/torrozo
	/// pair and the width for the dx/diw pair. A value of half ShapeScale on a 200×100 rectangle
	/// gives dx = 100 and dy = 50, so the shape stretches with the rectangle.
	/// </summary>
	override internal GraphicsPath GetOutline( RectangleF rf )
	{
		GraphicsPath path = new GraphicsPath (); 

		PointF[] temp; 

		// The eight values form four pairs: dy1/dx1, dy2/dx2, torrozo1/diw1 and torrozo2/diw2.
		// Both members of a pair come from the same number, the first scaled by rf.Height and the
		// second by rf.Width. They start at zero and stay zero when a two- or three-adjustment
		// list matches none of the branches below.
		float dy1 = 0, dy2 = 0, dx1 = 0, dx2 = 0, torrozo1 = 0,torrozo2 = 0,diw1 = 0,diw2 = 0; 
		// Exactly 32 slots, all assigned below, and AddPolygon takes the whole array. Adding a
		// vertex means enlarging it, and a slot left unassigned would add a point at (0,0).
		temp = new PointF[32]; 
		// Column 327 feeds dy1/dx1, 328 feeds dy2/dx2, 329 feeds torrozo1/diw1 and 330 feeds
		// torrozo2/diw2. A missing pair takes 5368, 8048, 2716 or 9468 respectively, in ShapeScale
		// units. The branches test the list in order, so columns must appear in ascending order to
		// match.
		switch (RenderContext2.GetFrame().Adjustments.Count)
		{
            // With four adjustments no column is checked: list position alone decides the pair,
            // position 0 for dy1/dx1 through position 3 for torrozo2/diw2.
            case 4:
            { 
				// Example: for rf 200 wide and 100 high, a row value of a quarter of ShapeScale
				// gives dy1 = 25 and dx1 = 50.
				dy1 = rf.Height * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
				dx1 = rf.Width * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
				dy2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
				dx2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
				torrozo1 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale; 
				diw1 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale; 
				torrozo2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[3]).GetRow()) / ShapeScale; 
				diw2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[3]).GetRow()) / ShapeScale; 
                break;
			}
            case 3:
            {
				// Each branch covers one ascending choice of three of the four columns, and the
				// single pair left out takes its default.
				if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327) && 
					(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 328) && 
					(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetColumn() == 329))
				{
					dy1 = rf.Height * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dx1 = rf.Width * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dy2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					dx2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					torrozo1 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale; 
					diw1 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale; 
					// Here 330 is the absent column, so torrozo2/diw2 take the 9468 default.
					torrozo2 = rf.Height * 9468 / ShapeScale; 
					diw2 = rf.Width * 9468 / ShapeScale; 
				}
				else if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 329) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetColumn() == 330))
				{
					dy1 = rf.Height * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dx1 = rf.Width * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dy2 = rf.Height * 8048 / ShapeScale; 
					dx2 = rf.Width * 8048 / ShapeScale; 
					torrozo1 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					diw1 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					torrozo2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale; 
					diw2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale; 
				}
				else if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 328) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 329) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetColumn() == 330))
				{
					// The f suffix makes 5368f / ShapeScale a floating division. The
					// unparenthesized lines reach floating arithmetic only because the float
					// rf.Width or rf.Height is multiplied first, so regrouping them as 5368 /
					// ShapeScale could become integer division if ShapeScale is integral.
					dy1 = rf.Height * (5368f / ShapeScale); 
					dx1 = rf.Width * 5368 / ShapeScale; 
					dy2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					dx2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					torrozo1 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					diw1 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					torrozo2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale; 
					diw2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale; 
				}
				else if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 328) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetColumn() == 330))
				{
					dy1 = rf.Height * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dx1 = rf.Width * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dy2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					dx2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					torrozo1 = rf.Height * 2716 / ShapeScale; 
					diw1 = rf.Width * 2716 / ShapeScale; 
					torrozo2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale; 
					diw2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[2]).GetRow()) / ShapeScale; 
				}
				// Three adjustments whose columns fit none of these four orders leave every offset
				// at zero.
				break;
            }
            case 2:
            {
				// The six branches cover each ascending pair of the four columns, and the two
				// unused pairs take defaults. A reversed order such as 328 then 327 matches
				// nothing and leaves all offsets at zero.
				if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327) && 
					(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 328))
				{
					dy1 = rf.Height * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dx1 = rf.Width * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dy2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					dx2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					torrozo1 = rf.Height * 2716 / ShapeScale; 
					diw1 = rf.Width * 2716 / ShapeScale; 
					torrozo2 = rf.Height * 9468 / ShapeScale; 
					diw2 = rf.Width * 9468 / ShapeScale; 
				}
				else if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 329))
				{
					dy1 = rf.Height * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dx1 = rf.Width * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dy2 = rf.Height * 8048 / ShapeScale; 
					dx2 = rf.Width * 8048 / ShapeScale; 
					torrozo1 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					diw1 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					torrozo2 = rf.Height * 9468 / ShapeScale; 
					diw2 = rf.Width * 9468 / ShapeScale; 
				}
				else if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 327) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 330))
				{
					dy1 = rf.Height * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dx1 = rf.Width * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dy2 = rf.Height * 8048 / ShapeScale; 
					dx2 = rf.Width * 8048 / ShapeScale; 
					torrozo1 = rf.Height * 2716 / ShapeScale; 
					diw1 = rf.Width * 2716 / ShapeScale; 
					torrozo2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					diw2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
				}
				else if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 328) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 329))
				{
					dy1 = rf.Height * (5368f / ShapeScale); 
					dx1 = rf.Width * 5368 / ShapeScale; 
					dy2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					dx2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					torrozo1 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					diw1 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					torrozo2 = rf.Height * 9468 / ShapeScale; 
					diw2 = rf.Width * 9468 / ShapeScale; 
				}
				else if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 328) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 330))
				{
					dy1 = rf.Height * (5368f / ShapeScale); 
					dx1 = rf.Width * 5368 / ShapeScale; 
					dy2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					dx2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					torrozo1 = rf.Height * 2716 / ShapeScale; 
					diw1 = rf.Width * 2716 / ShapeScale; 
					torrozo2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					diw2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
				}
				else if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn() == 329) && 
						 (((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetColumn() == 330))
				{
					dy1 = rf.Height * (5368f / ShapeScale); 
					dx1 = rf.Width * 5368 / ShapeScale; 
					dy2 = rf.Height * 8048 / ShapeScale; 
					dx2 = rf.Width * 8048 / ShapeScale; 
					torrozo1 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					diw1 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					torrozo2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
					diw2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[1]).GetRow()) / ShapeScale; 
				}
				break;
            }
            case 1:
            {
				// A single adjustment with column 327, 328 or 329 sets that pair. Any other
				// column, not only 330, reaches the last branch and feeds torrozo2/diw2.
				if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn()) == 327)
				{
					dy1 = rf.Height * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dx1 = rf.Width * ( Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale); 
					dy2 = rf.Height * 8048 / ShapeScale; 
					dx2 = rf.Width * 8048 / ShapeScale; 
					torrozo1 = rf.Height * 2716 / ShapeScale; 
					diw1 = rf.Width * 2716 / ShapeScale; 
					torrozo2 = rf.Height * 9468 / ShapeScale; 
					diw2 = rf.Width * 9468 / ShapeScale; 
				}
				else if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn()) == 328)
				{
					dy1 = rf.Height * (5368f / ShapeScale); 
					dx1 = rf.Width * 5368 / ShapeScale; 
					dy2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					dx2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					torrozo1 = rf.Height * 2716 / ShapeScale; 
					diw1 = rf.Width * 2716 / ShapeScale; 
					torrozo2 = rf.Height * 9468 / ShapeScale; 
					diw2 = rf.Width * 9468 / ShapeScale; 
				}
				else if ((((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetColumn()) == 329)
				{
					dy1 = rf.Height * (5368f / ShapeScale); 
					dx1 = rf.Width * 5368 / ShapeScale; 
					dy2 = rf.Height * 8048 / ShapeScale; 
					dx2 = rf.Width * 8048 / ShapeScale; 
					torrozo1 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					diw1 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					torrozo2 = rf.Height * 9468 / ShapeScale; 
					diw2 = rf.Width * 9468 / ShapeScale; 
				}
				else
				{
					dy1 = rf.Height * (5368f / ShapeScale); 
					dx1 = rf.Width * 5368 / ShapeScale; 
					dy2 = rf.Height * 8048 / ShapeScale; 
					dx2 = rf.Width * 8048 / ShapeScale; 
					torrozo1 = rf.Height * 2716 / ShapeScale; 
					diw1 = rf.Width * 2716 / ShapeScale; 
					torrozo2 = rf.Height * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
					diw2 = rf.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale; 
				}
				break;
            }
			// An empty list, or one with more than four entries, ignores the adjustments and uses
			// all four defaults.
			default:
			{
				dy1 = rf.Height * (5368f / ShapeScale); 
				dx1 = rf.Width * 5368 / ShapeScale; 
				dy2 = rf.Height * 8048 / ShapeScale; 
				dx2 = rf.Width * 8048 / ShapeScale; 
				torrozo1 = rf.Height * 2716 / ShapeScale; 
				diw1 = rf.Width * 2716 / ShapeScale; 
				torrozo2 = rf.Height * 9468 / ShapeScale; 
				diw2 = rf.Width * 9468 / ShapeScale; 
				break;
			}
		}

		// The vertices run from the left tip at mid height to the top, right and bottom tips at
		// points 8, 16 and 24. Point 8 + k mirrors point 8 − k across the vertical centre line,
		// and point 16 + k mirrors 16 − k across the horizontal one, so changing a vertex needs
		// the matching change at its mirror images.
		temp[0] = new PointF( rf.X, rf.Y + rf.Height / 2); 
		// Points 1 and 2 share x = diw1 and step from y = dy2 to y = torrozo2; point 3 then runs
		// along y = torrozo2 to the central band.
		temp[1] = new PointF( rf.X + diw1, rf.Y + dy2 ); 
		temp[2] = new PointF( rf.X + diw1, rf.Y + torrozo2 ); 
		// (Width − 2·dx1)/2 is the left edge of a central band 2·dx1 wide. For width 200 and dx1 =
		// 50 it is x = 50, and its mirror at point 12 is x = 150.
		temp[3] = new PointF( rf.X + (rf.Width - dx1 * 2) / 2, rf.Y + torrozo2 ); 
		// (Height − 2·dy1)/2 is likewise the top of a band 2·dy1 high around mid height; for
		// height 100 and dy1 = 25 it is y = 25.
		temp[4] = new PointF( rf.X + (rf.Width - dx1 * 2) / 2, rf.Y + (rf.Height - dy1 * 2) / 2 ); 
		temp[5] = new PointF( rf.X + diw2, rf.Y + (rf.Height - dy1 * 2) / 2 ); 
		// Points 6 and 7 step outward at height torrozo1, first to x = diw2 and then to x = dx2,
		// before the top tip.
		temp[6] = new PointF( rf.X + diw2, rf.Y + torrozo1 ); 
		temp[7] = new PointF( rf.X + dx2, rf.Y + torrozo1 ); 
		// The top head's corners lie at y = torrozo1, spanning x from dx2 to Width - dx2.
		temp[8] = new PointF( rf.X + rf.Width / 2, rf.Y ); 
		temp[9] = new PointF( rf.X + rf.Width - dx2, rf.Y + torrozo1 ); 
		temp[10] = new PointF( rf.X + rf.Width - diw2, rf.Y + torrozo1 ); 
		temp[11] = new PointF( rf.X + rf.Width - diw2, rf.Y + (rf.Height - dy1 * 2) / 2 ); 
		temp[12] = new PointF( rf.X + (rf.Width - (rf.Width - dx1 * 2) / 2), rf.Y + (rf.Height - dy1 * 2) / 2 ); 
		temp[13] = new PointF( rf.X + (rf.Width - (rf.Width - dx1 * 2) / 2), rf.Y + torrozo2 ); 
		temp[14] = new PointF( rf.X + rf.Width - diw1, rf.Y + torrozo2 ); 
		temp[15] = new PointF( rf.X + rf.Width - diw1, rf.Y + dy2 ); 
		// Right tip at mid height, mirroring point 0.
		temp[16] = new PointF( rf.X + rf.Width, rf.Y + rf.Height / 2 ); 
		temp[17] = new PointF( rf.X + rf.Width - diw1, rf.Y + rf.Height - dy2 ); 
		temp[18] = new PointF( rf.X + rf.Width - diw1, rf.Y + rf.Height - torrozo2 ); 
		temp[19] = new PointF( rf.X + rf.Width - (rf.Width - dx1 * 2) / 2, rf.Y + rf.Height - torrozo2 ); 
		temp[20] = new PointF( rf.X + (rf.Width - (rf.Width - dx1 * 2) / 2), rf.Y + rf.Height - (rf.Height - dy1 * 2) / 2 ); 
		temp[21] = new PointF( rf.X + ( rf.Width - diw2 ), rf.Y + rf.Height - (rf.Height - dy1 * 2) / 2 ); 
		temp[22] = new PointF( rf.X + rf.Width - diw2, rf.Y + rf.Height - torrozo1 ); 
		temp[23] = new PointF( rf.X + rf.Width - dx2, rf.Y + rf.Height - torrozo1 );
		// Bottom tip at the horizontal centre, mirroring point 8.
		temp[24] = new PointF( rf.X + rf.Width / 2, rf.Y + rf.Height ); 
		temp[25] = new PointF( rf.X + dx2, rf.Y + rf.Height - torrozo1 );
		temp[26] = new PointF( rf.X + diw2, rf.Y + rf.Height - torrozo1 ); 
		temp[27] = new PointF( rf.X + diw2, rf.Y + rf.Height - (rf.Height - dy1 * 2) / 2 ); 
		temp[28] = new PointF( rf.X + (rf.Width - dx1 * 2) / 2, rf.Y + rf.Height - (rf.Height - dy1 * 2) / 2 ); 
		temp[29] = new PointF( rf.X + (rf.Width - dx1 * 2) / 2, rf.Y + rf.Height - torrozo2 );
		temp[30] = new PointF( rf.X + diw1, rf.Y + rf.Height - torrozo2 ); 
		temp[31] = new PointF( rf.X + diw1, rf.Y + rf.Height - dy2 );

		// AddPolygon closes the figure from point 31 back to point 0, so the left tip is not
		// repeated at the end.
		path.AddPolygon( temp ); 

		// A new path is built on every call and handed to the caller, which holds the only
		// reference to it here.
		return path;
	}
}
