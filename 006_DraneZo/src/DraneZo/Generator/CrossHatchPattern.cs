using System;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace DraneZo.Generator
{
	/// <summary>
	/// Represents hatch pattern.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class CrossHatchPattern : UncolouredTilingPattern
	{
		#region Internal data

		internal float spacing;
		internal float lineWidth;

		#endregion


		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public CrossHatchPattern()
		{
			// Default spacing is 50 and default line width is 0.1.
			this.spacing = 50;
			this.lineWidth = 0.1f;
			InternalTileInitialization();

		}


		/// <summary>
		/// Constructor. 
		/// </summary>
		/// <param name="spacing">Hatch distance in 1 default unit(defyned in DefaultUnit constant in Pattern class).</param>
		public CrossHatchPattern(float spacing)
		{
			// Defaults are set first and then overwritten. InternalTileInitialization must run
			// last, because it reads spacing and lineWidth.
			this.spacing = 50;
			this.lineWidth = 0.1f;

			this.spacing = spacing;
			InternalTileInitialization();
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="spacing">Hatch distance in 1 default unit(defyned in DefaultUnit constant in Pattern class).</param>
		/// <param name="angle"></param>
		public CrossHatchPattern(float spacing, float angle)
		{
			this.spacing = 50;
			this.lineWidth = 0.1f;

			this.spacing = spacing;
			this.rotationAngle = angle;
			InternalTileInitialization();
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="spacing">Hatch distance in 1 default unit(defyned in DefaultUnit constant in Pattern class).</param>
		/// <param name="angle"></param>
		/// <param name="lineWidth"></param>
		public CrossHatchPattern(float spacing, float angle, float lineWidth)
		{
			this.spacing = 50;
			this.lineWidth = 0.1f;

			this.spacing = spacing;
			this.rotationAngle = angle;
			this.lineWidth = lineWidth;
			InternalTileInitialization();
		}
		#endregion

	
		#region Private methods

		/// <summary>
		/// Internal tilling initialization.
		/// </summary>
		private void InternalTileInitialization()
		{
            // The tile is square, one spacing on each side, and repeats every spacing, so lines in
            // adjacent tiles join. With spacing 50 the tile is 50 by 50, with a line across at y
            // 25.
            this.height = this.spacing;
            this.width = this.spacing;
			this.xStep = this.spacing;
			this.yStep = this.spacing;
			
			Graph graph = new Graph(xStep, yStep);
			graph.PosX = 0;
			graph.PositionY = 0;

			float[] array1 = new float[4];
			array1[0] = xStep;
			array1[1] = yStep / 2;
			array1[2] = 0;
			array1[3] = yStep / 2;
			Line line = new Line(array1);

			// The colour is left null, as this is an uncoloured tiling pattern. The colour comes
			// from where the pattern is used.
			line.GraphInfo.Color = null;
			line.GraphInfo.LineWidth = this.lineWidth;
			

			graph.Shapes.Add(line);

			float[] array2 = new float[4];
			
			// The second line runs at x equal to half the spacing, crossing the first at the tile
			// centre.
			array2[0] = xStep / 2;
			array2[1] = yStep;
			array2[2] = xStep / 2;
		
			line = new Line(array2);

			line.GraphInfo.Color = null;
			line.GraphInfo.LineWidth = this.lineWidth;
			graph.Shapes.Add(line);
			// A single graph holds both lines of the tile.
			this.tile.Add(graph);
		}
		#endregion


		#region Public methods

		/// <summary>
		/// Returns space between dots in pattern in 1 default unit(defyned in DefaultUnit constant in Pattern class).
		/// </summary>
		/// <returns>float</returns>
		public float GetSpacing()
		{
			return this.spacing;
		}


		/// <summary>
		/// Returns width of hatch in pattern in 1 default unit(defyned in DefaultUnit constant in Pattern class).
		/// </summary>
		/// <returns>float</returns>
		public float GetLineWidth()
		{
			return this.lineWidth;
		}

		#endregion
	}
}
