using System;

namespace DraneZo.Generator
{
	/// <summary>
	/// Represent PDF-curve.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class Curve : NonClosedShape
	{
		/// <summary>
		/// Pos1X
		/// </summary>
		private float pos1X;
	
		/// <summary>
		/// Pos1Y
		/// </summary>
		private float pos1Y;

		/// <summary>
		/// Pos2X
		/// </summary>
		private float pos2X;

		/// <summary>
		/// Pos2Y
		/// </summary>
		private float pos2Y;

		/// <summary>
		/// Pos3X
		/// </summary>
		private float pos3X;

		/// <summary>
		/// Pos3Y
		/// </summary>
		private float pos3Y;

		/// <summary>
		/// Pos4X
		/// </summary>
		private float pos4X;

		/// <summary>
		/// Pos4Y
		/// </summary>
		private float pos4Y;


		/// <summary>
		/// Constructor.
		/// </summary>
		public Curve()
		{
			// The defaults match Circle: a solid black line of width 1 with no fill.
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
		/// Constructs with array wich contain coordinates.
		/// </summary>
		/// <param name="positionArr">Array wich contain four posintion.</param>
		public Curve(float[] positionArr)
		{
			this.GraphInfo.DashLengthInBlack = 0F;
			this.GraphInfo.DashLengthInWhite = 0F;
			this.GraphInfo.IsFilled = false;
			this.GraphInfo.LineWidth = 1.0F;
			this.GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
			this.GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
			this.GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;

			// Exactly 8 values are required, as four x,y pairs. Any other length throws, and a
			// null array throws NullReferenceException.
			if (positionArr.Length != 8)
			{
				throw new ApplicationException("An error occured while passing curve positions");
			}
			
			// The first pair is the start point and the fourth is the end point, as GetStartPoints
			// and GetEndPoints return them.
			this.Position1X = positionArr[0];
			this.Position1Y = positionArr[1];
			this.Position2X = positionArr[2];
			this.Position2Y = positionArr[3];
			this.Position3X = positionArr[4];
			this.Position3Y = positionArr[5];
			this.Position4X = positionArr[6];
			this.Position4Y = positionArr[7];
		}

		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Curve(Graph graph)
		{
            // The style comes only from the graph. All positions stay zero.
            this.GraphInfo.AssignFrom(graph.GraphInfo, false);
		}


		/// <summary>
		/// Constructs with array wich contain coordinates.
		/// </summary>
		/// <param name="positionArr">Array wich contain four posintion.</param>
		public Curve(Graph graph, float[] positionArr)
		{
            this.GraphInfo.AssignFrom(graph.GraphInfo, false);

			if (positionArr.Length != 8)
			{
				throw new ApplicationException("An error occured while passing curve positions");
			}
			
			this.Position1X = positionArr[0];
			this.Position1Y = positionArr[1];
			this.Position2X = positionArr[2];
			this.Position2Y = positionArr[3];
			this.Position3X = positionArr[4];
			this.Position3Y = positionArr[5];
			this.Position4X = positionArr[6];
			this.Position4Y = positionArr[7];
		}
		

		/// <summary>
		/// Gets/sets Position1X.
		/// </summary>
		public float Position1X
		{
			get { return pos1X; }
			set { pos1X = value; }
		}


		/// <summary>
		/// Gets/sets Position1Y.
		/// </summary>
		public float Position1Y
		{
			get { return pos1Y; }
			set { pos1Y = value; }
		}


		/// <summary>
		/// Gets/sets Position2X.
		/// </summary>
		public float Position2X
		{
			get { return pos2X; }
			set { pos2X = value; }
		}


		/// <summary>
		/// Gets/sets Position2Y.
		/// </summary>
		public float Position2Y
		{
			get { return pos2Y; }
			set { pos2Y = value; }
		}


		/// <summary>
		/// Gets/sets Position3X.
		/// </summary>
		public float Position3X
		{
			get { return pos3X; }
			set { pos3X = value; }
		}


		/// <summary>
		/// Gets/sets Position3Y.
		/// </summary>
		public float Position3Y
		{
			get { return pos3Y; }
			set { pos3Y = value; }
		}


		/// <summary>
		/// Gets/sets Position4X.
		/// </summary>
		public float Position4X
		{
			get { return pos4X; }
			set { pos4X = value; }
		}


		/// <summary>
		/// Gets/sets Position4Y.
		/// </summary>
		public float Position4Y
		{
			get { return pos4Y; }
			set { pos4Y = value; }
		}


		/// <summary>
		/// Clone.
		/// </summary>
		/// <returns>Object</returns>
		internal override object InternalClone()
		{
			// The defaults set by new Curve are replaced by a clone of this GraphInfo, so no style
			// object is shared.
			Curve curve = new Curve();
			curve.GraphInfo = this.GraphInfo.Clone() as GraphInfo;
			curve.Position1X = this.Position1X;
			curve.Position1Y = this.Position1Y;
			curve.Position2X = this.Position2X;
			curve.Position2Y = this.Position2Y;
			curve.Position3X = this.Position3X;
			curve.Position3Y = this.Position3Y;
			curve.Position4X = this.Position4X;
			curve.Position4Y = this.Position4Y;

			return curve;
		}


		/// <summary>
		/// Gets start points.
		/// </summary>
		/// <returns>float[]</returns>
		internal override float[] GetStartPoints()
		{
			// A fresh array is returned on each call, so callers may change it without affecting
			// the curve.
			float[] floatArray = new float[2];
			floatArray[0] = this.pos1X;
			floatArray[1] = this.pos1Y;
			return floatArray;
		}


		/// <summary>
		/// Gets end points.
		/// </summary>
		/// <returns>float[]</returns>
		internal override float[] GetEndPoints()
		{
			float[] floatArray = new float[2];
			floatArray[0] = this.pos4X;
			floatArray[1] = this.pos4Y;
			return floatArray;
		}

	}
}
