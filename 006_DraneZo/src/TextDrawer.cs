/// <summary>
/// Draws a text element by filling and stroking the graphics path built from it. A brush is made
/// only for a visible fill, and a pen only for a stroke with a visible source. Bold fonts thicken
/// the outline, creating a pen from the brush when there is no stroke. The path is built by running
/// a BoundsCalculator3 over the element's path. The calculator, pen and brush are disposed whether
/// drawing succeeds or not, and state is pushed and popped around the work.
/// </summary>
internal sealed class TextDrawer : PageRenderer5
{
	public override void VisitText(TextElement textAttributes)
	{
		// Fonts smaller than 0.1 draw nothing and skip the state push and pop.
		if (textAttributes.GetFont().Size() >= 0.1f)
		{
			PushState(textAttributes);
			System.Drawing.Brush brush = null;
			System.Drawing.Pen pen = null;
			if (HasVisibleFill(textAttributes.GetFill()))
			{
				brush = BrushFactory.CreateBrush(textAttributes.GetFill(), true);
			}
			if (textAttributes.GetStroke() != null && HasVisibleFill(textAttributes.GetStroke().GetSource()))
			{
				pen = PenFactory.CreatePen(textAttributes.GetStroke(), null);
			}
			if ((textAttributes.GetFont().Style() & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
			{
				if (pen != null || brush != null)
				{
					if (pen == null && brush != null)
					{
						// With a fill but no stroke, a bold font of size 10 gets a pen of width
						// 0.4 + 0.1 = 0.5 made from the fill brush.
						pen = new System.Drawing.Pen(brush, 0.4f + 0.01f * textAttributes.GetFont().Size());
					}
					else
					{
						if (pen != null)
						{
							// An existing pen is widened by one percent of the font size, so width
							// 1 at size 20 becomes 1.2.
							pen.Width += 0.01f * textAttributes.GetFont().Size();
						}
					}
				}
			}
			PathElement gtePath = textAttributes.GetPath(true);
			BoundsCalculator3 gd = new BoundsCalculator3();
			try
			{
				gtePath.Accept((ElementVisitor)gd);
				if (brush != null)
				{
					// Fill is drawn before stroke, so the outline sits on top of the fill.
					FillGraphicsPath(brush, gd.GetGraphicsPath());
				}
				if (pen != null)
				{
					DrawGraphicsPath(pen, gd.GetGraphicsPath());
				}
			}
			finally
			{
				((System.IDisposable)gd).Dispose();
				if (pen != null)
				{
					pen.Dispose();
				}
				if (brush != null)
				{
					brush.Dispose();
				}
			}
			PopState(textAttributes);
		}
	}
}
