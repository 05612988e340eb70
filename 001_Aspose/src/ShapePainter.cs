/*
 * Paints a fixed custom geometry inside the shape's rectangle. It reads one adjust value from the
 * shape's frame and builds a ShapeGeometry3 from constant formula, path and bound tables. It turns
 * that geometry into GraphicsPaths sized to the shape, then fills and outlines each path with
 * anti-aliasing enabled. The graphics state is saved before drawing and restored after lef().
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Drawing;

internal sealed class ShapePainter : ShapeBase
{
	internal ShapePainter(RenderContext c, float e, float g, ShapeOptions2 i) : base(c, e, g, (ShapeObject)i)
	{
	}

	internal override void PaintContent()
	{
		int num;
		long num2 = 0L;
		// The adjust value falls back to 18750 when there is no frame or its buyr list is empty.
		// Otherwise the first entry is converted with Convert.ToInt64, which throws if that entry
		// cannot be converted. For example, buyr[0] = 25000 gives 25000.
		if (buci.GetFrame() != null)
		{
			if (buci.GetFrame().buyr.Count > 0)
			{
				num2 = Convert.ToInt64(buci.GetFrame().buyr[0]);
			}
			else
			{
				num2 = 18750L;
			}
		}
		else
		{
			num2 = 18750L;
		}
		// The geometry is rebuilt on every paint; num2 is the only value that varies between
		// calls. The tables hold 37 ColorStop formulas (a name, an operator and three operands), 8
		// ShapePath3 entries, 1 GradientPoint, 1 PathDefinition with 12 operators and 30 values,
		// and two BoundPair bounds.
		ShapeGeometry3 val = new ShapeGeometry3(new Dimension[1]
		{
			new Dimension("cube", num2)
		}, new ColorStop[37]
		{
			new ColorStop("#adj", BorderStyle.Pin, 0L, 27273042316901L, 50000L, false),
			new ColorStop("gd2", BorderStyle.MultiplyDivide, -27273042329604L, -27273042329612L, 100000L, false),
			new ColorStop("sqrt2", BorderStyle.AddSubtract, -27273042329644L, 0L, -27273042329613L, false),
			new ColorStop("sqrt3", BorderStyle.AddSubtract, -27273042329645L, 0L, -27273042329613L, false),
			new ColorStop("pyToP1", BorderStyle.ArcTan2, -27273042329602L, -27273042329603L, 0L, false),
			new ColorStop("x3", BorderStyle.Cosine, -27273042329615L, -27273042329616L, 0L, false),
			new ColorStop("x4", BorderStyle.Sine, -27273042329614L, -27273042329616L, 0L, false),
			new ColorStop("adj3Val", BorderStyle.Modulus, -27273042329617L, -27273042329618L, 0L, false),
			new ColorStop("gd3", BorderStyle.MultiplyDivide, -27273042329614L, -27273042329615L, -27273042329619L, false),
			new ColorStop("pyd", BorderStyle.MultiplyDivide, -27273042329613L, 1, 2, false),
			new ColorStop("pxd", BorderStyle.ArcTan2, -27273042329620L, -27273042329621L, 0L, false),
			new ColorStop("pyd3", BorderStyle.MultiplyDivide, -27273042329622L, 2, 1, false),
			new ColorStop("wt1", BorderStyle.AddSubtract, -10800000L, -27273042329623L, 0L, false),
			new ColorStop("adjP1", BorderStyle.ArcTan2, -27273042329602L, -27273042329603L, 0L, false),
			new ColorStop("pxr", BorderStyle.AddSubtract, -27273042329625L, 0L, -27273042329622L, false),
			new ColorStop("pyr", BorderStyle.AddSubtract, -27273042329626L, 0L, -27273042329646L, false),
			new ColorStop("pxa", BorderStyle.Cosine, -27273042329615L, -27273042329626L, 0L, false),
			new ColorStop("pxb", BorderStyle.Sine, -27273042329614L, -27273042329626L, 0L, false),
			new ColorStop("adjP3", BorderStyle.Modulus, -27273042329628L, -27273042329629L, 0L, false),
			new ColorStop("pyP3", BorderStyle.MultiplyDivide, -27273042329614L, -27273042329615L, -27273042329630L, false),
			new ColorStop("pxP3", BorderStyle.Cosine, -27273042329631L, -27273042329626L, 0L, false),
			new ColorStop("pxP4", BorderStyle.Sine, -27273042329631L, -27273042329626L, 0L, false),
			new ColorStop("t3Py", BorderStyle.AddSubtract, -27273042329606L, -27273042329632L, 0L, false),
			new ColorStop("t3Px", BorderStyle.AddSubtract, -27273042329607L, -27273042329633L, 0L, false),
			new ColorStop("t4Py", BorderStyle.AddSubtract, -27273042329606L, 0L, -27273042329632L, false),
			new ColorStop("t4Px", BorderStyle.AddSubtract, -27273042329607L, 0L, -27273042329633L, false),
			new ColorStop("t3Psi", BorderStyle.Cosine, -27273042329644L, 2700000L, 0L, false),
			new ColorStop("t4Psi", BorderStyle.Sine, -27273042329645L, 2700000L, 0L, false),
			new ColorStop("l3p1x", BorderStyle.AddSubtract, -27273042329606L, 0L, -27273042329638L, false),
			new ColorStop("l3p2x", BorderStyle.AddSubtract, -27273042329606L, -27273042329638L, 0L, false),
			new ColorStop("l4p1x", BorderStyle.AddSubtract, -27273042329607L, 0L, -27273042329639L, false),
			new ColorStop("l4p2x", BorderStyle.AddSubtract, -27273042329607L, -27273042329639L, 0L, false),
			new ColorStop("t3Px2", BorderStyle.MultiplyDivide, -27273042329602L, 1, 2, true),
			new ColorStop("t3Py2", BorderStyle.MultiplyDivide, -27273042329603L, 1, 2, true),
			new ColorStop("t3psi2", BorderStyle.MultiplyDivide, -27273042329601L, 1, 2, true),
			new ColorStop("t3psiR", BorderStyle.MultiplyDivide, -27273042329601L, 3, 4, true),
			new ColorStop("t4psiAdd", BorderStyle.MultiplyDivide, -27273042329601L, 1, 4, true)
		}, new ShapePath3[8]
		{
			new ShapePath3(-27273042329606L, -27273042329609L, -27273042329647L),
			new ShapePath3(-27273042329640L, -27273042329642L, -27273042329647L),
			new ShapePath3(-27273042329608L, -27273042329607L, -27273042329646L),
			new ShapePath3(-27273042329640L, -27273042329643L, -27273042329648L),
			new ShapePath3(-27273042329606L, -27273042329611L, -27273042329648L),
			new ShapePath3(-27273042329641L, -27273042329643L, -27273042329648L),
			new ShapePath3(-27273042329610L, -27273042329607L, 0L),
			new ShapePath3(-27273042329641L, -27273042329642L, -27273042329647L)
		}, new GradientPoint[1]
		{
			new GradientPoint(true, 27273042316901L, 0L, 50000L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329613L, -27273042329607L)
		}, new PathDefinition[1]
		{
			new PathDefinition(new FormulaOperator[12]
			{
				FormulaOperator.PATHLINETO,
				FormulaOperator.PATHQUADRADDTO,
				FormulaOperator.PATHQUADRADDTO,
				FormulaOperator.PATHQUADRADDTO,
				FormulaOperator.PATHQUADRADDTO,
				FormulaOperator.PATHCLOSE,
				FormulaOperator.PATHLINETO,
				FormulaOperator.PATHQUADRADDTO,
				FormulaOperator.PATHCLOSE,
				FormulaOperator.PATHLINETO,
				FormulaOperator.PATHQUADRADDTO,
				FormulaOperator.PATHCLOSE
			}, new long[30]
			{
				-27273042329608L, -27273042329607L, -27273042329644L, -27273042329645L, -27273042329646L, -27273042329648L, -27273042329644L, -27273042329645L, -27273042329647L, -27273042329648L, -27273042329644L, -27273042329645L,
				0L, -27273042329648L, -27273042329644L, -27273042329645L, -27273042329648L, -27273042329648L, -27273042329634L, -27273042329635L, -27273042329614L, -27273042329615L, -27273042329626L, -27273042329624L,
				-27273042329636L, -27273042329637L, -27273042329614L, -27273042329615L, -27273042329627L, -27273042329624L
			}, 0L, 0L, ArcDirection.Normal, true, true)
		}, new BoundPair(-27273042329640L, -27273042329642L), new BoundPair(-27273042329641L, -27273042329643L));
		val.SetKind(CustomKind.Custom);
		// Position comes from bucl and bucm; only the width and height are taken from the shape's
		// rectangle.
		RectangleF rectangleF = new RectangleF(bucl, bucm, buci.GetRectangle().Width, buci.GetRectangle().Height);
		// The state is saved before smoothing changes, so the RestoreState at the end undoes the
		// anti-aliasing setting on the shared graphics object.
		GraphicsState graphicsState = buce.Save();
		buce.ApplySmoothing(SmoothingMode.AntiAlias, true);
		// One pen, built from the right handle, is reused for the outline of every path.
		LinePen pen = ShapeGeometry.CreatePen(buci.GetRightHandle());
		GraphicsPath[] array = val.GetPaths(rectangleF.X, rectangleF.Y, rectangleF.Width, rectangleF.Height);
		num = array.Length;
		// With no paths, the method returns here and lef() is not called.
		if (num == 0)
		{
			return;
		}
		for (int i = 0; i < num; i++)
		{
			// A fill is skipped when aqmb() is true. The brush is built from each path in turn, so
			// it is created per path and disposed right after filling.
			if (!buci.GetLeftHandle().aqmb())
			{
				using (Brush brushhh = ShapeGeometry.CreateFillBrush(buci.GetLeftHandle(), array[i]))
				{
					buce.FillPath(brushhh, array[i]);
				}
			}
			// Each path is filled before it is outlined, so the outline draws over the fill; the
			// outline is skipped when bera() is true.
			if (!buci.GetRightHandle().bera())
			{
				buce.DrawPath(pen, array[i]);
			}
		}
		// lef() runs once after all paths are painted and before the saved state is restored.
		base.lef();
		buce.RestoreState(graphicsState);
	}
}
