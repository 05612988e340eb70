/*
 * Stores a circle's centre coordinates and radius as plain floats, with drawing style held in the
 * GraphInfo inherited from ClosedShape. The parameterless and coordinate constructors reset that
 * GraphInfo to a one-unit, unfilled, undashed black line. The Graph-taking constructors instead
 * copy the style from the given graph. InternalClone builds a new Circle and gives it a clone of
 * this circle's GraphInfo.
 */
using System;

namespace DraneZo.Generator
{
	/// <summary>
	/// Represents circle.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class Circle : ClosedShape
	{
		/// <summary>
		/// PosX
		/// </summary>
		private float xPosition;

		/// <summary>
		/// PosY
		/// </summary>
		private float yPosition;
 
		/// <summary>
		/// Radius.
		/// </summary>
		private float radius;


		/// <summary>
		/// Constructor.
		/// </summary>
		public Circle()
		{
			// Sets zero dash lengths, width 1, no fill, and RGB black for both stroke and fill.
			// These lines dereference GraphInfo.Color and FillColor, so they rely on the base
			// constructor having created both.
			this.GraphInfo.DashLengthInBlack = 0F;
			this.GraphInfo.DashLengthInWhite = 0F;
			this.GraphInfo.IsFilled = false;
			this.GraphInfo.LineWidth = 1.0F;
			this.GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
			this.GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
		}


		/// <summary>
		/// Constructs with one parameter.
		/// </summary>
		/// <param name="xPosition">PosX.</param>
		/// <param name="yPosition">PosY.</param>
		/// <param name="radius">Radius.</param>
		public Circle(float xPosition, float yPosition, float radius)
		{
			// Applies the same default style as the parameterless constructor before the position
			// and radius are stored.
			this.GraphInfo.DashLengthInBlack = 0F;
			this.GraphInfo.DashLengthInWhite = 0F;
			this.GraphInfo.IsFilled = false;
			this.GraphInfo.LineWidth = 1.0F;
			this.GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
			this.GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
			this.PosX = xPosition;
			this.PosY = yPosition;
			this.Radius = radius;
		}

		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Circle(Graph graph)
		{
            // Copies the style from the graph instead of applying the black defaults. graph must
            // be non-null, since its GraphInfo is read directly.
            this.GraphInfo.AssignFrom(graph.GraphInfo, false);
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		public Circle(Graph graph, float xPosition, float yPosition, float radius)
		{
            // Takes the style from graph as the single-argument Graph constructor does, then
            // stores the centre and radius.
            this.GraphInfo.AssignFrom(graph.GraphInfo, false);
			this.PosX = xPosition;
			this.PosY = yPosition;
			this.Radius = radius;
		}


		/// <summary>
		/// Gets/sets PosX.
		/// </summary>
		public float PosX
		{
			get { return xPosition; }
			set { xPosition = value; }
		}


		/// <summary>
		/// Gets/sets PosY.
		/// </summary>
		public float PosY
		{
			get { return yPosition; }
			set { yPosition = value; }
		}


		/// <summary>
		/// Gets/sets Radius.
		/// </summary>
		public float Radius
		{
			get { return radius; }
			set { radius = value; }
		}


		/// <summary>
		/// Clone.
		/// </summary>
		/// <returns>Object</returns>
		internal override object InternalClone()
		{
			// new Circle() first applies the default style, which the next line overwrites with a
			// clone of this circle's GraphInfo.
			Circle circle = new Circle();
			circle.GraphInfo = this.GraphInfo.Clone() as GraphInfo;
			circle.PosX = this.PosX;
			circle.PosY = this.PosY;
			circle.Radius = this.Radius;
			return circle;
		}
	}
}
