/*
 * Converts between GDI+ Pen objects and LineStyle2 descriptions in both directions, mapping brush
 * (through BrushConverter), caps, join, miter, dash and compound settings. CreatePen scales the
 * width by 72 divided by the style's scale, so width 2 at scale 144 gives 1.0. CreateLineFormat
 * copies Pen.Width without scaling.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PenConverter
	{
		private PenConverter()
		{
		}

		internal static Pen CreatePen(LineStyle2 e)
		{
			Pen pen = new Pen(BrushConverter.ToBrush(e.GetBrush()));
			pen.Width = (float)e.GetWidth() * 72f / e.GetScale();
			pen.StartCap = e.GetEndCap();
			pen.EndCap = e.GetStartCap();
			pen.LineJoin = e.GetLineJoin();
			pen.MiterLimit = (float)e.GetMiterLimit();
			pen.DashOffset = (float)e.GetDashOffset();
			pen.DashCap = e.GetDashCap();
			pen.Alignment = (PenAlignment)e.GetFill();
			pen.DashStyle = e.GetDashStyle();
			// DashPattern is copied only for Custom dashes; other dash styles keep their built-in
			// patterns.
			if (e.GetDashStyle() == DashStyle.Custom)
			{
				pen.DashPattern = e.GetDashPattern();
			}
			// A compound array is applied only when it is non-empty and the alignment is not
			// Inset.
			if (e.GetCompoundArray().Length > 0 && pen.Alignment != PenAlignment.Inset)
			{
				pen.CompoundArray = e.GetCompoundArray();
			}
			return pen;
		}

		internal static LineStyle2 CreateLineFormat(Pen e)
		{
			LineStyle2 lineStyle = new LineStyle2(BrushConverter.FromBrush(e.Brush));
			lineStyle.SetWidth(e.Width);
			lineStyle.SetEndCap(e.StartCap);
			lineStyle.SetStartCap(e.EndCap);
			lineStyle.SetLineJoin(e.LineJoin);
			lineStyle.SetMiterLimit(e.MiterLimit);
			lineStyle.SetDashOffset(e.DashOffset);
			lineStyle.SetDashCap(e.DashCap);
			lineStyle.SetFill((af)e.Alignment);
			lineStyle.SetDashStyle(e.DashStyle);
			if (lineStyle.GetDashStyle() == DashStyle.Custom)
			{
				lineStyle.SetDashPattern(e.DashPattern);
			}
			if (e.CompoundArray.Length > 0 && lineStyle.GetFill() != (af)1)
			{
				lineStyle.SetCompoundArray(e.CompoundArray);
			}
			return lineStyle;
		}
	}
