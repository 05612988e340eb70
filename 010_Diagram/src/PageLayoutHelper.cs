/*
 * Static layout helpers. One picks a layout engine from the layout style, two grow a page to fit
 * its shapes, and one picks the side of a shape that a connector should attach to. FitPageToShapes
 * measures the shapes of a page and of its background page. When they overflow the page, it saves
 * every shape's pin in the shared static savedPinPositions table, then shifts the shapes and
 * enlarges the page. RestorePinPositions later writes those saved pins back. UpdatePageSize is a
 * separate bounds pass that may shift shapes by the negative minimum extents and then resizes the
 * page. This class never clears the saved table; SetSavedPinPositions can replace it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal sealed class PageLayoutHelper
{
	/// <summary>
	/// Static and shared by all pages. Keys are shapes, and values are two-element arrays holding
	/// PinX and then PinY.
	/// </summary>
	private static Hashtable savedPinPositions = new Hashtable();

	public PageLayoutHelper()
	{
	}

	public static Hashtable GetSavedPinPositions()
	{
		return savedPinPositions;
	}

	public static void SetSavedPinPositions(Hashtable e)
	{
		savedPinPositions = e;
	}

	/// <summary>
	/// CompactTree maps to OrgChartLayout and Circular maps to RadialTreeLayout. Any other style
	/// returns null.
	/// </summary>
	public static IPageProcessor CreateLayout(Aspose.Diagram.AutoLayout.LayoutOptions e)
	{
		switch (e.LayoutStyle)
		{
			case Aspose.Diagram.AutoLayout.LayoutStyle.FlowChart:
			{
				return new FlowchartLayoutEngine(e);
			}
			case Aspose.Diagram.AutoLayout.LayoutStyle.CompactTree:
			{
				return new OrgChartLayout(e);
			}
			case Aspose.Diagram.AutoLayout.LayoutStyle.Radial:
			{
				return new RadialLayout(e);
			}
			case Aspose.Diagram.AutoLayout.LayoutStyle.Circular:
			{
				return new RadialTreeLayout(e);
			}
		}
		return null;
	}

	public static void UpdatePageSize(Aspose.Diagram.Page e, bool f)
	{
		double v;
		double by;
		double ch;
		double co;
		double @do;
		double @is;
		double ns;
		double on;
		double @or;
		double pp;
		@do = 0;
		v = 0;
		ch = 0;
		@is = 0;
		by = 0;
		co = 0;
		ns = 0;
		on = 0;
		@or = 0;
		pp = 0;
		List<Aspose.Diagram.Shape> list = e.Shapes.OfType<Aspose.Diagram.Shape>().ToList();
		for (int i = 0; i < list.Count; i++)
		{
			Aspose.Diagram.Shape current = list[i];
			// Only shapes that are not guides, not rotated, not deleted and pass CharClass.frm
			// count toward the bounds.
			if (current.Type != Aspose.Diagram.TypeValue.Guide && current.XForm.Angle.Value == 0 && current.Del != Aspose.Diagram.BOOL.True && CharClass.frm(current, e, false))
			{
				// on and ns keep the largest left and bottom edge, pin minus half the size,
				// starting from 0. @or and pp take the edge of any shape whose edge is below 0,
				// and the last such shape wins.
				if (on < current.XForm.PinX.Value - current.XForm.Width.Value / ((double)2))
				{
					on = current.XForm.PinX.Value - current.XForm.Width.Value / ((double)2);
				}
				if (ns < current.XForm.PinY.Value - current.XForm.Height.Value / ((double)2))
				{
					ns = current.XForm.PinY.Value - current.XForm.Height.Value / ((double)2);
				}
				if (current.XForm.PinX.Value - current.XForm.Width.Value / ((double)2) < 0)
				{
					@or = current.XForm.PinX.Value - current.XForm.Width.Value / ((double)2);
				}
				if (current.XForm.PinY.Value - current.XForm.Height.Value / ((double)2) < 0)
				{
					pp = current.XForm.PinY.Value - current.XForm.Height.Value / ((double)2);
				}
				// When f is true the negative test uses the shape's left or bottom edge. When f is
				// false it uses the pin itself.
				double num2 = (f ? (current.XForm.PinX.Value - current.XForm.Width.Value / ((double)2)) : current.XForm.PinX.Value);
				double num23 = (f ? (current.XForm.PinY.Value - current.XForm.Height.Value / ((double)2)) : current.XForm.PinY.Value);
				// The right extent is PinX + Width - LocPinX, and a tie within 1e-8 still updates
				// it. Example: PinX 4, Width 2 and LocPinX 1 give 5. Only shapes with a positive
				// pin and non-default cells count.
				if (current.XForm.PinX.Value > 0 && (current.XForm.PinX.Value + current.XForm.Width.Value - current.XForm.LocPinX.Value > @do || Math.Abs(current.XForm.PinX.Value + current.XForm.Width.Value - current.XForm.LocPinX.Value - @do) < 0.00000001) && !current.XForm.PinX.IsDefault && !current.XForm.Width.IsDefault && !current.XForm.LocPinX.IsDefault)
				{
					@do = current.XForm.PinX.Value + current.XForm.Width.Value - current.XForm.LocPinX.Value;
				}
				else if (num2 < 0 && current.XForm.PinX.Value - current.XForm.Width.Value + current.XForm.LocPinX.Value < v && !current.XForm.PinX.IsDefault && !current.XForm.Width.IsDefault && !current.XForm.LocPinX.IsDefault && current.XForm.LocPinX.Value != 0)
				{
					v = current.XForm.PinX.Value - current.XForm.Width.Value + current.XForm.LocPinX.Value;
				}
				// Vertical counterpart of the extent test above, using PinY, Height and LocPinY.
				// There is no tie tolerance here.
				if (current.XForm.PinY.Value > 0 && current.XForm.PinY.Value + current.XForm.Height.Value - current.XForm.LocPinY.Value > @is && !current.XForm.PinY.IsDefault && !current.XForm.Height.IsDefault && !current.XForm.LocPinY.IsDefault)
				{
					@is = current.XForm.PinY.Value + current.XForm.Height.Value - current.XForm.LocPinY.Value;
				}
				else if (num23 < 0 && current.XForm.PinY.Value - current.XForm.Height.Value + current.XForm.LocPinY.Value < by && !current.XForm.PinY.IsDefault && !current.XForm.Height.IsDefault && !current.XForm.LocPinY.IsDefault && current.XForm.LocPinY.Value != 0)
				{
					by = current.XForm.PinY.Value - current.XForm.Height.Value + current.XForm.LocPinY.Value;
				}
			}
		}
		ch = @do - v;
		co = @is - by;
		// A content width or height of exactly 0, or one above 9.223372036854776E+18, leaves the
		// page and its shapes untouched.
		if (ch > 9.223372036854776E+18 || ch == 0 || co > 9.223372036854776E+18 || co == 0)
		{
			return;
		}
		// && binds tighter than ||, so a height overflow triggers the shift even when f is false.
		if (f && ch > e.PageSheet.PageProps.PageWidth.Value || co > e.PageSheet.PageProps.PageHeight.Value)
		{
			foreach (Aspose.Diagram.Shape shape in e.Shapes)
			{
				// v and by are never positive, so adding -v and -by moves the shapes right and up,
				// or leaves them in place.
				shape.XForm.PinX.Value += -v;
				shape.XForm.PinY.Value += -by;
			}
			if (e.BackPage != null)
			{
				foreach (Aspose.Diagram.Shape shape1 in e.BackPage.Shapes)
				{
					// Only background shapes exactly as wide as the page are adjusted. Their pin
					// and size both grow by -v and -by, and SetWidth is then given the new width.
					if (shape1.XForm.Width.Value != e.PageSheet.PageProps.PageWidth.Value)
					{
						continue;
					}
					Aspose.Diagram.Shape pinX = shape1;
					pinX.XForm.PinX.Value = pinX.XForm.PinX.Value + -v;
					Aspose.Diagram.Shape width = shape1;
					width.XForm.Width.Value = width.XForm.Width.Value + -v;
					Aspose.Diagram.Shape height = shape1;
					height.XForm.Height.Value = height.XForm.Height.Value + -by;
					Aspose.Diagram.Shape pinY = shape1;
					pinY.XForm.PinY.Value = pinY.XForm.PinY.Value + -by;
					shape1.SetWidth(shape1.XForm.Width.Value);
				}
			}
		}
		// The left margin defaults to 0.5 when it is unset. Example: ch 8, margin 0.5 and @or -1
		// give a page width of 9.5. The height is co + ns - pp.
		double @value = (e.PageSheet.PrintProps.PageLeftMargin.IsDefault ? 0.5 : e.PageSheet.PrintProps.PageLeftMargin.Value);
		e.PageSheet.PageProps.PageWidth.Value = ch + @value - @or;
		e.PageSheet.PageProps.PageHeight.Value = co + ns - pp;
	}

	/// <summary>
	/// Writes back every saved pin and skips shapes whose XForm is now null. The entries stay in
	/// the table afterward.
	/// </summary>
	public static void RestorePinPositions()
	{
		foreach (Aspose.Diagram.Shape key in savedPinPositions.Keys)
		{
			if (key.XForm == null)
			{
				continue;
			}
			double[] item = (double[])savedPinPositions[key];
			key.XForm.PinX.Value = item[0];
			key.XForm.PinY.Value = item[1];
		}
	}

	/// <summary>
	/// value and pinY start at the page width and height, so the page only grows. values and num
	/// track the smallest left and bottom edge, starting at 0. A shape's edge is its pin minus its
	/// LocPin.
	/// </summary>
	public static void FitPageToShapes(Aspose.Diagram.Page e, bool f)
	{
		double pinX;
		double value = e.PageSheet.PageProps.PageWidth.Value;
		double pinY;
		double values = 0;
		pinY = e.PageSheet.PageProps.PageHeight.Value;
		double num = 0;
		double pinY1 = 0;
		// Feet-based scales are divided by 12 first. num1 is then PageScale / DrawingScale; for
		// example, a drawing scale of 2 and a page scale of 1 give 0.5.
		double value1 = e.PageSheet.PageProps.DrawingScale.Value;
		double stretch = e.PageSheet.PageProps.PageScale.Value;
		if (e.PageSheet.PageProps.DrawingScale.Ufe.Unit == Aspose.Diagram.MeasureConst.FT)
		{
			value1 /= 12;
		}
		if (e.PageSheet.PageProps.PageScale.Ufe.Unit == Aspose.Diagram.MeasureConst.FT)
		{
			stretch /= 12;
		}
		double num1 = 1 / value1 * stretch;
		// Only this one combination of units, a cm page scale with a mm drawing scale and a mm
		// page width, multiplies the ratio by 100.
		if (e.PageSheet.PageProps.PageScale.Ufe.Unit == Aspose.Diagram.MeasureConst.CM && e.PageSheet.PageProps.DrawingScale.Ufe.Unit == Aspose.Diagram.MeasureConst.MM && e.PageSheet.PageProps.PageWidth.Ufe.Unit == Aspose.Diagram.MeasureConst.MM)
		{
			num1 *= 100;
		}
		// Background shapes use the background page's own ratio, with no feet adjustment. Their
		// extents are compared against the running bounds divided by that ratio, and stored back
		// divided by it.
		if (e.BackPage != null)
		{
			value1 = e.BackPage.PageSheet.PageProps.DrawingScale.Value;
			stretch = e.BackPage.PageSheet.PageProps.PageScale.Value;
			double num2 = 1 / value1 * stretch;
			foreach (Aspose.Diagram.Shape shape in e.BackPage.Shapes.OfType<Aspose.Diagram.Shape>().ToList())
			{
				if (shape.Type == Aspose.Diagram.TypeValue.Guide || !shape.XForm.Angle.IsDefault && shape.XForm.Angle.Value != 0 || shape.Del == Aspose.Diagram.BOOL.True || !CharClass.frm(shape, e.BackPage, false))
				{
					continue;
				}
				double pinX1 = shape.XForm.PinX.Value - shape.XForm.LocPinX.Value;
				pinY1 = shape.XForm.PinY.Value - shape.XForm.LocPinY.Value;
				if (shape.XForm.PinX.Value + shape.XForm.Width.Value - shape.XForm.LocPinX.Value > value / num2 && !shape.XForm.PinX.IsDefault && !shape.XForm.Width.IsDefault && !shape.XForm.LocPinX.IsDefault)
				{
					value = (pinX1 + shape.XForm.Width.Value) / num2;
				}
				if (pinX1 < values / num2 && !shape.XForm.PinX.IsDefault && !shape.XForm.LocPinX.IsDefault)
				{
					// A shape anchored at LocPinX 0 that has no brush and one unlined geometry, or
					// one geometry with neither fill nor line, is dropped here. The continue also
					// skips its vertical bounds.
					if (shape.XForm.LocPinX.Value == 0)
					{
						ShapeView backView = new ShapeView(shape, shape.Page, false);
						if (backView.GetBrush() == null && backView.GetGeoms().Count == 1 && backView.GetGeoms()[0].NoLine.Value == Aspose.Diagram.BOOL.True || backView.GetGeoms().Count == 1 && backView.GetGeoms()[0].NoFill.Value == Aspose.Diagram.BOOL.True && backView.GetGeoms()[0].NoLine.Value == Aspose.Diagram.BOOL.True)
						{
							continue;
						}
					}
					values = pinX1 / num2;
				}
				if (pinY1 + shape.XForm.Height.Value > pinY / num2 && !shape.XForm.PinY.IsDefault && !shape.XForm.Height.IsDefault && !shape.XForm.LocPinY.IsDefault)
				{
					pinY = (pinY1 + shape.XForm.Height.Value) / num2;
				}
				if (pinY1 >= num / num2 || shape.XForm.PinY.IsDefault || shape.XForm.LocPinY.IsDefault)
				{
					continue;
				}
				num = pinY1 / num2;
			}
		}
		foreach (Aspose.Diagram.Shape item in e.Shapes.OfType<Aspose.Diagram.Shape>().ToList())
		{
			// Rotated shapes are kept only when they are one-dimensional. Guides, deleted shapes,
			// shapes with a null XForm and shapes failing CharClass.frm are skipped.
			if (item.Type == Aspose.Diagram.TypeValue.Guide || item.XForm == null || !item.XForm.Angle.IsDefault && item.XForm.Angle.Value != 0 && !item.OneD || item.Del == Aspose.Diagram.BOOL.True || !CharClass.frm(item, e, false))
			{
				continue;
			}
			double num3 = item.XForm.PinX.Value - item.XForm.LocPinX.Value;
			double num31 = item.XForm.PinY.Value - item.XForm.LocPinY.Value;
			// For afom() shapes with a negative width and one geometry, one LineTo can extend the
			// right bound to X + left edge + |Width|/2. It is the first LineTo whose X is
			// positive, exceeds |Width| and reaches past the current right bound.
			if (item.afom() && item.Geoms != null && item.Geoms.Count == 1 && item.Geoms[0].CoordinateCol.LineToCol.Count >= 1)
			{
				foreach (Aspose.Diagram.LineTo lineTo in item.Geoms[0].CoordinateCol.LineToCol)
				{
					double value2 = lineTo.X.Value;
					if (item.XForm.Width.Value >= 0 || value2 <= 0 || value2 <= Math.Abs(item.XForm.Width.Value) || !(value < value2 + num3))
					{
						continue;
					}
					value = value2 + num3 + Math.Abs(item.XForm.Width.Value / ((double)2));
					break;
				}
			}
			if (item.XForm.PinX.Value + item.XForm.Width.Value - item.XForm.LocPinX.Value > value && !item.XForm.PinX.IsDefault && !item.XForm.Width.IsDefault && !item.XForm.LocPinX.IsDefault)
			{
				value = num3 + item.XForm.Width.Value;
			}
			if (num3 < values && !item.XForm.PinX.IsDefault && !item.XForm.LocPinX.IsDefault)
			{
				if (item.XForm.LocPinX.Value == 0)
				{
					ShapeView view = new ShapeView(item, item.Page, false);
					if (view.GetBrush() == null && view.GetGeoms().Count == 1 && view.GetGeoms()[0].NoLine.Value == Aspose.Diagram.BOOL.True || view.GetGeoms().Count == 1 && view.GetGeoms()[0].NoFill.Value == Aspose.Diagram.BOOL.True && view.GetGeoms()[0].NoLine.Value == Aspose.Diagram.BOOL.True)
					{
						continue;
					}
				}
				values = num3;
			}
			if (num31 + item.XForm.Height.Value > pinY && !item.XForm.PinY.IsDefault && !item.XForm.Height.IsDefault && !item.XForm.LocPinY.IsDefault)
			{
				pinY = num31 + item.XForm.Height.Value;
			}
			// One-dimensional shapes also raise the top bound to their EndY.
			if (item.XForm1D != null && item.OneD && item.XForm1D.EndY.Value > pinY)
			{
				pinY = item.XForm1D.EndY.Value;
			}
			if (num31 >= num || item.XForm.PinY.IsDefault || item.XForm.LocPinY.IsDefault)
			{
				continue;
			}
			num = num31;
		}
		pinX = value - values;
		pinY1 = pinY - num;
		if (pinX > 9.223372036854776E+18 || pinY1 > 9.223372036854776E+18)
		{
			return;
		}
		// Pins are saved only when the content exceeds the page size divided by num1, with a 1e-6
		// tolerance. Saving again overwrites the earlier entry for the same shape.
		if (pinX > e.PageSheet.PageProps.PageWidth.Value / num1 + 0.000001 || pinY1 > e.PageSheet.PageProps.PageHeight.Value / num1 + 0.000001)
		{
			foreach (Aspose.Diagram.Shape shape1 in e.Shapes.OfType<Aspose.Diagram.Shape>().ToList())
			{
				if (shape1.XForm == null)
				{
					continue;
				}
				savedPinPositions[shape1] = new double[] { shape1.XForm.PinX.Value, shape1.XForm.PinY.Value };
			}
			if (e.BackPage != null)
			{
				foreach (Aspose.Diagram.Shape shape11 in e.BackPage.Shapes.OfType<Aspose.Diagram.Shape>().ToList())
				{
					if (shape11.XForm == null)
					{
						continue;
					}
					savedPinPositions[shape11] = new double[] { shape11.XForm.PinX.Value, shape11.XForm.PinY.Value };
				}
			}
		}
		// All shapes move by -min + 0.25, so the leftmost content sits at 0.25, and the width gets
		// a further 0.5. Example: content from -2 to 10 shifts by 2.25 and the page width becomes
		// 12.5.
		if (pinX > e.PageSheet.PageProps.PageWidth.Value / num1 + 0.000001)
		{
			double num32 = (-values) + 0.25;
			foreach (Aspose.Diagram.Shape item1 in e.Shapes.OfType<Aspose.Diagram.Shape>().ToList())
			{
				item1.XForm.PinX.Value += num32;
			}
			if (e.BackPage != null)
			{
				foreach (Aspose.Diagram.Shape shape12 in e.BackPage.Shapes.OfType<Aspose.Diagram.Shape>().ToList())
				{
					shape12.XForm.PinX.Value += num32;
				}
			}
			e.PageSheet.PageProps.PageWidth.Value = pinX + 0.5;
		}
		// Same as the horizontal case: the lowest content moves to 0.25 and the page height
		// becomes the content height plus 0.5.
		if (pinY1 > e.PageSheet.PageProps.PageHeight.Value / num1 + 0.000001)
		{
			double num4 = (-num) + 0.25;
			foreach (Aspose.Diagram.Shape shape13 in e.Shapes.OfType<Aspose.Diagram.Shape>().ToList())
			{
				shape13.XForm.PinY.Value += num4;
			}
			if (e.BackPage != null)
			{
				foreach (Aspose.Diagram.Shape shape14 in e.BackPage.Shapes.OfType<Aspose.Diagram.Shape>().ToList())
				{
					shape14.XForm.PinY.Value += num4;
				}
			}
			e.PageSheet.PageProps.PageHeight.Value = pinY1 + 0.5;
		}
	}

	/// <summary>
	/// Uses the layout-aware variant with no options, which gives the default side rules.
	/// </summary>
	public static Aspose.Diagram.Manipulation.ConnectionPointPlace GetConnectionPlace(Aspose.Diagram.Shape e, Aspose.Diagram.Shape f)
	{
		return PageLayoutHelper.GetConnectionPlaceWithLayout(e, f, null);
	}

	/// <summary>
	/// Picks the side of e that faces f, using the bounding boxes of both shapes from pin plus or
	/// minus half the size. Center is returned when no rule decides.
	/// </summary>
	public static Aspose.Diagram.Manipulation.ConnectionPointPlace GetConnectionPlaceWithLayout(Aspose.Diagram.Shape e, Aspose.Diagram.Shape f, Aspose.Diagram.AutoLayout.LayoutOptions i)
	{
		Aspose.Diagram.Manipulation.ConnectionPointPlace center = Aspose.Diagram.Manipulation.ConnectionPointPlace.Center;
		double pinX;
		double pinX1;
		double pinX2;
		double pinX3;
		double pinX4;
		double pinX5;
		// pinY and pinX are e's top and bottom, and pinX1 and pinX2 are e's left and right. pinX3
		// to pinX6 are f's top, bottom, left and right.
		double pinY = e.XForm.PinY.Value + e.XForm.Height.Value / ((double)2);
		pinX = e.XForm.PinY.Value - e.XForm.Height.Value / ((double)2);
		pinX1 = e.XForm.PinX.Value - e.XForm.Width.Value / ((double)2);
		pinX2 = e.XForm.PinX.Value + e.XForm.Width.Value / ((double)2);
		pinX3 = f.XForm.PinY.Value + f.XForm.Height.Value / ((double)2);
		pinX4 = f.XForm.PinY.Value - f.XForm.Height.Value / ((double)2);
		pinX5 = f.XForm.PinX.Value - f.XForm.Width.Value / ((double)2);
		double pinX6 = f.XForm.PinX.Value + f.XForm.Width.Value / ((double)2);
		// Vertical flowcharts, top-to-bottom or bottom-to-top, skip this block and test vertical
		// separation first. Every other case is decided inside it.
		if (i == null || i.LayoutStyle != Aspose.Diagram.AutoLayout.LayoutStyle.FlowChart || i.Direction != Aspose.Diagram.AutoLayout.LayoutDirection.TopToBottom && i.Direction != Aspose.Diagram.AutoLayout.LayoutDirection.BottomToTop)
		{
			if (i != null && i.LayoutStyle == Aspose.Diagram.AutoLayout.LayoutStyle.CompactTree)
			{
				// In compact trees only one axis is tested. RightThenDown gives Right only when e
				// ends before f starts. LeftThenDown gives Right whenever e's left edge is at or
				// before f's right edge. Any other direction compares e's bottom with f's top.
				if (i.Direction == Aspose.Diagram.AutoLayout.LayoutDirection.RightThenDown)
				{
					center = (pinX2 < pinX5 ? Aspose.Diagram.Manipulation.ConnectionPointPlace.Right : Aspose.Diagram.Manipulation.ConnectionPointPlace.Left);
				}
				else if (i.Direction == Aspose.Diagram.AutoLayout.LayoutDirection.LeftThenDown)
				{
					center = (pinX1 <= pinX6 ? Aspose.Diagram.Manipulation.ConnectionPointPlace.Right : Aspose.Diagram.Manipulation.ConnectionPointPlace.Left);
				}
				else
				{
					center = (pinX <= pinX3 ? Aspose.Diagram.Manipulation.ConnectionPointPlace.Top : Aspose.Diagram.Manipulation.ConnectionPointPlace.Bottom);
				}
			}
			else if (pinX2 < pinX5)
			{
				center = Aspose.Diagram.Manipulation.ConnectionPointPlace.Right;
			}
			else if (pinX1 > pinX6)
			{
				center = Aspose.Diagram.Manipulation.ConnectionPointPlace.Left;
			}
			else if (pinX > pinX3)
			{
				center = Aspose.Diagram.Manipulation.ConnectionPointPlace.Bottom;
			}
			else if (pinY < pinX4)
			{
				center = Aspose.Diagram.Manipulation.ConnectionPointPlace.Top;
			}
			return center;
		}
		if (pinX > pinX3)
		{
			center = Aspose.Diagram.Manipulation.ConnectionPointPlace.Bottom;
		}
		else if (pinY < pinX4)
		{
			center = Aspose.Diagram.Manipulation.ConnectionPointPlace.Top;
		}
		else if (pinX2 < pinX5)
		{
			center = Aspose.Diagram.Manipulation.ConnectionPointPlace.Right;
		}
		else if (pinX1 > pinX6)
		{
			center = Aspose.Diagram.Manipulation.ConnectionPointPlace.Left;
		}
		return center;
	}
}
