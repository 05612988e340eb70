/*
 * Draws a thin rectangle across a glyph run. Record must run first: it stores the context,
 * session, glyphs, font and flags, and takes pen, colours, draw modes and line width from the
 * context's box when the box's root value is non-zero, or else from the style on top of the
 * session's state stack. DrawDecoration then sizes the rectangle from the font, and DrawRect
 * applies foreground and background according to drawAllSides or the listed properties.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class InlineBoxLayout : IRecorder
{
	private IRenderContext3 context;

	private IRenderingSession session;

	private List<GlyphInfo4> glyphs;

	private FontBase2 font;

	private ITypedObject foreground;

	private ITypedObject background;

	private CssCalcHelper pen;

	private DrawMode startMode;

	private DrawMode endMode;

	private float lineWidth;

	private bool drawAllSides;

	private List<PrimitiveValue> properties;

	private aadz root;

	public aadz Snapshot()
	{
		return root;
	}

	private void SetSnapshot(aadz value)
	{
		root = value;
	}

	public void Record(IRenderContext3 context, IRenderingSession session, List<GlyphInfo4> glyphs, bool drawAllSides, List<PrimitiveValue> properties)
	{
		this.context = context;
		this.session = session;
		this.glyphs = glyphs;
		font = ((tbo)context).faet();
		this.drawAllSides = drawAllSides;
		this.properties = properties;
		SetSnapshot(this.context.GetBox().GetRoot());
		// With a non-zero root, the box supplies the drawing values, and the top style contributes
		// only its root bits through the OR.
		if (Snapshot() != 0)
		{
			if (session.GetStateStack().Count > 0)
			{
				IStrokeStyle2 style = session.GetStateStack().Peek();
				SetSnapshot(Snapshot() | style.GetRoot());
			}
			foreground = this.context.GetBox().__n2d17c7a5bd723183776d772e(session);
			background = this.context.GetBox().__nd22796b214188bb967bcbd8d(session);
			pen = this.context.GetBox().GetPen();
			startMode = this.context.GetBox().GetStart();
			endMode = this.context.GetBox().GetEnd();
			lineWidth = this.context.GetBox().__nab51a83b2196b6094dff0bf1();
		}
		else if (session.GetStateStack().Count > 0)
		{
			// With a zero root, every drawing value comes from the top style; if the stack is also
			// empty, the fields keep the values an earlier Record call left.
			IStrokeStyle2 style2 = session.GetStateStack().Peek();
			foreground = style2.GetForeground();
			background = style2.GetBackground();
			pen = style2.GetPen();
			startMode = style2.GetStart();
			endMode = style2.GetEnd();
			lineWidth = style2.GetWidth();
			SetSnapshot(style2.GetRoot());
		}
	}

	public void DrawDecoration()
	{
		// Half of descent minus ascent: a descent of 4 and an ascent of 12 give -4.
		float offset = (font.Descent() - font.Ascent()) / 2f;
		DrawLine(offset);
	}

	private void DrawLine(float offset)
	{
		// Thickness scales with font size, so an 18-unit font gives 1.
		float thickness = font.Size() / 18f;
		// glyphs must not be empty; nothing is drawn when the first glyph has a style.
		if (glyphs[0].GetStyle() == null)
		{
			float x = glyphs[0].offsetX;
			float y = glyphs[0].offsetY;
			// Runs from the first glyph's x to the end of the last glyph: a first x of 10 and a
			// last x of 50 with advance 6 give 46.
			float width = glyphs[glyphs.Count - 1].offsetX + glyphs[glyphs.Count - 1].ComputeAdvance() - x;
			DrawRect(x, y, width, offset, thickness);
		}
	}

	private void DrawRect(float x, float y, float width, float offset, float height)
	{
		context.GetBorder();
		IRenderContext canvas = session.GetCanvas();
		// Save pairs with the Restore at the end, so the pen and width set here do not outlast
		// this call.
		canvas.Save();
		canvas.GetState().__n4d0936110f3f22f8e87cb5eb(pen.ckui());
		canvas.GetState().__n5ccb98c5b6cb4ed615c0824d(lineWidth);
		RectangleF rect = new RectangleF(new PointF(x, y + offset), new SizeF(width, height));
		if (drawAllSides)
		{
			if (foreground != null && session.GetState() != szq.ClipOnly)
			{
				canvas.AddRect(rect);
				canvas.GetState().__n75c958ce87f3a0126a221fba(foreground);
				canvas.SetPen(startMode);
			}
			if (background != null && session.GetState() != szq.None)
			{
				canvas.AddRect(rect);
				canvas.GetState().__nb11232c8146c660990740f7f(background);
				canvas.ClosePath();
			}
		}
		else
		{
			// Only properties whose CSSText matches one of the two looked-up keys have an effect;
			// a repeated key adds the rectangle again.
			foreach (PrimitiveValue property in properties)
			{
				string cssText = property.CSSText;
				if (cssText == StringTable5.Lookup(-844722672))
				{
					if (foreground != null && session.GetState() != szq.ClipOnly)
					{
						canvas.AddRect(rect);
						canvas.GetState().__n75c958ce87f3a0126a221fba(foreground);
						canvas.SetPen(startMode);
					}
				}
				else if (cssText == StringTable5.Lookup(-844994138))
				{
					if (background != null && session.GetState() != szq.None)
					{
						canvas.AddRect(rect);
						canvas.GetState().__nb11232c8146c660990740f7f(background);
						canvas.ClosePath();
					}
				}
			}
		}
		canvas.Restore();
	}
}
