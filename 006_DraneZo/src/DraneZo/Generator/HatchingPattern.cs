/*
 * Builds an uncoloured tiling pattern whose square tile holds one horizontal line, with the
 * spacing, line width and rotation angle set by the constructors. Every constructor sets the
 * fields first and then calls InitTile, which sizes the tile and draws the line from them.
 * SetLineWidth and SetColor change both the field and the line already in the tile.
 */
#pragma warning disable 1591

namespace DraneZo.Generator
{
    using System;

    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class HatchingPattern : UncolouredTilingPattern
	{
		#region fields
		protected internal float spacing;

		protected internal float lineWidth;
		#endregion
		
		#region constructors
		public HatchingPattern(): base()
		{
			spacing = 50F;
			lineWidth = 0.1F;
			
			InitTile();
		}
		
		public HatchingPattern(float spacing): base()
		{
			this.spacing = spacing;
			lineWidth = 0.1F;
			
			InitTile();
		}
		
		public HatchingPattern(float spacing, float angle)
		{
            this.spacing = 50F;
			lineWidth = 0.1F;
			
			this.spacing = spacing;
            // The angle is only stored in rotationAngle; the tile's line itself stays horizontal.
            rotationAngle = angle;
			
			InitTile();
		}
		
		public HatchingPattern(float spacing, float angle, float lineWidth):base()
		{
			this.spacing = 50F;
			this.lineWidth = 0.1F;
			
			this.spacing = spacing;
			this.lineWidth = lineWidth;
			this.rotationAngle = angle;
			
			InitTile();
		}
		#endregion
		
		#region methods
		private void InitTile()
		{
			// Tile size and repeat step both equal spacing, so tiles touch with no gap and lines
			// repeat every spacing units.
			this.height = spacing;
			this.width = spacing;
			xStep = spacing;
			yStep = spacing;
			Graph graph = new Graph(xStep, yStep);
			graph.LLX = 0;
			graph.LLY = 0;
			// With spacing 50 the line runs from (50, 25) to (0, 25), across the middle of the
			// tile.
			Line line = new Line(new float[] {xStep, yStep/2, 0, yStep/2});
			// The line gets no colour of its own here; SetColor fills one in later.
			line.GraphInfo.Color = null;
			line.GraphInfo.LineWidth = lineWidth;
			graph.Shapes.Add(line);
			tile.Add(graph);
		}

		public float GetSpacing()
		{
			return spacing;
		}
		
		public float GetLineWidth()
		{
			return lineWidth;
		}
		
		public void SetLineWidth(float lineWidth)
		{
			this.lineWidth = lineWidth;
			// Reaches the line as the first shape of the first graph, the layout InitTile creates.
			if (tile[0] != null)
				((Graph)tile[0]).Shapes[0].GraphInfo.LineWidth = lineWidth;
		}
		
		public override void SetColor(Color color)
		{
			this.color = color;
			if (tile[0] != null)
				((Graph)tile[0]).Shapes[0].GraphInfo.Color = color;
		}
		#endregion
	}
}
