/*
 * Writes one frame shape into the current output, bracketed by a DrawingContext that is opened at
 * the start and finished with DrawCommand.Frame at the end. The shape's bounds are converted with
 * CoordinateConverter and written. The shape's own fill and pen are then used, or default ones
 * when they are missing. An ImageRenderer finally renders the shape inside a GraphicsSession.
 */
using System.Drawing;

internal sealed class FrameDrawer : DrawingElement
{
	#region Methods

	public void DrawFrame(IShadingKey shape, short id)
	{
		// context.cyui runs before any write, and context.cyuj runs only after the session is
		// closed, so every step in between belongs to this frame.
		DrawingContext context = new DrawingContext(this.coxx());
		context.cyui();
		this.coxw().efeo(id);
		RectangleF bounds = BoundsCalculator2.cwbn(shape);
		// Arguments go in left, right, top, bottom order, not as x, y, width and height.
		this.coxw().effb(CoordinateConverter.cdqu(bounds.Left), CoordinateConverter.cdqu(bounds.Right), CoordinateConverter.cdqu(bounds.Top), CoordinateConverter.cdqu(bounds.Bottom));
		this.coxw().effb(CoordinateConverter.cdqu(bounds.Left), CoordinateConverter.cdqu(bounds.Right), CoordinateConverter.cdqu(bounds.Top), CoordinateConverter.cdqu(bounds.Bottom));
		this.coxw().efet(0, 5, false);
		this.coxw().efet(0, 1, false);
		this.coxw().efet(0, 1, false);
		this.coxw().efet(0, 1, false);
		FillSource fill;
		// Falls back to a solid default fill when the shape has no fill, or has one that
		// NodeChecker.fogs rejects.
		if (shape.__n14745f925ef369afdfd7af4b() == null || !NodeChecker.fogs(shape))
		{
			fill = new SolidFill(Defaults.arac);
		}
		else
		{
			fill = shape.__n14745f925ef369afdfd7af4b();
		}
		ShapeWriter shapeWriter = new ShapeWriter(this.coxx());
		shapeWriter.ckcv(fill);
		// With no pen on the shape, a 1.0-wide pen in the default colour is used.
		Pen pen = (shape.__n986452c2b87097a7ae98fded() != null) ? shape.__n986452c2b87097a7ae98fded() : new Pen(Defaults.arad, 1.0f);
		TextStyle style = new TextStyle(this.coxx());
		style.ehmm(pen);
		this.coxw().efet(1, 4, false);
		this.coxw().efet(1, 4, false);
		GraphicsSession session = new GraphicsSession(this.coxx());
		session.bssc();
		session.bssd();
		ImageRenderer renderer = new ImageRenderer(this.coxx());
		renderer.fhbu(shape);
		// bssa runs after fhbu, so the shape is rendered between the session's opening calls and
		// this one.
		session.bssa();
		context.cyuj(DrawCommand.Frame);
	}
	#endregion
}
