/*
 * Draws a text cell hosted in a DiagramElement. Paint fills and optionally outlines the host's
 * bounds and then draws its text, and GetPreferredSize measures that text. Both do their work only
 * when bwjn() is non-zero and bwjy() is true.
 */
using System.Drawing;

internal sealed class TextCellRenderer : ChartLayoutBase
{
	internal TextCellRenderer(ChartElement owner, object source, ElementKind2 kind)
	{
		host = new DiagramElement((ChartContext2)(object)owner, source, kind);
		host.aoeg().acpr((ChartLayoutOption)0);
	}

	internal DiagramElement GetHost()
	{
		return (DiagramElement)(object)host;
	}

	internal void Paint()
	{
		DiagramElement element = GetHost();
		ChartContext2 container = element.GetContainer();
		if ((int)bwjn() != 0 && bwjy())
		{
			RenderContext context = container.Mode();
			DiagramElement current = GetHost();
			// Layout is applied before aoec is read, so the fill, border and text all use the
			// updated bounds. The brush is disposed even if filling throws.
			current.ApplyLayout();
			System.Drawing.Rectangle bounds = current.aoec;
			Brush brush = BrushFactory.avxc(current.GetGeometry(), RectangleHelper.vcb(bounds));
			try
			{
				context.FillRectangle(brush, bounds);
			}
			finally
			{
				if (brush != null)
				{
					((System.IDisposable)brush).Dispose();
				}
			}
			if (current.GetRenderer().bgxr())
			{
				context.DrawRectangle(LineDrawer.uof((LineStyle)current.GetRenderer()), bounds);
			}
			// When bwju() or bwjv() holds, 255 takes the place of bwjr() in the text call.
			if (bwju() || bwjv())
			{
				TextLayout.DrawText(context, current.aoec, bwjq(), 255, current.Font(), current.TextColor(), bwjs(), bwjt(), bwjw(), bwjx());
			}
			else
			{
				TextLayout.DrawText(context, current.aoec, bwjq(), bwjr(), current.Font(), current.TextColor(), bwjs(), bwjt(), bwjw(), bwjx());
			}
		}
	}

	internal Size GetPreferredSize(SizeF available, System.Drawing.Rectangle bounds)
	{
		DiagramElement element = GetHost();
		ChartContext2 container = element.GetContainer();
		Size result = new Size(0, 0);
		if ((int)bwjn() != 0 && bwjy())
		{
			result = TextMeasurer2.MeasureText(container.Mode(), bwjq(), bwjr(), element.Font(), available, bwjs(), bwjt(), container.IsEnabled());
			element.aoew(bounds.Width);
			element.aoey(bounds.Height);
		}
		// The element's size is set on every call, to 0 by 0 when the guard fails.
		element.aodv.Size = result;
		return result;
	}
}
