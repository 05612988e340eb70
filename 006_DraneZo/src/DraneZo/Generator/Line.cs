/*
 * Holds an open polyline as a flat list of x,y floats and gives new lines a black, one-unit-wide,
 * unfilled, arrowless style unless a Graph supplies one. When arrow flags are set, adea(Graph)
 * builds a filled triangular arrowhead for each flagged end, adds it to the graph's Shapes, and
 * then moves that endpoint of this line back to the arrowhead's base. Because the coordinates are
 * changed in place, each call adds new arrowheads and shortens the line again. The other members
 * clone the line, test whether its first and last points coincide, and report those two points as
 * new two-element arrays.
 */
using System;

namespace DraneZo.Generator
{
	/// <summary>
	/// Represents a line shape.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class Line : NonClosedShape
	{
		#region Fields

		/// <summary>
		/// Coordinates are stored interleaved as x0,y0,x1,y1,...; arrowhead placement reads the
		/// first two and last two pairs, and it shortens the line by overwriting them.
		/// </summary>
		private PositionArray positions = new PositionArray();

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new line with default position.
		/// </summary>
		public Line()
		{
			// Explicit defaults: solid stroke, no fill, no arrows, width 1, and RGB black for both
			// stroke and fill.
			GraphInfo.DashLengthInBlack = 0F;
			GraphInfo.DashLengthInWhite = 0F;
			GraphInfo.IsFilled = false;
			GraphInfo.IsAddedArrowAtStart = false;
			GraphInfo.IsAddedArrowAtEnd = false;
			GraphInfo.LineWidth = 1;
			GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
			GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
			GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
		}

		/// <summary>
		/// Creates a new line with specific position.
		/// The defalut format is x1,y1,x2,y2
		/// </summary>
		public Line(float[] positionArray)
		{
			GraphInfo.DashLengthInBlack = 0F;
			GraphInfo.DashLengthInWhite = 0F;
			GraphInfo.IsFilled = false;
			GraphInfo.IsAddedArrowAtStart = false;
			GraphInfo.IsAddedArrowAtEnd = false;
			GraphInfo.LineWidth = 1;
			GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
			GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
			GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;

			// A null array throws here before anything is copied; the target length is set first
			// so that the loop can assign by index.
			int length = positionArray.Length;
			PositionArray.Length = length;
			for (int i = 0; i < length; i++)
			{
				PositionArray[i] = positionArray[i];
			}
		}


		/// <summary>
		/// Creates a new line with specific graph.
		/// </summary>
		public Line(Graph graph)
		{
			// The graph's settings are passed with this line's GraphInfo to dmj.aadb, and then the
			// two arrow flags are copied one by one with the obsolescence warning turned off
			// around each.
			dmj.aadb(this.GraphInfo, graph.GraphInfo, false);
#pragma warning disable CS0618 // 'GraphInfo.IsAddedArrowAtEnd' is obsolete: 'For paths please use ArrowStart, ArrowEnd.'
			this.GraphInfo.IsAddedArrowAtStart = graph.GraphInfo.IsAddedArrowAtStart;
#pragma warning restore CS0618 // 'GraphInfo.IsAddedArrowAtEnd' is obsolete: 'For paths please use ArrowStart, ArrowEnd.'
#pragma warning disable CS0618 // 'GraphInfo.IsAddedArrowAtEnd' is obsolete: 'For paths please use ArrowStart, ArrowEnd.'
			this.GraphInfo.IsAddedArrowAtEnd = graph.GraphInfo.IsAddedArrowAtEnd;
#pragma warning restore CS0618 // 'GraphInfo.IsAddedArrowAtEnd' is obsolete: 'For paths please use ArrowStart, ArrowEnd.'
		}

		/// <summary>
		/// Creates a new line with specific graph and position.
		/// The defalut format is x1,y1,x2,y2
		/// </summary>
		public Line(Graph graph, float[] positionArray)
		{
			// Same style copy as the Graph-only constructor, followed by the same coordinate copy
			// as the array constructor.
			dmj.aadb(this.GraphInfo, graph.GraphInfo, false);
#pragma warning disable CS0618 // 'GraphInfo.IsAddedArrowAtEnd' is obsolete: 'For paths please use ArrowStart, ArrowEnd.'
			this.GraphInfo.IsAddedArrowAtStart = graph.GraphInfo.IsAddedArrowAtStart;
#pragma warning restore CS0618 // 'GraphInfo.IsAddedArrowAtEnd' is obsolete: 'For paths please use ArrowStart, ArrowEnd.'
#pragma warning disable CS0618 // 'GraphInfo.IsAddedArrowAtEnd' is obsolete: 'For paths please use ArrowStart, ArrowEnd.'
			this.GraphInfo.IsAddedArrowAtEnd = graph.GraphInfo.IsAddedArrowAtEnd;
#pragma warning restore CS0618 // 'GraphInfo.IsAddedArrowAtEnd' is obsolete: 'For paths please use ArrowStart, ArrowEnd.'
			int length = positionArray.Length;
			PositionArray.Length = length;
			for (int i = 0; i < length; i++)
			{
				PositionArray[i] = positionArray[i];
			}
		}
        
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the position array.
		/// </summary>
		public PositionArray PositionArray
		{
			get
			{
				return positions;
			}
			set
			{
				// The setter accepts null; the clone method checks for it, but adea(Graph) and the
				// point getters read positions directly and would throw a NullReferenceException.
				positions = value;
			}
		}

#endregion

		#region Internal Methods

		/// <summary>
		/// Each arrowhead is a triangle with its tip at the endpoint and two base corners 30
		/// degrees either side of the segment, at LineWidth * 4 / cos 30° from the tip. That puts
		/// the base 4 * LineWidth along the line. Only one of the four start branches can run, and
		/// only one of the four end branches, so a line can get zero, one or two arrowheads.
		/// </summary>
		internal void adea(Graph a)
		{
			// Fewer than four values means fewer than two points, so there is no segment to aim an
			// arrowhead along.
			if (this == null || positions.Length < 4)
				return;
            
			float[] points;
			float x1;
			float y1;
			float x2;
			float y2;
			Line line;
			double ang;
			double delt;
			double xIntsection;

			double a11;
			double b11;
			double d;
			double d1;
			double d2;

			// Start arrow, with the start at or below the second point in both x and y. Example:
			// (0,0) to (10,0) with LineWidth 1 gives ang = 0. The zero denominator in ang3 becomes
			// +Infinity, and Atan returns π/2. The corners are (4,-2.309) and (4,2.309), and the
			// start moves to (4,0).
			if (GraphInfo.IsAddedArrowAtStart && positions[0] <= positions[2] && positions[1] <= positions[3])
			{
				x2 = positions[2];
				y2 = positions[3];
				x1 = positions[0];
				y1 = positions[1];
				// ang is the segment's direction from the tip toward its neighbour, and ang3 is
				// its complement. Subtracting 30° from each and swapping sine and cosine for the
				// second corner places the corners at ang - 30° and ang + 30°.
				ang = Math.Atan((y2 - y1) / (x2 - x1));
				float phi = 30F;
				delt = phi * Math.PI / 180;
				double ang2 = ang - delt;
				// The cos 30° divisor makes the projection of each corner onto the line exactly
				// LineWidth * 4. For width 1 the length is about 4.619.
				double length = GraphInfo.LineWidth * 4 / Math.Cos((double)delt);
				double xa1 = x1 + length * Math.Cos(ang2);
				double ya1 = y1 + length * Math.Sin(ang2);
				double ang3 = Math.Atan((x2 - x1) / (y2 - y1));
				double ang4 = ang3 - delt;
				double xa2 = x1 + length * Math.Sin(ang4);
				double ya2 = y1 + length * Math.Cos(ang4);
				// Four points are listed, with the first corner repeated at the end, so that the
				// arrowhead's polyline returns to where it began. It is then filled.
				points = new float[8] { (float)xa1, (float)ya1, (float)xa2, (float)ya2, x1, y1, (float)xa1, (float)ya1 };
				line = new Line(points);
				// The arrowhead is filled with this line's stroke colour, so it matches the stroke
				// whatever FillColor this line has.
				line.GraphInfo.Color = this.GraphInfo.Color;
				line.GraphInfo.FillColor = this.GraphInfo.Color;
				line.GraphInfo.FillRule = FillRule.NonZeroWinding;
				line.GraphInfo.IsFilled = true;
				// The arrowhead goes into the caller's graph and not into this line, so the caller
				// controls where it is drawn.
				a.Shapes.Add(line);

				//calculate the intersecting point
				a11 = 0;
				d = 0;
				b11 = 0; 
				d1 = 0;
				d2 = 0; 
				xIntsection = 0;

				// The segment as a11*x + b11*y = d, built so that both (x1,y1) and (x2,y2) satisfy
				// it.
				a11 = y1 - y2;
				b11 = x2 - x1;
				d = a11 * x2 + b11 * y2;

				// The base through the two corners as d1*x + d2*y = xIntsection; xIntsection holds
				// that equation's constant, not an x coordinate.
				d1 = ya2 - ya1;
				d2 = xa1 - xa2;

				xIntsection = d1 * xa1 + d2 * ya1;
				// Solves the two equations by Cramer's rule with determinant a11*d2 - d1*b11. The
				// start point is replaced by the intersection, so the stroke stops at the
				// arrowhead base and not at its tip.
				positions[0] = (float)((d*d2-b11*xIntsection)/(a11*d2-d1*b11));
				positions[1] = (float)((a11 * xIntsection - d * d1) / (a11 * d2 - d1 * b11));
			}
			else if (GraphInfo.IsAddedArrowAtStart && positions[0] < positions[2] && positions[1] > positions[3])
			{
				// Start arrow, with the start left of and below the second point in y. Angles here
				// are measured so that both Atan arguments are non-negative, and the signs of the
				// corner offsets are flipped to match.
				x2 = positions[2];
				y2 = positions[3];
				x1 = positions[0];
				y1 = positions[1];
				// ang is measured from the negative y direction toward positive x, so the corner
				// offsets use sine for x and minus cosine for y.
				ang = Math.Atan((x2 - x1) / (y1 - y2));
				float phi = 30F;
				delt = phi * Math.PI / 180;
				double ang2 = ang - delt;
				double length = GraphInfo.LineWidth * 4 / Math.Cos((double)delt);
				double xa1 = x1 + length * Math.Sin(ang2);
				double ya1 = y1 - length * Math.Cos(ang2);
				double ang3 = Math.Atan((y1 - y2) / (x2 - x1));
				double ang4 = ang3 - delt;
				double xa2 = x1 + length * Math.Cos(ang4);
				double ya2 = y1 - length * Math.Sin(ang4);
				points = new float[8] { (float)xa1, (float)ya1, (float)xa2, (float)ya2, x1, y1, (float)xa1, (float)ya1 };

				line = new Line(points);
				line.GraphInfo.Color = this.GraphInfo.Color;
				line.GraphInfo.FillColor = this.GraphInfo.Color;
				line.GraphInfo.FillRule = FillRule.NonZeroWinding;
				line.GraphInfo.IsFilled = true;
				a.Shapes.Add(line);
				//calculate the intersecting point
				a11 = 0;
				d1 = 0;
				b11 = 0; 
				d2 = 0; 
				d = 0;
				xIntsection = 0;
				a11 = y1 - y2;
				b11 = x2 - x1;
				d = a11 * x2 + b11 * y2;
				d1 = ya2 - ya1;
				d2 = xa1 - xa2;
				xIntsection = d1 * xa1 + d2 * ya1;
				positions[0] = (float)((d * d2 - b11 * xIntsection) / (a11 * d2 - d1 * b11));
				positions[1] = (float)((a11 * xIntsection - d * d1) / (a11 * d2 - d1 * b11));
			}
			else if (GraphInfo.IsAddedArrowAtStart && positions[0] >= positions[2] && positions[1] >= positions[3])
			{
				// Start arrow, with the start at or beyond the second point in both x and y, so
				// the offsets subtract in both axes.
				x2 = positions[2];
				y2 = positions[3];
				x1 = positions[0];
				y1 = positions[1];
				ang = Math.Atan((x1 - x2) / (y1 - y2));
				float phi = 30F;
				delt = phi * Math.PI / 180;
				double ang2 = ang - delt;
				double length = GraphInfo.LineWidth * 4 / Math.Cos((double)delt);
				double xa1 = x1 - length * Math.Sin(ang2);
				double ya1 = y1 - length * Math.Cos(ang2);
				double ang3 = Math.Atan((y1 - y2) / (x1 - x2));
				double ang4 = ang3 - delt;
				double xa2 = x1 - length * Math.Cos(ang4);
				double ya2 = y1 - length * Math.Sin(ang4);
				points = new float[8] { (float)xa1, (float)ya1, (float)xa2, (float)ya2, x1, y1, (float)xa1, (float)ya1 };
				line = new Line(points);
				line.GraphInfo.Color = this.GraphInfo.Color;
				line.GraphInfo.FillColor = this.GraphInfo.Color;
				line.GraphInfo.FillRule = FillRule.NonZeroWinding;
				line.GraphInfo.IsFilled = true;
				a.Shapes.Add(line);
				//calculate the intersecting point
				a11 = 0;
				d = 0;
				b11 = 0; 
				xIntsection = 0;
				a11 = y1 - y2;
				b11 = x2 - x1; 
				d1 = 0;
				d2 = 0;
				d = a11 * x2 + b11 * y2;
				d1 = ya2 - ya1;
				d2 = xa1 - xa2;
				xIntsection = d1 * xa1 + d2 * ya1;
				positions[0] = (float)((d * d2 - b11 * xIntsection) / (a11 * d2 - d1 * b11));
				positions[1] = (float)((a11 * xIntsection - d * d1) / (a11 * d2 - d1 * b11));
			}
			else if (GraphInfo.IsAddedArrowAtStart && positions[0] >= positions[2] && positions[1] < positions[3])
			{
				// Start arrow, with the start right of the second point and below it in y. This is
				// the last start case, and together with the three before it every ordering of the
				// two points is covered.
				x2 = positions[2];
				y2 = positions[3];
				x1 = positions[0];
				y1 = positions[1];
				// Ties on x are settled by the earlier branches, because the first matching
				// condition in the else-if chain wins.
				ang = Math.Atan((y2 - y1) / (x1 - x2));
				float phi = 30F;
				delt = phi * Math.PI / 180;
				double ang2 = ang - delt;
				double length = GraphInfo.LineWidth * 4 / Math.Cos((double)delt);
				double xa1 = x1 - length * Math.Cos(ang2);
				double ya1 = y1 + length * Math.Sin(ang2);
				double ang3 = Math.Atan((x1 - x2) / (y2 - y1));
				double ang4 = ang3 - delt;
				double xa2 = x1 - length * Math.Sin(ang4);
				double ya2 = y1 + length * Math.Cos(ang4);
				
				points = new float[8] { (float)xa1, (float)ya1, (float)xa2, (float)ya2, x1, y1, (float)xa1, (float)ya1 };
				line = new Line(points);
				line.GraphInfo.Color = this.GraphInfo.Color;
				line.GraphInfo.FillColor = this.GraphInfo.Color;
				line.GraphInfo.FillRule = FillRule.NonZeroWinding;
				line.GraphInfo.IsFilled = true;
				a.Shapes.Add(line);
				//calculate the intersecting point
				a11 = 0; 
				d1 = 0;
				d = 0; 
				b11 = 0; 
				d2 = 0; 
				xIntsection = 0;
				a11 = y1 - y2;
				b11 = x2 - x1;
				d1 = 0;
				d2 = 0;
				d = a11 * x2 + b11 * y2;
				d1 = ya2 - ya1;
				d2 = xa1 - xa2;
				xIntsection = d1 * xa1 + d2 * ya1;
				positions[0] = (float)((d * d2 - b11 * xIntsection) / (a11 * d2 - d1 * b11));
				positions[1] = (float)((a11 * xIntsection - d * d1) / (a11 * d2 - d1 * b11));
			}
			// The end arrow is a separate if and can be added together with a start arrow. Here
			// the last pair is the tip and the pair before it is the neighbour. For a four-value
			// line that neighbour is the start point, which may already have been moved above
			// along the same line.
			if (GraphInfo.IsAddedArrowAtEnd && positions[positions.Length - 2] <= positions[positions.Length - 4] && positions[positions.Length - 1] <= positions[positions.Length - 3])
			{
				// The roles are swapped relative to the start branches: x1,y1 is the last point
				// and x2,y2 the one before it, so the same formulas apply unchanged.
				x2 = positions[positions.Length - 4];
				y2 = positions[positions.Length - 3];
				x1 = positions[positions.Length - 2];
				y1 = positions[positions.Length - 1];
				ang = Math.Atan((y2 - y1) / (x2 - x1));
				float phi = 30F;
				delt = phi * Math.PI / 180;
				double ang2 = ang - delt;
				double length = GraphInfo.LineWidth * 4 / Math.Cos((double)delt);
				double xa1 = x1 + length * Math.Cos(ang2);
				double ya1 = y1 + length * Math.Sin(ang2);
				double ang3 = Math.Atan((x2 - x1) / (y2 - y1));
				double ang4 = ang3 - delt;
				double xa2 = x1 + length * Math.Sin(ang4);
				double ya2 = y1 + length * Math.Cos(ang4);
				points = new float[8] { (float)xa1, (float)ya1, (float)xa2, (float)ya2, x1, y1, (float)xa1, (float)ya1 };
				line = new Line(points);
				line.GraphInfo.Color = this.GraphInfo.Color;
				line.GraphInfo.FillColor = this.GraphInfo.Color;
				line.GraphInfo.FillRule = FillRule.NonZeroWinding;
				line.GraphInfo.IsFilled = true;
				a.Shapes.Add(line);
				//calculate the intersecting point
				a11 = 0; 
				d1 = 0; 
				d = 0;
				b11 = 0; 
				d2 = 0; 
				xIntsection = 0;
				a11 = y1 - y2;
				b11 = x2 - x1;
				d1 = 0;
				d2 = 0;
				d = a11 * x2 + b11 * y2;
				d1 = ya2 - ya1;
				d2 = xa1 - xa2;
				xIntsection = d1 * xa1 + d2 * ya1;
				// The last point is pulled back to the arrowhead base, LineWidth * 4 along the
				// final segment.
				positions[positions.Length - 2] = (float)((d * d2 - b11 * xIntsection) / (a11 * d2 - d1 * b11));
				positions[positions.Length - 1] = (float)((a11 * xIntsection - d * d1) / (a11 * d2 - d1 * b11));
			}
			else if (GraphInfo.IsAddedArrowAtEnd && positions[positions.Length - 2] <= positions[positions.Length - 4] && positions[positions.Length - 1] > positions[positions.Length - 3])
			{
				// End arrow, with the tip left of or level with its neighbour in x and below it in
				// y; this mirrors the second start case.
				x2 = positions[positions.Length - 4];
				y2 = positions[positions.Length - 3];
				x1 = positions[positions.Length - 2];
				y1 = positions[positions.Length - 1];
				ang = Math.Atan((x2 - x1) / (y1 - y2));
				float phi = 30F;
				delt = phi * Math.PI / 180;
				double ang2 = ang - delt;
				double length = GraphInfo.LineWidth * 4 / Math.Cos((double)delt);
				double xa1 = x1 + length * Math.Sin(ang2);
				double ya1 = y1 - length * Math.Cos(ang2);
				double ang3 = Math.Atan((y1 - y2) / (x2 - x1));
				double ang4 = ang3 - delt;
				double xa2 = x1 + length * Math.Cos(ang4);
				double ya2 = y1 - length * Math.Sin(ang4);
				points = new float[8] { (float)xa1, (float)ya1, (float)xa2, (float)ya2, x1, y1, (float)xa1, (float)ya1 };

				line = new Line(points);
				line.GraphInfo.Color = this.GraphInfo.Color;
				line.GraphInfo.FillColor = this.GraphInfo.Color;
				line.GraphInfo.FillRule = FillRule.NonZeroWinding;
				line.GraphInfo.IsFilled = true;
				a.Shapes.Add(line);
				//calculate the intersecting point
				a11 = 0; 
				d1 = 0;
				d = 0;
				b11 = 0; 
				d2 = 0; 
				xIntsection = 0;
				a11 = y1 - y2;
				b11 = x2 - x1;
				d1 = 0;
				d2 = 0;
				d = a11 * x2 + b11 * y2;
				d1 = ya2 - ya1;
				d2 = xa1 - xa2;
				xIntsection = d1 * xa1 + d2 * ya1;
				positions[positions.Length - 2] = (float)((d * d2 - b11 * xIntsection) / (a11 * d2 - d1 * b11));
				positions[positions.Length - 1] = (float)((a11 * xIntsection - d * d1) / (a11 * d2 - d1 * b11));
			}
			else if (GraphInfo.IsAddedArrowAtEnd && positions[positions.Length - 2] >= positions[positions.Length - 4] && positions[positions.Length - 1] >= positions[positions.Length - 3])
			{
				// End arrow, with the tip at or beyond its neighbour in both axes; this mirrors
				// the third start case.
				x2 = positions[positions.Length - 4];
				y2 = positions[positions.Length - 3];
				x1 = positions[positions.Length - 2];
				y1 = positions[positions.Length - 1];
				ang = Math.Atan((x1 - x2) / (y1 - y2));
				float phi = 30F;
				delt = phi * Math.PI / 180;
				double ang2 = ang - delt;
				double length = GraphInfo.LineWidth * 4 / Math.Cos((double)delt);
				double xa1 = x1 - length * Math.Sin(ang2);
				double ya1 = y1 - length * Math.Cos(ang2);
				double ang3 = Math.Atan((y1 - y2) / (x1 - x2));
				double ang4 = ang3 - delt;
				double xa2 = x1 - length * Math.Cos(ang4);
				double ya2 = y1 - length * Math.Sin(ang4);
				points = new float[8] { (float)xa1, (float)ya1, (float)xa2, (float)ya2, x1, y1, (float)xa1, (float)ya1 };
				line = new Line(points);
				line.GraphInfo.Color = this.GraphInfo.Color;
				line.GraphInfo.FillColor = this.GraphInfo.Color;
				line.GraphInfo.FillRule = FillRule.NonZeroWinding;
				line.GraphInfo.IsFilled = true;
				a.Shapes.Add(line);
				//calculate the intersecting point
				a11 = 0; 
				d = 0;
				b11 = 0; 
				xIntsection = 0;
				a11 = y1 - y2;
				b11 = x2 - x1;
				d1 = 0;
				d2 = 0;
				d = a11 * x2 + b11 * y2;
				d1 = ya2 - ya1;
				d2 = xa1 - xa2;
				xIntsection = d1 * xa1 + d2 * ya1;
				positions[positions.Length - 2] = (float)((d * d2 - b11 * xIntsection) / (a11 * d2 - d1 * b11));
				positions[positions.Length - 1] = (float)((a11 * xIntsection - d * d1) / (a11 * d2 - d1 * b11));
			}
			else if (GraphInfo.IsAddedArrowAtEnd && positions[positions.Length - 2] >= positions[positions.Length - 4] && positions[positions.Length - 1] < positions[positions.Length - 3])
			{
				// End arrow, with the tip right of its neighbour and above it in y; this mirrors
				// the fourth start case and completes the end chain.
				x2 = positions[positions.Length - 4];
				y2 = positions[positions.Length - 3];
				x1 = positions[positions.Length - 2];
				y1 = positions[positions.Length - 1];
				ang = Math.Atan((y2 - y1) / (x1 - x2));
				float phi = 30F;
				delt = phi * Math.PI / 180;
				double ang2 = ang - delt;
				double length = GraphInfo.LineWidth * 4 / Math.Cos((double)delt);
				double xa1 = x1 - length * Math.Cos(ang2);
				double ya1 = y1 + length * Math.Sin(ang2);
				double ang3 = Math.Atan((x1 - x2) / (y2 - y1));
				double ang4 = ang3 - delt;
				double xa2 = x1 - length * Math.Sin(ang4);
				double ya2 = y1 + length * Math.Cos(ang4);
				
				points = new float[8] { (float)xa1, (float)ya1, (float)xa2, (float)ya2, x1, y1, (float)xa1, (float)ya1 };
				line = new Line(points);
				line.GraphInfo.Color = this.GraphInfo.Color;
				line.GraphInfo.FillColor = this.GraphInfo.Color;
				line.GraphInfo.FillRule = FillRule.NonZeroWinding;
				line.GraphInfo.IsFilled = true;
				a.Shapes.Add(line);
				//calculate the intersecting point
				a11 = 0;
				d1 = 0; 
				d = 0; 
				b11 = 0; 
				d2 = 0;
				xIntsection = 0;
				a11 = y1 - y2;
				b11 = x2 - x1;
				d1 = 0;
				d2 = 0;
				d = a11 * x2 + b11 * y2;
				d1 = ya2 - ya1;
				d2 = xa1 - xa2;
				xIntsection = d1 * xa1 + d2 * ya1;
				positions[positions.Length - 2] = (float)((d * d2 - b11 * xIntsection) / (a11 * d2 - d1 * b11));
				positions[positions.Length - 1] = (float)((a11 * xIntsection - d * d1) / (a11 * d2 - d1 * b11));
			}
		}

		#endregion

		#region Overridden Methods

		/// <summary>
		/// Makes a line to be a clone of the specified line.
		/// </summary>
		/// <returns>Line</returns>
		internal override object __ne5afccec4586432f63bcb682()
		{
			// The parameterless constructor's defaults are replaced by a clone of this line's
			// GraphInfo. If PositionArray is null, the new line keeps the empty array it was
			// created with.
			Line line = new Line();
			line.GraphInfo = GraphInfo.Clone() as GraphInfo;
			if (PositionArray != null)
				line.PositionArray = (PositionArray.adpb()) as PositionArray;
			return line;
		}

		/// <summary>
		/// Returns true when the first and last pairs are equal. A line holding a single point
		/// compares that point with itself and so returns true.
		/// </summary>
		internal bool adea()
		{
			if (positions[0] == positions[positions.Length - 2] && positions[1] == positions[positions.Length - 1])
				return true;
			else
				return false;
		}

		internal override float[] __nb2df8cc6d2822d99668e3d44()
		{
			// A new two-element array with the first point, so changing the result does not alter
			// the stored coordinates.
			return new float[2] { positions[0], positions[1] };
		}

		internal override float[] __ne8e8e9e3cca791d1fcf944b7()
		{
			// A new two-element array with the last point, read from the final two values.
			return new float[2] { positions[positions.Length - 2], positions[positions.Length - 1] };
		}

        #endregion


    }
}
