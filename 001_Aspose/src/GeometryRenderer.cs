/*
 * Renders a shape's custom geometry. DrawPaths takes the shape rectangle from RenderContext2, and
 * BuildOutlines turns each PathData in the fill record into a GraphicsPath scaled into that
 * rectangle. Each outline is then filled and/or stroked on GraphicsCanvas with antialiasing. The
 * graphics state is saved first and restored before each return, including the early returns when
 * there is nothing to draw. Render only delegates to DrawPaths.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GeometryRenderer : ShapeBase
{
	internal GeometryRenderer(RenderContext context, float x, float y, ShapeRenderer2 renderer) : base(context, x, y, renderer)
	{
	}

	private ShapeOutline[] BuildOutlines(System.Drawing.RectangleF new_rect)
	{
	  Point[] points;
	  int scaleX;
	  int scaleY;
	  GraphicsPath path = null;
	  // No fill record means nothing to draw; DrawPaths treats this null result like an empty
	  // outline list.
	  if (RenderContext2.GetFill() == null)
	  {
		return null;
	  }
	  PathCollectionRecord paths = RenderContext2.GetFill();
	  int count = paths.Items().Count;
	  // Outlines are preallocated so that index i matches path i of the record.
	  ShapeOutline[] outlines = new ShapeOutline[count];
	  for (int index = 0; index < count; ++index)
	  {
		outlines[index] = new ShapeOutline();
	  }
	  float currentX = 0f;
	  float currentY = 0f;
	  float x1 = 0f;
	  float y1 = 0f;
	  float x2 = 0f;
	  float y2 = 0f;
	  float x3 = 0f;
	  float y3 = 0f;
	  // The target rectangle is truncated to whole units before scaling, so fractional offsets and
	  // sizes are dropped.
	  int left = (int) new_rect.X;
	  int top = (int) new_rect.Y;
	  int width = (int) new_rect.Width;
	  int height = (int) new_rect.Height;
	  PathData data = null;
	  for (int index = 0; index < count; ++index)
	  {
		data = (PathData) paths.Items()[index];
		scaleX = (int) data.bxfc();
		scaleY = (int) data.bxfb();
		// Zero path extents become 1 so the coordinate division below never divides by zero.
		if (scaleX == 0)
		{
		  scaleX = 1;
		}
		if (scaleY == 0)
		{
		  scaleY = 1;
		}
		path = new GraphicsPath();
		foreach (PathCommand4 command in data.bxfa())
		{
		  points = new Point[4];
		  // Only commands with 1, 2 or 4 points fill the array; any other count leaves all four
		  // entries as (0,0).
		  if (command.btnz().Count == 1)
		  {
			points[0] = (Point) command.btnz()[0];
		  }
		  else
		  {
			if (command.btnz().Count == 2)
			{
			  points[0] = (Point) command.btnz()[0];
			  points[1] = (Point) command.btnz()[1];
			}
			else
			{
			  if (command.btnz().Count == 4)
			  {
				points[0] = (Point) command.btnz()[0];
				points[1] = (Point) command.btnz()[1];
				points[2] = (Point) command.btnz()[2];
				points[3] = (Point) command.btnz()[3];
			  }
			}
		  }
		  switch (command.btny())
		  {
			case PathCommand.Close:
			  path.CloseFigure();
			  break;

			case PathCommand.MoveTo:
			  path.StartFigure();
			  // Maps path units into the rectangle: with scaleX 100, width 200 and left 10, an X
			  // of 50 gives 50 / 100 * 200 + 10 = 110.
			  currentX = (float) points[0].X / scaleX * width + left;
			  currentY = (float) points[0].Y / scaleY * height + top;
			  break;

			case PathCommand.LineTo:
			  // LineTo and CurveTo read from points[1] onward; their start is the tracked current
			  // position, not points[0].
			  x1 = (float) points[1].X / scaleX * width + left;
			  y1 = (float) points[1].Y / scaleY * height + top;
			  path.AddLine(currentX, currentY, x1, y1);
			  currentX = x1;
			  currentY = y1;
			  break;

			case PathCommand.CurveTo:
			  x1 = (float) points[1].X / scaleX * width + left;
			  y1 = (float) points[1].Y / scaleY * height + top;
			  x2 = (float) points[2].X / scaleX * width + left;
			  y2 = (float) points[2].Y / scaleY * height + top;
			  x3 = (float) points[3].X / scaleX * width + left;
			  y3 = (float) points[3].Y / scaleY * height + top;
			  path.AddBezier(currentX, currentY, x1, y1, x2, y2, x3, y3);
			  currentX = x3;
			  currentY = y3;
			  break;
		  }
		}
		outlines[index].outline = path;
		outlines[index].isStroked = data.bxfe();
		outlines[index].isFilled = data.bxfd();
	  }
	  return outlines;
	}

	/// <summary>
	///  * Drawing lines
	///  
	/// </summary>
	internal void DrawPaths()
	{
	  RectangleF bounds = RenderContext2.GetRectangle();
	  float x = bounds.X;
	  bounds = RenderContext2.GetRectangle();
	  float y = bounds.Y;
	  bounds = RenderContext2.GetRectangle();
	  float width = bounds.Width;
	  bounds = RenderContext2.GetRectangle();
	  float height = bounds.Height;
	  var area = new System.Drawing.RectangleF(x, y, width, height);
	  GraphicsState state = GraphicsCanvas.Save();
	  GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
	  LinePen pen = BrushFactory2.CreateLinePen(RenderContext2.GetRightHandle());
	  ShapeOutline[] outlines = BuildOutlines(area);
	  Brush brush = null;
	  if (outlines == null)
	  {
		GraphicsCanvas.RestoreState(state);
		return;
	  }
	  int count = outlines.Length;
	  if (count == 0)
	  {
		GraphicsCanvas.RestoreState(state);
		return;
	  }
	  for (int index = 0; index < count; ++index)
	  {
		// A new brush is made from each outline's own path, and filling comes before stroking, so
		// the pen draws over the fill.
		if (!RenderContext2.GetLeftHandle().aqmb() && outlines[index].isStroked)
		{
		  brush = BrushFactory2.GetFillBrush(RenderContext2.GetLeftHandle(), outlines[index].outline);
		  GraphicsCanvas.FillPath(brush, outlines[index].outline);
		}
		if (!RenderContext2.GetRightHandle().bera() && outlines[index].isFilled)
		{
		  GraphicsCanvas.DrawPath(pen, outlines[index].outline);
		}
	  }
	  lef();
	  GraphicsCanvas.RestoreState(state);
	}

	internal override void Render()
	{
	  DrawPaths();
	}
}
