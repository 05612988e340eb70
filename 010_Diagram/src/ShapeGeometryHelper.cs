/*
 * Builds and inherits geometry and other shape sections for Aspose.Diagram shapes. The
 * Add*Geometry methods turn an ellipse box, point arrays or a unit square into a new Geom section
 * appended to the shape. The Inherit* methods copy user rows, controls, transforms, connections
 * and geometry from shape.MasterShape, evaluating each cell formula through a FormulaEvaluator2
 * that wraps the caller's ShapeAttributeCollector. Around evaluations the collector is repeatedly
 * given the shape with SetShape, and refreshed with CollectAttributes, so later formulas see
 * values written earlier. The To* methods rewrite relative coordinate rows as absolute rows
 * carrying formula text.
 */
using System;
using System.Drawing;

/// <summary>
/// All members are static; evaluation state lives only in the caller's ShapeAttributeCollector and
/// the short-lived FormulaEvaluator2 objects built from it.
/// </summary>
internal sealed class ShapeGeometryHelper
{
	/// <summary>
	/// Appends one Geom holding a single Ellipse row sized to the given box; x and y are not read.
	/// For width 4 and height 2 the row gets X=2, Y=1, A=4, B=1, C=2, D=2. The X and C cells get
	/// the same formula string, and so do Y and B.
	/// </summary>
	public static void AddEllipseGeometry(Aspose.Diagram.Shape shape, double x, double y, double width, double height)
	{
		Aspose.Diagram.Geom text = new Aspose.Diagram.Geom();
		Aspose.Diagram.Ellipse ellipse = new Aspose.Diagram.Ellipse();
		ellipse.X.Value = width / 2.0;
		ellipse.X.Ufe.F = StringTable.GetString2(-231362124);
		ellipse.Y.Ufe.F = StringTable.GetString2(-231362455);
		ellipse.Y.Value = height / 2.0;
		ellipse.A.Value = width;
		ellipse.A.Ufe.F = StringTable.GetString2(-231362149);
		ellipse.B.Value = height / 2.0;
		ellipse.B.Ufe.F = StringTable.GetString2(-231362455);
		ellipse.C.Value = width / 2.0;
		ellipse.C.Ufe.F = StringTable.GetString2(-231362124);
		ellipse.D.Value = height;
		ellipse.D.Ufe.F = StringTable.GetString2(-231362438);
		// Each coordinate's IX is one more than the value Add returns, while the Geom's own IX
		// takes Add's result unchanged; the other builders in this class keep the same pattern.
		ellipse.IX = text.CoordinateCol.Add(ellipse) + 1;
		text.IX = shape.Geoms.Add(text);
	}

	/// <summary>
	/// Appends one Geom with a MoveTo at points[0] and one LineTo for each later point. points must
	/// hold at least one element, because index 0 is read without a check. A single point yields
	/// only the MoveTo.
	/// </summary>
	public static void AddPolylineGeometry(Aspose.Diagram.Shape shape, PointF[] points)
	{
		// Declared outside the loop only so the for statement can reuse it; it counts from 1
		// because points[0] went into the MoveTo.
		int lineNum = 0;
		Aspose.Diagram.Geom text = new Aspose.Diagram.Geom();
		Aspose.Diagram.MoveTo moveTo = new Aspose.Diagram.MoveTo();
		moveTo.X.Value = points[0].X;
		// The formula stores the point as a fraction of the shape width, e.g. X 1.5 on a width of
		// 3 appends "0.5" after the prefix string. With a zero width the formula is left unset and
		// only the absolute Value remains.
		if (shape.XForm.Width.Value != 0.0)
		{
			moveTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(moveTo.X.Value / shape.XForm.Width.Value);
		}
		moveTo.Y.Value = points[0].Y;
		if (shape.XForm.Height.Value != 0.0)
		{
			moveTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(moveTo.Y.Value / shape.XForm.Height.Value);
		}
		moveTo.IX = text.CoordinateCol.Add(moveTo) + 1;
		// Each LineTo repeats the MoveTo's zero-width and zero-height guards, so the formulas stay
		// relative to the shape size while the Values stay absolute.
		for (lineNum = 1; lineNum < points.Length; lineNum++)
		{
			Aspose.Diagram.LineTo lineTo = new Aspose.Diagram.LineTo();
			lineTo.X.Value = points[lineNum].X;
			if (shape.XForm.Width.Value != 0.0)
			{
				lineTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(lineTo.X.Value / shape.XForm.Width.Value);
			}
			lineTo.Y.Value = points[lineNum].Y;
			if (shape.XForm.Height.Value != 0.0)
			{
				lineTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(lineTo.Y.Value / shape.XForm.Height.Value);
			}
			lineTo.IX = text.CoordinateCol.Add(lineTo) + 1;
		}
		text.IX = shape.Geoms.Add(text);
	}

	/// <summary>
	/// Appends a closed unit square in relative coordinates, tracing (0,0), (1,0), (1,1), (0,1) and
	/// back to (0,0). Closing back on the start point takes five rows.
	/// </summary>
	public static void AddRectangleGeometry(Aspose.Diagram.Shape shape)
	{
		Aspose.Diagram.Geom text = new Aspose.Diagram.Geom();
		Aspose.Diagram.RelMoveTo relMoveTo = new Aspose.Diagram.RelMoveTo();
		relMoveTo.X.Value = 0.0;
		relMoveTo.Y.Value = 0.0;
		relMoveTo.IX = text.CoordinateCol.Add(relMoveTo) + 1;
		Aspose.Diagram.RelLineTo relLineTo = new Aspose.Diagram.RelLineTo();
		relLineTo.X.Value = 1.0;
		relLineTo.Y.Value = 0.0;
		relLineTo.IX = text.CoordinateCol.Add(relLineTo) + 1;
		relLineTo = new Aspose.Diagram.RelLineTo();
		relLineTo.X.Value = 1.0;
		relLineTo.Y.Value = 1.0;
		relLineTo.IX = text.CoordinateCol.Add(relLineTo) + 1;
		relLineTo = new Aspose.Diagram.RelLineTo();
		relLineTo.X.Value = 0.0;
		relLineTo.Y.Value = 1.0;
		relLineTo.IX = text.CoordinateCol.Add(relLineTo) + 1;
		relLineTo = new Aspose.Diagram.RelLineTo();
		relLineTo.X.Value = 0.0;
		relLineTo.Y.Value = 0.0;
		relLineTo.IX = text.CoordinateCol.Add(relLineTo) + 1;
		text.IX = shape.Geoms.Add(text);
	}

	/// <summary>
	/// Builds a MoveTo at the first point and one PolylineTo whose end is the last point and whose
	/// A cell lists every point, the first and last included. Null or empty input returns before
	/// anything is added.
	/// </summary>
	public static void AddPolylineToGeometry(Aspose.Diagram.Shape shape, PointF[] points)
	{
		if (points == null || points.Length == 0)
		{
			return;
		}
		Aspose.Diagram.Geom text = new Aspose.Diagram.Geom();
		Aspose.Diagram.MoveTo moveTo = new Aspose.Diagram.MoveTo();
		moveTo.X.Value = points[0].X;
		// Unlike AddPolylineGeometry there is no zero check, so a zero Width or Height makes the
		// double division produce infinity or NaN, and that text goes into the formula.
		moveTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(moveTo.X.Value / shape.XForm.Width.Value);
		moveTo.Y.Value = points[0].Y;
		moveTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(moveTo.Y.Value / shape.XForm.Height.Value);
		moveTo.IX = text.CoordinateCol.Add(moveTo) + 1;
		Aspose.Diagram.PolylineTo polylineTo = new Aspose.Diagram.PolylineTo();
		polylineTo.X.Value = points[points.Length - 1].X;
		polylineTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(polylineTo.X.Value / shape.XForm.Width.Value);
		polylineTo.Y.Value = points[points.Length - 1].Y;
		polylineTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(polylineTo.Y.Value / shape.XForm.Height.Value);
		// The A text is built as a prefix string, then each point's X, a separator, its Y, with
		// the same separator placed between points but not after the last, then a closing string.
		// For (0,0) and (1,2) the body between prefix and suffix reads 0, 0, 1, 2 joined by that
		// separator.
		polylineTo.A.Value = StringTable.GetString2(-231363690);
		for (int i2 = 0; i2 < points.Length; i2++)
		{
			polylineTo.A.Value = polylineTo.A.Value + DataConversionHelper.DoubleToInvariantString(points[i2].X);
			polylineTo.A.Value = polylineTo.A.Value + StringTable.GetString2(-231421945);
			polylineTo.A.Value = polylineTo.A.Value + DataConversionHelper.DoubleToInvariantString(points[i2].Y);
			if (i2 != points.Length - 1)
			{
				polylineTo.A.Value = polylineTo.A.Value + StringTable.GetString2(-231421945);
			}
		}
		polylineTo.A.Value = polylineTo.A.Value + StringTable.GetString2(-231417482);
		// The finished text is also used as the cell formula, with the POLYLINE unit, so Value and
		// formula agree.
		polylineTo.A.Ufe.F = polylineTo.A.Value;
		polylineTo.A.Ufe.Unit = Aspose.Diagram.MeasureConst.POLYLINE;
		polylineTo.IX = text.CoordinateCol.Add(polylineTo) + 1;
		text.IX = shape.Geoms.Add(text);
	}

	/// <summary>
	/// Appends an unfilled Geom: a MoveTo at points[0], a SplineStart at points[1], and one
	/// SplineKnot for each further point. At least two points are needed, since index 1 is read
	/// unconditionally.
	/// </summary>
	public static void AddSplineGeometry(Aspose.Diagram.Shape shape, PointF[] points)
	{
		Aspose.Diagram.Geom text = new Aspose.Diagram.Geom();
		text.NoFill.Value = Aspose.Diagram.BOOL.True;
		Aspose.Diagram.MoveTo moveTo = new Aspose.Diagram.MoveTo();
		moveTo.X.Value = points[0].X;
		moveTo.Y.Value = points[0].Y;
		moveTo.IX = text.CoordinateCol.Add(moveTo) + 1;
		Aspose.Diagram.SplineStart splineStart = new Aspose.Diagram.SplineStart();
		splineStart.X.Value = points[1].X;
		splineStart.Y.Value = points[1].Y;
		// The SplineStart's A and B are fixed at 0 and its C and D at 3 for every spline built
		// here; the knots' A is likewise 0.
		splineStart.A.Value = 0.0;
		splineStart.B.Value = 0.0;
		splineStart.C.Value = 3.0;
		splineStart.D.Value = 3;
		splineStart.IX = text.CoordinateCol.Add(splineStart) + 1;
		int i = 2;
		Aspose.Diagram.SplineKnot splineKnot;
		for (; i < points.Length; i++)
		{
			splineKnot = new Aspose.Diagram.SplineKnot();
			splineKnot.X.Value = points[i].X;
			splineKnot.Y.Value = points[i].Y;
			splineKnot.A.Value = 0.0;
			splineKnot.IX = text.CoordinateCol.Add(splineKnot) + 1;
		}
		text.IX = shape.Geoms.Add(text);
	}

	/// <summary>
	/// Appends a MoveTo at points[0] and one RelCubBezTo; at least three points are required, and
	/// any beyond the third are ignored.
	/// </summary>
	public static void AddBezierGeometry(Aspose.Diagram.Shape shape, PointF[] points)
	{
		Aspose.Diagram.Geom text = new Aspose.Diagram.Geom();
		Aspose.Diagram.MoveTo moveTo = new Aspose.Diagram.MoveTo();
		moveTo.X.Value = points[0].X;
		moveTo.Y.Value = points[0].Y;
		moveTo.IX = text.CoordinateCol.Add(moveTo) + 1;
		// The RelCubBezTo's X and Y repeat points[0] rather than a separate end point; points[1]
		// fills A and B and points[2] fills C and D.
		Aspose.Diagram.RelCubBezTo relCubBezTo = new Aspose.Diagram.RelCubBezTo();
		relCubBezTo.X.Value = points[0].X;
		relCubBezTo.Y.Value = points[0].Y;
		relCubBezTo.A.Value = points[1].X;
		relCubBezTo.B.Value = points[1].Y;
		relCubBezTo.C.Value = points[2].X;
		relCubBezTo.D.Value = points[2].Y;
		relCubBezTo.IX = text.CoordinateCol.Add(relCubBezTo) + 1;
		text.IX = shape.Geoms.Add(text);
	}

	/// <summary>
	/// Copies the master's user rows when the shape has none, then refreshes shape rows whose
	/// formula equals one specific string by re-resolving the master row of the same NameU. Nothing
	/// happens when the master is missing or has no user rows. CollectAttributes runs once at the
	/// end so the collector reflects the new values.
	/// </summary>
	public static void InheritUserRows(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
	{
		if (shape.MasterShape == null || shape.MasterShape.Users == null || shape.MasterShape.Users.Count == 0)
		{
			return;
		}
		if (shape.Users == null || shape.Users.Count == 0)
		{
			if (shape.MasterShape != null && shape.MasterShape.Users.Count > 0)
			{
				foreach (Aspose.Diagram.User user in shape.MasterShape.Users)
				{
					Aspose.Diagram.User user2 = InheritUser(shape, user, collector);
					shape.Users.Add(user2);
				}
			}
		}
		if (shape.Users != null)
		{
			foreach (Aspose.Diagram.User shapeUser in shape.Users)
			{
				// Only rows with this exact formula are refreshed; their Val is replaced by the
				// master row's resolved value, while the rest of the row, the formula included,
				// stays as it was.
				if (shapeUser.Value.Ufev.F == StringTable.GetString2(-231420791))
				{
					Aspose.Diagram.User user3 = shape.MasterShape.Users.GetUser(shapeUser.NameU);
					if (user3 != null)
					{
						Aspose.Diagram.User user4 = InheritUser(shape, user3, collector);
						shapeUser.Value.Val = user4.Value.Val;
					}
				}
			}
		}
		collector.CollectAttributes();
	}

	/// <summary>
	/// Builds a detached copy of a master user row: Name is taken from the source's NameU, not its
	/// Name, and the value is resolved from the source formula.
	/// </summary>
	private static Aspose.Diagram.User InheritUser(Aspose.Diagram.Shape shape, Aspose.Diagram.User source, ShapeAttributeCollector collector)
	{
		Aspose.Diagram.User user = new Aspose.Diagram.User();
		FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
		user.Name = source.NameU;
		user.NameU = source.NameU;
		// A numeric Val is re-evaluated with the parsed number as fallback and formatted back in
		// invariant form. When the result differs from the stored text, the row is marked through
		// SetInheritedFormulas.
		if (DataConversionHelper.IsNumericString(source.Value.Val))
		{
			user.Value.Val = DiagramValueConverter.FormatInvariantNumber(evaluator.ResolveNumber((Aspose.Diagram.UnitFormulaErr)source.Value.Ufev, DataConversionHelper.ParseInvariantDouble(source.Value.Val)));
			if (user.Value.Val != source.Value.Val)
			{
				Aspose.Diagram.Manipulation.FormulasHelper.SetInheritedFormulas(user.Value);
			}
		}
		else
		{
			// Text values go through ResolveText against the shape; an empty result falls back to
			// the master's stored Val, so a blank evaluation never clears the row.
			string text = evaluator.ResolveText(shape, (Aspose.Diagram.UnitFormulaErr)source.Value.Ufev);
			if (text.Length > 0)
			{
				user.Value.Val = text;
			}
			else
			{
				user.Value.Val = source.Value.Val;
			}
		}
		return user;
	}

	/// <summary>
	/// Replaces the shape's controls with resolved copies of the master's. Existing rows are
	/// cleared first, so repeated calls do not pile up copies. IDs are assigned as one more than
	/// the value Add returns, in master order.
	/// </summary>
	public static void InheritControls(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
	{
		if (shape.MasterShape == null || shape.MasterShape.Controls == null || shape.MasterShape.Controls.Count == 0)
		{
			return;
		}
		if (shape.Controls != null)
		{
			shape.Controls.Clear();
		}
		Aspose.Diagram.Control control;
		foreach (Aspose.Diagram.Control source in shape.MasterShape.Controls)
		{
			control = InheritControl(source, collector);
			control.ID = shape.Controls.Add(control) + 1;
		}
	}

	/// <summary>
	/// X, Y, XDyn and YDyn are evaluated through their formulas with the stored values as fallback,
	/// while XCon and YCon are copied without evaluation.
	/// </summary>
	private static Aspose.Diagram.Control InheritControl(Aspose.Diagram.Control source, ShapeAttributeCollector collector)
	{
		Aspose.Diagram.Control control = new Aspose.Diagram.Control();
		FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
		control.Name = source.Name;
		control.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		control.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		control.XDyn.Value = evaluator.ResolveNumber(source.XDyn.Ufe, source.XDyn.Value);
		control.YDyn.Value = evaluator.ResolveNumber(source.YDyn.Ufe, source.YDyn.Value);
		control.XCon.Value = source.XCon.Value;
		control.YCon.Value = source.YCon.Value;
		return control;
	}

	/// <summary>
	/// Uses the shape itself as the formula source when there is no master, so a masterless shape
	/// re-evaluates its own LocPin cells.
	/// </summary>
	public static void InheritLocPin(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
	{
		FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
		Aspose.Diagram.Shape source = shape.MasterShape != null ? shape.MasterShape : shape;
		shape.XForm.LocPinX.Value = evaluator.ResolveNumber(source.XForm.LocPinX.Ufe, source.XForm.LocPinX.Value);
		shape.XForm.LocPinY.Value = evaluator.ResolveNumber(source.XForm.LocPinY.Ufe, source.XForm.LocPinY.Value);
	}

	/// <summary>
	/// The order matters: Width, PinX, PinY and Height are written first and the collector is then
	/// given the shape again, so the LocPin formulas are evaluated after the new size is in place.
	/// A second SetShape precedes Angle for the same reason.
	/// </summary>
	public static void InheritTransform(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
	{
		FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
		Aspose.Diagram.Shape source = shape.MasterShape != null ? shape.MasterShape : shape;
		shape.XForm.Width.Value = evaluator.ResolveNumber(source.XForm.Width.Ufe, source.XForm.Width.Value);
		shape.XForm.PinX.Value = evaluator.ResolveNumber(source.XForm.PinX.Ufe, source.XForm.PinX.Value);
		shape.XForm.PinY.Value = evaluator.ResolveNumber(source.XForm.PinY.Ufe, source.XForm.PinY.Value);
		shape.XForm.Height.Value = evaluator.ResolveNumber(source.XForm.Height.Ufe, source.XForm.Height.Value);
		collector.SetShape(shape);
		shape.XForm.LocPinX.Value = evaluator.ResolveNumber(source.XForm.LocPinX.Ufe, source.XForm.LocPinX.Value);
		shape.XForm.LocPinY.Value = evaluator.ResolveNumber(source.XForm.LocPinY.Ufe, source.XForm.LocPinY.Value);
		collector.SetShape(shape);
		shape.XForm.Angle.Value = evaluator.ResolveNumber(source.XForm.Angle.Ufe, source.XForm.Angle.Value);
	}

	/// <summary>
	/// Inherits the text transform while keeping any cell the shape has set locally. Only cells
	/// still marked IsDefault take the master's evaluated value. A missing source TextXForm ends
	/// the call.
	/// </summary>
	public static void InheritTextTransform(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
	{
		FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
		Aspose.Diagram.Shape source = shape.MasterShape != null ? shape.MasterShape : shape;
		if (source.TextXForm == null)
		{
			return;
		}
		if (shape.TextXForm.TxtPinX.IsDefault)
		{
			shape.TextXForm.TxtPinX.Value = evaluator.ResolveNumber(source.TextXForm.TxtPinX.Ufe, source.TextXForm.TxtPinX.Value);
		}
		if (shape.TextXForm.TxtPinY.IsDefault)
		{
			shape.TextXForm.TxtPinY.Value = evaluator.ResolveNumber(source.TextXForm.TxtPinY.Ufe, source.TextXForm.TxtPinY.Value);
		}
		// SetInheritedFormulas runs on the whole text transform after the pins and before the
		// width and height, so it sees the pins already written.
		Aspose.Diagram.Manipulation.FormulasHelper.SetInheritedFormulas(shape.TextXForm);
		if (shape.TextXForm.TxtWidth.IsDefault)
		{
			shape.TextXForm.TxtWidth.Value = evaluator.ResolveNumber(source.TextXForm.TxtWidth.Ufe, source.TextXForm.TxtWidth.Value);
		}
		// TxtHeight is skipped only when the master's height formula equals this one string, and
		// it is taken from the master even if the shape set its own height.
		if (source.TextXForm.TxtHeight.Ufe.F != StringTable.GetString2(-231363998))
		{
			shape.TextXForm.TxtHeight.Value = evaluator.ResolveNumber(source.TextXForm.TxtHeight.Ufe, source.TextXForm.TxtHeight.Value);
		}
		collector.SetShape(shape);
		// The text locpin is not evaluated but derived as half the text size, e.g. TxtWidth 2
		// gives TxtLocPinX 1. TxtLocPinY is set only when TxtHeight is not default, so it keeps
		// its prior value otherwise.
		shape.TextXForm.TxtLocPinX.Value = shape.TextXForm.TxtWidth.Value / 2.0;
		if (!shape.TextXForm.TxtHeight.IsDefault)
		{
			shape.TextXForm.TxtLocPinY.Value = shape.TextXForm.TxtHeight.Value / 2.0;
		}
		collector.SetShape(shape);
		shape.TextXForm.TxtAngle.Value = evaluator.ResolveNumber(source.TextXForm.TxtAngle.Ufe, source.TextXForm.TxtAngle.Value);
		// After values are resolved, the width and height cells have their formulas emptied
		// through SetEmptyFormulas, so these two cells are left with values only.
		Aspose.Diagram.Manipulation.FormulasHelper.SetEmptyFormulas(shape.TextXForm.TxtWidth);
		Aspose.Diagram.Manipulation.FormulasHelper.SetEmptyFormulas(shape.TextXForm.TxtHeight);
	}

	/// <summary>
	/// Appends resolved copies of the master's connection rows without clearing the shape's own, so
	/// each call adds another full set. Each row's IX takes Add's result as is, with no +1.
	/// </summary>
	public static void InheritConnections(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector)
	{
		if (shape.MasterShape == null || shape.MasterShape.Connections == null || shape.MasterShape.Connections.Count == 0)
		{
			return;
		}
		Aspose.Diagram.Connection connection;
		foreach (Aspose.Diagram.Connection source in shape.MasterShape.Connections)
		{
			connection = InheritConnection(source, collector);
			connection.IX = shape.Connections.Add(connection);
		}
	}

	/// <summary>
	/// Direction, ID and names are copied as they are; only X and Y go through the evaluator. The
	/// whole row is then marked through SetInheritedFormulas.
	/// </summary>
	private static Aspose.Diagram.Connection InheritConnection(Aspose.Diagram.Connection source, ShapeAttributeCollector collector)
	{
		Aspose.Diagram.Connection connection = new Aspose.Diagram.Connection();
		FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
		connection.DirX.Value = source.DirX.Value;
		connection.DirY.Value = source.DirY.Value;
		connection.ID = source.ID;
		connection.Name = source.Name;
		connection.NameU = source.NameU;
		connection.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		connection.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		Aspose.Diagram.Manipulation.FormulasHelper.SetInheritedFormulas(connection);
		return connection;
	}

	/// <summary>
	/// The early return on equal geometry counts acts as the guard against inheriting twice: a
	/// shape that already has as many Geom sections as its master gets nothing new, even if the
	/// sections differ.
	/// </summary>
	public static void InheritGeometries(Aspose.Diagram.Shape shape, ShapeAttributeCollector collector, bool isFill)
	{
		if (shape.MasterShape == null || shape.MasterShape.Geoms == null || shape.MasterShape.Geoms.Count == 0 || (shape.Geoms != null && shape.Geoms.Count == shape.MasterShape.Geoms.Count))
		{
			return;
		}
		foreach (Aspose.Diagram.Geom geom in shape.MasterShape.Geoms)
		{
			// The caller's isFill is passed on only for master sections where adwf() is true;
			// every other section is inherited with isFill false, so its flags are copied without
			// evaluation.
			if (geom.adwf())
			{
				InheritGeometry(shape, geom, collector, isFill);
			}
			else
			{
				InheritGeometry(shape, geom, collector, false);
			}
		}
	}

	/// <summary>
	/// Reads shape.MasterShape.Geoms with no null checks, so callers must make sure a master with a
	/// Geoms collection exists. Returns true at the first section whose adwf() is true.
	/// </summary>
	public static bool HasFlaggedGeometry(Aspose.Diagram.Shape shape)
	{
		foreach (Aspose.Diagram.Geom geom in shape.MasterShape.Geoms)
		{
			if (geom.adwf())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Creates one Geom on the shape from a master section and fills it with resolved copies of
	/// each coordinate row. The Geom is added to shape.Geoms before its rows are filled. Afterwards
	/// RefreshGeometryCoordinates evaluates every row again against the shape.
	/// </summary>
	private static Aspose.Diagram.Geom InheritGeometry(Aspose.Diagram.Shape shape, Aspose.Diagram.Geom source, ShapeAttributeCollector collector, bool isFill)
	{
		Aspose.Diagram.Geom geom = new Aspose.Diagram.Geom();
		FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
		geom.NoFill.Value = source.NoFill.Value;
		geom.NoLine.Value = source.NoLine.Value;
		geom.NoShow.Value = source.NoShow.Value;
		geom.NoSnap.Value = source.NoSnap.Value;
		// When isFill is set, a flag is evaluated only if its formula is non-empty and differs
		// from two particular strings; otherwise the plain copy above stands. The result counts as
		// True only when it equals exactly 1.0, so 2.0 or 0.5 gives False.
		if (isFill)
		{
			if (source.NoFill.Ufe.F.Length > 0 && source.NoFill.Ufe.F != StringTable.GetString2(-231420791) && source.NoFill.Ufe.F != StringTable.GetString2(-231421910))
			{
				double resolved = evaluator.ResolveNumber(source.NoFill.Ufe, (double)((source.NoFill.Value == Aspose.Diagram.BOOL.True) ? 1 : 0));
				geom.NoFill.Value = (resolved == 1.0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False;
				if (geom.NoFill.Value != source.NoFill.Value)
				{
					Aspose.Diagram.Manipulation.FormulasHelper.SetInheritedFormulas(geom.NoFill);
				}
			}
			if (source.NoLine.Ufe.F.Length > 0 && source.NoLine.Ufe.F != StringTable.GetString2(-231420791) && source.NoLine.Ufe.F != StringTable.GetString2(-231421910))
			{
				double resolved = evaluator.ResolveNumber(source.NoLine.Ufe, (double)((source.NoLine.Value == Aspose.Diagram.BOOL.True) ? 1 : 0));
				geom.NoLine.Value = ((resolved == 1.0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
				if (geom.NoLine.Value != source.NoLine.Value)
				{
					Aspose.Diagram.Manipulation.FormulasHelper.SetInheritedFormulas(geom.NoLine);
				}
			}
			if (source.NoShow.Ufe.F.Length > 0 && source.NoShow.Ufe.F != StringTable.GetString2(-231420791) && source.NoShow.Ufe.F != StringTable.GetString2(-231421910))
			{
				double resolved = evaluator.ResolveNumber(source.NoShow.Ufe, (double)((source.NoShow.Value == Aspose.Diagram.BOOL.True) ? 1 : 0));
				geom.NoShow.Value = ((resolved == 1.0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
				if (geom.NoShow.Value != source.NoShow.Value)
				{
					Aspose.Diagram.Manipulation.FormulasHelper.SetInheritedFormulas(geom.NoShow);
				}
			}
			if (source.NoSnap.Ufe.F.Length > 0 && source.NoSnap.Ufe.F != StringTable.GetString2(-231420791) && source.NoSnap.Ufe.F != StringTable.GetString2(-231421910))
			{
				double resolved = evaluator.ResolveNumber(source.NoSnap.Ufe, (double)((source.NoSnap.Value == Aspose.Diagram.BOOL.True) ? 1 : 0));
				geom.NoSnap.Value = (resolved == 1.0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False;
				if (geom.NoSnap.Value != source.NoSnap.Value)
				{
					Aspose.Diagram.Manipulation.FormulasHelper.SetInheritedFormulas(geom.NoSnap);
				}
			}
		}
		geom.IX = shape.Geoms.Add(geom);
		// Branches are tested in order and the first type match wins. Each builds a new row,
		// resolves its numbers from the master row, adds it, then copies the master's X and Y
		// formula text, overriding whatever the resolve step left.
		foreach (Aspose.Diagram.Coordinate coordinate in source.CoordinateCol)
		{
			Aspose.Diagram.Coordinate coordinate2 = null;
			// SetShape before each row lets formulas in this row see values written by the
			// previous ones.
			collector.SetShape(shape);
			if (coordinate is Aspose.Diagram.MoveTo)
			{
				coordinate2 = new Aspose.Diagram.MoveTo();
				// In this branch the formulas are copied before the row is added; every other
				// branch adds first and copies the formulas after.
				ResolveMoveTo(evaluator, (Aspose.Diagram.MoveTo)coordinate2, (Aspose.Diagram.MoveTo)coordinate);
				((Aspose.Diagram.MoveTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.MoveTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.MoveTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.MoveTo)coordinate).Y.Ufe.F;
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.MoveTo)coordinate2) + 1;
			}
			else if (coordinate is Aspose.Diagram.LineTo)
			{
				coordinate2 = new Aspose.Diagram.LineTo();
				ResolveLineTo(evaluator, (Aspose.Diagram.LineTo)coordinate2, (Aspose.Diagram.LineTo)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.LineTo)coordinate2) + 1;
				((Aspose.Diagram.LineTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.LineTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.LineTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.LineTo)coordinate).Y.Ufe.F;
				if ((((Aspose.Diagram.LineTo)coordinate).X.Ufe.agcl() || ((Aspose.Diagram.LineTo)coordinate).X.Ufe.F.Length == 0) && shape.MasterShape != null)
				{
					if (shape.MasterShape.XForm.Width.Ufe.F.Length > 0)
					{
						int num = shape.MasterShape.XForm.Width.Ufe.F.IndexOf(StringTable.GetString2(-231447534));
						if (num != -1 && DataConversionHelper.IsNumericString(shape.MasterShape.XForm.Width.Ufe.F.Substring(6, shape.MasterShape.XForm.Width.Ufe.F.Length - 7)))
						{
							((Aspose.Diagram.LineTo)coordinate2).Y.Value = shape.XForm.Height.Value;
						}
					}
					if (shape.MasterShape.XForm.Height.Ufe.F.Length > 0)
					{
						int num2 = shape.MasterShape.XForm.Height.Ufe.F.IndexOf(StringTable.GetString2(-231447534));
						if (num2 != -1 && DataConversionHelper.IsNumericString(shape.MasterShape.XForm.Height.Ufe.F.Substring(6, shape.MasterShape.XForm.Height.Ufe.F.Length - 7)))
						{
							((Aspose.Diagram.LineTo)coordinate2).X.Value = shape.XForm.Width.Value;
						}
					}
				}
			}
			else if (coordinate is Aspose.Diagram.EllipticalArcTo)
			{
				coordinate2 = new Aspose.Diagram.EllipticalArcTo();
				ResolveEllipticalArcTo(evaluator, (Aspose.Diagram.EllipticalArcTo)coordinate2, (Aspose.Diagram.EllipticalArcTo)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.EllipticalArcTo)coordinate2) + 1;
				((Aspose.Diagram.EllipticalArcTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.EllipticalArcTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.EllipticalArcTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.EllipticalArcTo)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.ArcTo)
			{
				coordinate2 = new Aspose.Diagram.ArcTo();
				ResolveArcTo(evaluator, (Aspose.Diagram.ArcTo)coordinate2, (Aspose.Diagram.ArcTo)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.ArcTo)coordinate2) + 1;
				((Aspose.Diagram.ArcTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.ArcTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.ArcTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.ArcTo)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.SplineStart)
			{
				coordinate2 = new Aspose.Diagram.SplineStart();
				ResolveSplineStart(evaluator, (Aspose.Diagram.SplineStart)coordinate2, (Aspose.Diagram.SplineStart)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.SplineStart)coordinate2) + 1;
				((Aspose.Diagram.SplineStart)coordinate2).X.Ufe.F = ((Aspose.Diagram.SplineStart)coordinate).X.Ufe.F;
				((Aspose.Diagram.SplineStart)coordinate2).Y.Ufe.F = ((Aspose.Diagram.SplineStart)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.SplineKnot)
			{
				coordinate2 = new Aspose.Diagram.SplineKnot();
				ResolveSplineKnot(evaluator, (Aspose.Diagram.SplineKnot)coordinate2, (Aspose.Diagram.SplineKnot)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.SplineKnot)coordinate2) + 1;
				((Aspose.Diagram.SplineKnot)coordinate2).X.Ufe.F = ((Aspose.Diagram.SplineKnot)coordinate).X.Ufe.F;
				((Aspose.Diagram.SplineKnot)coordinate2).Y.Ufe.F = ((Aspose.Diagram.SplineKnot)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.Ellipse)
			{
				coordinate2 = new Aspose.Diagram.Ellipse();
				ResolveEllipse(evaluator, (Aspose.Diagram.Ellipse)coordinate2, (Aspose.Diagram.Ellipse)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.Ellipse)coordinate2) + 1;
				((Aspose.Diagram.Ellipse)coordinate2).X.Ufe.F = ((Aspose.Diagram.Ellipse)coordinate).X.Ufe.F;
				((Aspose.Diagram.Ellipse)coordinate2).Y.Ufe.F = ((Aspose.Diagram.Ellipse)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.PolylineTo)
			{
				coordinate2 = new Aspose.Diagram.PolylineTo();
				ResolvePolylineTo(evaluator, (Aspose.Diagram.PolylineTo)coordinate2, (Aspose.Diagram.PolylineTo)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.PolylineTo)coordinate2) + 1;
				((Aspose.Diagram.PolylineTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.PolylineTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.PolylineTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.PolylineTo)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.RelMoveTo)
			{
				coordinate2 = new Aspose.Diagram.RelMoveTo();
				ResolveRelMoveTo(evaluator, (Aspose.Diagram.RelMoveTo)coordinate2, (Aspose.Diagram.RelMoveTo)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.RelMoveTo)coordinate2) + 1;
				((Aspose.Diagram.RelMoveTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.RelMoveTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.RelMoveTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.RelMoveTo)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.RelLineTo)
			{
				coordinate2 = new Aspose.Diagram.RelLineTo();
				ResolveRelLineTo(evaluator, (Aspose.Diagram.RelLineTo)coordinate2, (Aspose.Diagram.RelLineTo)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.RelLineTo)coordinate2) + 1;
				((Aspose.Diagram.RelLineTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.RelLineTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.RelLineTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.RelLineTo)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.RelEllipticalArcTo)
			{
				coordinate2 = new Aspose.Diagram.RelEllipticalArcTo();
				ResolveRelEllipticalArcTo(evaluator, (Aspose.Diagram.RelEllipticalArcTo)coordinate2, (Aspose.Diagram.RelEllipticalArcTo)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.RelEllipticalArcTo)coordinate2) + 1;
				((Aspose.Diagram.RelEllipticalArcTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.RelEllipticalArcTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.RelEllipticalArcTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.RelEllipticalArcTo)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.RelCubBezTo)
			{
				coordinate2 = new Aspose.Diagram.RelCubBezTo();
				ResolveRelCubBezTo(evaluator, (Aspose.Diagram.RelCubBezTo)coordinate2, (Aspose.Diagram.RelCubBezTo)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.RelCubBezTo)coordinate2) + 1;
				((Aspose.Diagram.RelCubBezTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.RelCubBezTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.RelCubBezTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.RelCubBezTo)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.RelQuadBezTo)
			{
				coordinate2 = new Aspose.Diagram.RelQuadBezTo();
				ResolveRelQuadBezTo(evaluator, (Aspose.Diagram.RelQuadBezTo)coordinate2, (Aspose.Diagram.RelQuadBezTo)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.RelQuadBezTo)coordinate2) + 1;
				((Aspose.Diagram.RelQuadBezTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.RelQuadBezTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.RelQuadBezTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.RelQuadBezTo)coordinate).Y.Ufe.F;
			}
			else if (coordinate is Aspose.Diagram.NURBSTo)
			{
				coordinate2 = new Aspose.Diagram.NURBSTo();
				ResolveNurbsTo(evaluator, (Aspose.Diagram.NURBSTo)coordinate2, (Aspose.Diagram.NURBSTo)coordinate);
				coordinate2.IX = geom.CoordinateCol.Add((Aspose.Diagram.NURBSTo)coordinate2) + 1;
				((Aspose.Diagram.NURBSTo)coordinate2).X.Ufe.F = ((Aspose.Diagram.NURBSTo)coordinate).X.Ufe.F;
				((Aspose.Diagram.NURBSTo)coordinate2).Y.Ufe.F = ((Aspose.Diagram.NURBSTo)coordinate).Y.Ufe.F;
				((Aspose.Diagram.NURBSTo)coordinate2).E.Ufe = new Aspose.Diagram.UnitFormulaErr(Aspose.Diagram.MeasureConst.NURBS, ((Aspose.Diagram.NURBSTo)coordinate).E.Ufe.F, string.Empty);
				((Aspose.Diagram.NURBSTo)coordinate2).E.Ufe.F = ((Aspose.Diagram.NURBSTo)coordinate).E.Value;
				((Aspose.Diagram.NURBSTo)coordinate2).E.Value = ((Aspose.Diagram.NURBSTo)coordinate).E.Value;
			}
			// Row types with no branch above are cloned from the master and added through
			// InheriteHelper.AddCoordinateByType rather than evaluated.
			if (coordinate2 == null)
			{
				coordinate2 = (Aspose.Diagram.Coordinate)coordinate.Clone();
				coordinate2.IX = Aspose.Diagram.Rendering.InheriteHelper.AddCoordinateByType(geom, coordinate2) + 1;
			}
		}
		collector.SetShape(shape);
		// The second pass also resolves NoFill, NoLine and NoShow from the section's own formulas,
		// which can override the values chosen with isFill above.
		RefreshGeometryCoordinates(shape, geom, collector);
		foreach (Aspose.Diagram.Coordinate coordinate3 in geom.CoordinateCol)
		{
			// NURBSTo rows are left out of SetInheritedFormulas; every other row in the section
			// gets it.
			if (!(coordinate3 is Aspose.Diagram.NURBSTo))
			{
				Aspose.Diagram.Manipulation.FormulasHelper.SetInheritedFormulas(coordinate3);
			}
		}
		return geom;
	}

	/// <summary>
	/// Re-evaluates the MoveTo and LineTo rows of one section from the master's single section,
	/// matching rows by IX through adel. It applies only when the master has exactly one section,
	/// this section has exactly four LineTo rows, and both hold the same number of rows; otherwise
	/// nothing changes. Fallbacks are the master's stored values.
	/// </summary>
	public static void InheritGeometryValues(Aspose.Diagram.Shape shape, Aspose.Diagram.Geom geom, ShapeAttributeCollector collector)
	{
		FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
		Aspose.Diagram.Shape masterShape = shape.MasterShape;
		if (masterShape != null && masterShape.Geoms != null && masterShape.Geoms.Count == 1 && geom.CoordinateCol.LineToCol.Count == 4 && masterShape.Geoms[0].CoordinateCol.Count == geom.CoordinateCol.Count)
		{
			foreach (Aspose.Diagram.Coordinate coordinate in geom.CoordinateCol)
			{
				collector.SetShape(shape);
				if (coordinate is Aspose.Diagram.MoveTo && masterShape.Geoms[0].CoordinateCol.adel(coordinate.IX) is Aspose.Diagram.MoveTo)
				{
					ResolveMoveTo(evaluator, (Aspose.Diagram.MoveTo)coordinate, (Aspose.Diagram.MoveTo)masterShape.Geoms[0].CoordinateCol.adel(coordinate.IX));
				}
				else if (coordinate is Aspose.Diagram.LineTo && masterShape.Geoms[0].CoordinateCol.adel(coordinate.IX) is Aspose.Diagram.LineTo)
				{
					ResolveLineTo(evaluator, (Aspose.Diagram.LineTo)coordinate, (Aspose.Diagram.LineTo)masterShape.Geoms[0].CoordinateCol.adel(coordinate.IX));
				}
			}
			// CollectAttributes runs once after all rows are done, unlike
			// RefreshGeometryCoordinates, which runs it after each row.
			collector.CollectAttributes();
		}
	}

	/// <summary>
	/// Same matching rules as InheritGeometryValues, but when a master formula does not resolve,
	/// the section's current value is kept instead of taking the master's stored value.
	/// </summary>
	public static void InheritGeometryFormulas(Aspose.Diagram.Shape shape, Aspose.Diagram.Geom geom, ShapeAttributeCollector collector)
	{
		FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
		Aspose.Diagram.Shape masterShape = shape.MasterShape;
		if (masterShape != null && masterShape.Geoms != null && masterShape.Geoms.Count == 1 && geom.CoordinateCol.LineToCol.Count == 4 && masterShape.Geoms[0].CoordinateCol.Count == geom.CoordinateCol.Count)
		{
			foreach (Aspose.Diagram.Coordinate coordinate in geom.CoordinateCol)
			{
				collector.SetShape(shape);
				if (coordinate is Aspose.Diagram.MoveTo && masterShape.Geoms[0].CoordinateCol.adel(coordinate.IX) is Aspose.Diagram.MoveTo)
				{
					ResolveMoveToCurrent(evaluator, (Aspose.Diagram.MoveTo)coordinate, (Aspose.Diagram.MoveTo)masterShape.Geoms[0].CoordinateCol.adel(coordinate.IX));
				}
				else if (coordinate is Aspose.Diagram.LineTo && masterShape.Geoms[0].CoordinateCol.adel(coordinate.IX) is Aspose.Diagram.LineTo)
				{
					ResolveLineToCurrent(evaluator, (Aspose.Diagram.LineTo)coordinate, (Aspose.Diagram.LineTo)masterShape.Geoms[0].CoordinateCol.adel(coordinate.IX));
				}
			}
			collector.CollectAttributes();
		}
	}

	public static void CheckCoordinateTypes(Aspose.Diagram.Shape shape, Aspose.Diagram.Geom geom)
	{
		foreach (Aspose.Diagram.Coordinate coordinate in geom.CoordinateCol)
		{
			if (coordinate is Aspose.Diagram.MoveTo)
			{
				_ = (Aspose.Diagram.MoveTo)coordinate;
			}
			else if (coordinate is Aspose.Diagram.LineTo)
			{
				_ = (Aspose.Diagram.LineTo)coordinate;
			}
		}
	}

	/// <summary>
	/// Re-evaluates a section in place: the three flags first, then each row against its own
	/// formulas, with SetShape before and CollectAttributes after each row so later rows see
	/// earlier results. NURBSTo and any type not listed are left untouched.
	/// </summary>
	public static void RefreshGeometryCoordinates(Aspose.Diagram.Shape shape, Aspose.Diagram.Geom geom, ShapeAttributeCollector collector)
	{
		FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
		ResolveGeomFlags(evaluator, geom);
		foreach (Aspose.Diagram.Coordinate coordinate in geom.CoordinateCol)
		{
			collector.SetShape(shape);
			if (coordinate is Aspose.Diagram.MoveTo)
			{
				ResolveMoveTo(evaluator, (Aspose.Diagram.MoveTo)coordinate, (Aspose.Diagram.MoveTo)coordinate);
			}
			else if (coordinate is Aspose.Diagram.LineTo)
			{
				ResolveLineTo(evaluator, (Aspose.Diagram.LineTo)coordinate, (Aspose.Diagram.LineTo)coordinate);
			}
			else if (coordinate is Aspose.Diagram.EllipticalArcTo)
			{
				ResolveEllipticalArcTo(evaluator, (Aspose.Diagram.EllipticalArcTo)coordinate, (Aspose.Diagram.EllipticalArcTo)coordinate);
			}
			else if (coordinate is Aspose.Diagram.ArcTo)
			{
				ResolveArcTo(evaluator, (Aspose.Diagram.ArcTo)coordinate, (Aspose.Diagram.ArcTo)coordinate);
			}
			else if (coordinate is Aspose.Diagram.SplineStart)
			{
				ResolveSplineStart(evaluator, (Aspose.Diagram.SplineStart)coordinate, (Aspose.Diagram.SplineStart)coordinate);
			}
			else if (coordinate is Aspose.Diagram.SplineKnot)
			{
				ResolveSplineKnot(evaluator, (Aspose.Diagram.SplineKnot)coordinate, (Aspose.Diagram.SplineKnot)coordinate);
			}
			else if (coordinate is Aspose.Diagram.Ellipse)
			{
				ResolveEllipse(evaluator, (Aspose.Diagram.Ellipse)coordinate, (Aspose.Diagram.Ellipse)coordinate);
			}
			else if (coordinate is Aspose.Diagram.PolylineTo)
			{
				ResolvePolylineTo(evaluator, (Aspose.Diagram.PolylineTo)coordinate, (Aspose.Diagram.PolylineTo)coordinate);
			}
			else if (coordinate is Aspose.Diagram.RelMoveTo)
			{
				ResolveRelMoveTo(evaluator, (Aspose.Diagram.RelMoveTo)coordinate, (Aspose.Diagram.RelMoveTo)coordinate);
			}
			else if (coordinate is Aspose.Diagram.RelLineTo)
			{
				ResolveRelLineTo(evaluator, (Aspose.Diagram.RelLineTo)coordinate, (Aspose.Diagram.RelLineTo)coordinate);
			}
			else if (coordinate is Aspose.Diagram.RelEllipticalArcTo)
			{
				ResolveRelEllipticalArcTo(evaluator, (Aspose.Diagram.RelEllipticalArcTo)coordinate, (Aspose.Diagram.RelEllipticalArcTo)coordinate);
			}
			else if (coordinate is Aspose.Diagram.RelCubBezTo)
			{
				ResolveRelCubBezTo(evaluator, (Aspose.Diagram.RelCubBezTo)coordinate, (Aspose.Diagram.RelCubBezTo)coordinate);
			}
			else if (coordinate is Aspose.Diagram.RelQuadBezTo)
			{
				ResolveRelQuadBezTo(evaluator, (Aspose.Diagram.RelQuadBezTo)coordinate, (Aspose.Diagram.RelQuadBezTo)coordinate);
			}
			collector.CollectAttributes();
		}
	}

	/// <summary>
	/// Returns [maxX, minX, maxY, minY] over the section's LineTo rows. The slots start at 0, so
	/// max is never below 0 and min never above 0; e.g. X values 2 and 5 give maxX 5 and minX 0.
	/// With fewer than two LineTo rows all four stay 0.
	/// </summary>
	public static float[] GetCoordinateExtents(Aspose.Diagram.Geom geom)
	{
		float[] array = new float[4];
		if (geom.CoordinateCol.LineToCol.Count > 1)
		{
			foreach (Aspose.Diagram.LineTo lineTo in geom.CoordinateCol.LineToCol)
			{
				if (lineTo.X.Value > (double)array[0])
				{
					array[0] = (float)lineTo.X.Value;
				}
				if (lineTo.X.Value < (double)array[1])
				{
					array[1] = (float)lineTo.X.Value;
				}
				if (lineTo.Y.Value > (double)array[2])
				{
					array[2] = (float)lineTo.Y.Value;
				}
				if (lineTo.Y.Value < (double)array[3])
				{
					array[3] = (float)lineTo.Y.Value;
				}
			}
		}
		return array;
	}

	/// <summary>
	/// Index 0 receives the most negative X and Y found, and index 1 the largest non-negative ones;
	/// e.g. X values -3, 2, -1, 5 give -3 and 5. Components with no value on a side stay 0, and
	/// with fewer than two LineTo rows both points stay at the origin.
	/// </summary>
	public static PointF[] GetSignedExtremes(Aspose.Diagram.Geom geom)
	{
		PointF[] array = new PointF[2];
		if (geom.CoordinateCol.LineToCol.Count > 1)
		{
			foreach (Aspose.Diagram.LineTo lineTo in geom.CoordinateCol.LineToCol)
			{
				if (lineTo.X.Value < 0.0)
				{
					if (Math.Abs(lineTo.X.Value) > (double)Math.Abs(array[0].X))
					{
						array[0].X = (float)lineTo.X.Value;
					}
				}
				else if (Math.Abs(lineTo.X.Value) > (double)Math.Abs(array[1].X))
				{
					array[1].X = (float)lineTo.X.Value;
				}
				if (lineTo.Y.Value < 0.0)
				{
					if (Math.Abs(lineTo.Y.Value) > (double)Math.Abs(array[0].Y))
					{
						array[0].Y = (float)lineTo.Y.Value;
					}
				}
				else if (Math.Abs(lineTo.Y.Value) > (double)Math.Abs(array[1].Y))
				{
					array[1].Y = (float)lineTo.Y.Value;
				}
			}
		}
		return array;
	}

	/// <summary>
	/// NoSnap is not refreshed here. Each flag becomes True only when its formula evaluates to
	/// exactly 1.0, with the current flag as 1 or 0 for fallback.
	/// </summary>
	private static void ResolveGeomFlags(FormulaEvaluator2 evaluator, Aspose.Diagram.Geom geom)
	{
		geom.NoFill.Value = ((evaluator.ResolveNumber(geom.NoFill.Ufe, (double)((geom.NoFill.Value == Aspose.Diagram.BOOL.True) ? 1 : 0)) == 1.0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
		geom.NoLine.Value = ((evaluator.ResolveNumber(geom.NoLine.Ufe, (double)((geom.NoLine.Value == Aspose.Diagram.BOOL.True) ? 1 : 0)) == 1.0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
		geom.NoShow.Value = ((evaluator.ResolveNumber(geom.NoShow.Ufe, (double)((geom.NoShow.Value == Aspose.Diagram.BOOL.True) ? 1 : 0)) == 1.0) ? Aspose.Diagram.BOOL.True : Aspose.Diagram.BOOL.False);
	}

	/// <summary>
	/// Each Resolve helper writes into target from source's formulas and values; a null source
	/// means the row is re-evaluated against itself, which is how RefreshGeometryCoordinates calls
	/// them.
	/// </summary>
	private static void ResolveMoveTo(FormulaEvaluator2 evaluator, Aspose.Diagram.MoveTo target, Aspose.Diagram.MoveTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
	}

	/// <summary>
	/// Differs from ResolveMoveTo only in the fallback: when the source formula yields nothing,
	/// target keeps its current value rather than taking source's stored one.
	/// </summary>
	private static void ResolveMoveToCurrent(FormulaEvaluator2 evaluator, Aspose.Diagram.MoveTo target, Aspose.Diagram.MoveTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, target.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, target.Y.Value);
	}

	public static void ResolveLineTo(FormulaEvaluator2 evaluator, Aspose.Diagram.LineTo target, Aspose.Diagram.LineTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
	}

	/// <summary>
	/// LineTo counterpart of ResolveMoveToCurrent: the source formula drives the result, the
	/// target's own value is the fallback.
	/// </summary>
	public static void ResolveLineToCurrent(FormulaEvaluator2 evaluator, Aspose.Diagram.LineTo target, Aspose.Diagram.LineTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, target.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, target.Y.Value);
	}

	private static void ResolveEllipticalArcTo(FormulaEvaluator2 evaluator, Aspose.Diagram.EllipticalArcTo target, Aspose.Diagram.EllipticalArcTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		target.A.Value = evaluator.ResolveNumber(source.A.Ufe, source.A.Value);
		target.B.Value = evaluator.ResolveNumber(source.B.Ufe, source.B.Value);
		target.C.Value = evaluator.ResolveNumber(source.C.Ufe, source.C.Value);
		target.D.Value = evaluator.ResolveNumber(source.D.Ufe, source.D.Value);
	}

	private static void ResolveArcTo(FormulaEvaluator2 evaluator, Aspose.Diagram.ArcTo target, Aspose.Diagram.ArcTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		target.A.Value = evaluator.ResolveNumber(source.A.Ufe, source.A.Value);
	}

	private static void ResolveSplineStart(FormulaEvaluator2 evaluator, Aspose.Diagram.SplineStart target, Aspose.Diagram.SplineStart source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		target.A.Value = evaluator.ResolveNumber(source.A.Ufe, source.A.Value);
		target.B.Value = evaluator.ResolveNumber(source.B.Ufe, source.B.Value);
		target.C.Value = evaluator.ResolveNumber(source.C.Ufe, source.C.Value);
		// D is copied without evaluation, unlike A, B and C.
		target.D.Value = source.D.Value;
	}

	private static void ResolveSplineKnot(FormulaEvaluator2 evaluator, Aspose.Diagram.SplineKnot target, Aspose.Diagram.SplineKnot source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		target.A.Value = evaluator.ResolveNumber(source.A.Ufe, source.A.Value);
	}

	private static void ResolveEllipse(FormulaEvaluator2 evaluator, Aspose.Diagram.Ellipse target, Aspose.Diagram.Ellipse source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		target.A.Value = evaluator.ResolveNumber(source.A.Ufe, source.A.Value);
		target.B.Value = evaluator.ResolveNumber(source.B.Ufe, source.B.Value);
		target.C.Value = evaluator.ResolveNumber(source.C.Ufe, source.C.Value);
		target.D.Value = evaluator.ResolveNumber(source.D.Ufe, source.D.Value);
	}

	private static void ResolvePolylineTo(FormulaEvaluator2 evaluator, Aspose.Diagram.PolylineTo target, Aspose.Diagram.PolylineTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		// A holds text and is copied as is; only X and Y are evaluated.
		target.A.Value = source.A.Value;
	}

	private static void ResolveRelMoveTo(FormulaEvaluator2 evaluator, Aspose.Diagram.RelMoveTo target, Aspose.Diagram.RelMoveTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
	}

	private static void ResolveRelLineTo(FormulaEvaluator2 evaluator, Aspose.Diagram.RelLineTo target, Aspose.Diagram.RelLineTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
	}

	private static void ResolveRelEllipticalArcTo(FormulaEvaluator2 evaluator, Aspose.Diagram.RelEllipticalArcTo target, Aspose.Diagram.RelEllipticalArcTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		target.A.Value = evaluator.ResolveNumber(source.A.Ufe, source.A.Value);
		target.B.Value = evaluator.ResolveNumber(source.B.Ufe, source.B.Value);
		target.C.Value = evaluator.ResolveNumber(source.C.Ufe, source.C.Value);
		target.D.Value = evaluator.ResolveNumber(source.D.Ufe, source.D.Value);
	}

	private static void ResolveRelCubBezTo(FormulaEvaluator2 evaluator, Aspose.Diagram.RelCubBezTo target, Aspose.Diagram.RelCubBezTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		target.A.Value = evaluator.ResolveNumber(source.A.Ufe, source.A.Value);
		target.B.Value = evaluator.ResolveNumber(source.B.Ufe, source.B.Value);
		target.C.Value = evaluator.ResolveNumber(source.C.Ufe, source.C.Value);
		target.D.Value = evaluator.ResolveNumber(source.D.Ufe, source.D.Value);
	}

	private static void ResolveRelQuadBezTo(FormulaEvaluator2 evaluator, Aspose.Diagram.RelQuadBezTo target, Aspose.Diagram.RelQuadBezTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		target.A.Value = evaluator.ResolveNumber(source.A.Ufe, source.A.Value);
		target.B.Value = evaluator.ResolveNumber(source.B.Ufe, source.B.Value);
	}

	/// <summary>
	/// Called only from InheritGeometry; RefreshGeometryCoordinates has no NURBSTo branch, so these
	/// rows are not re-evaluated later.
	/// </summary>
	private static void ResolveNurbsTo(FormulaEvaluator2 evaluator, Aspose.Diagram.NURBSTo target, Aspose.Diagram.NURBSTo source)
	{
		if (source == null)
		{
			source = target;
		}
		target.X.Value = evaluator.ResolveNumber(source.X.Ufe, source.X.Value);
		target.Y.Value = evaluator.ResolveNumber(source.Y.Ufe, source.Y.Value);
		target.A.Value = evaluator.ResolveNumber(source.A.Ufe, source.A.Value);
		target.B.Value = evaluator.ResolveNumber(source.B.Ufe, source.B.Value);
		target.C.Value = evaluator.ResolveNumber(source.C.Ufe, source.C.Value);
		target.D.Value = evaluator.ResolveNumber(source.D.Ufe, source.D.Value);
	}

	/// <summary>
	/// Builds a MoveTo with geom.adwc() whose X and Y formulas are a prefix string followed by the
	/// relative value. Values are not set here, so they stay at whatever the constructor gives
	/// until the formulas are evaluated. The X prefix is the same string AddPolylineGeometry puts
	/// before its width ratio.
	/// </summary>
	public static Aspose.Diagram.MoveTo ToMoveTo(Aspose.Diagram.RelMoveTo source, Aspose.Diagram.Geom geom)
	{
		Aspose.Diagram.MoveTo moveTo = new Aspose.Diagram.MoveTo(geom.adwc());
		moveTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(source.X.Value);
		moveTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(source.Y.Value);
		return moveTo;
	}

	/// <summary>
	/// Like ToMoveTo but also writes absolute values: width 4 and relative X 0.25 give Value 1 with
	/// formula prefix plus "0.25".
	/// </summary>
	public static Aspose.Diagram.MoveTo ToScaledMoveTo(Aspose.Diagram.RelMoveTo source, Aspose.Diagram.Geom geom, Aspose.Diagram.XForm xForm)
	{
		Aspose.Diagram.MoveTo moveTo = new Aspose.Diagram.MoveTo(geom.adwc());
		moveTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(source.X.Value);
		moveTo.X.Value = xForm.Width.Value * source.X.Value;
		moveTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(source.Y.Value);
		moveTo.Y.Value = xForm.Height.Value * source.Y.Value;
		return moveTo;
	}

	/// <summary>
	/// Formula-only conversion; pair it with an evaluation pass or use ToScaledLineTo when absolute
	/// values are needed.
	/// </summary>
	public static Aspose.Diagram.LineTo ToLineTo(Aspose.Diagram.RelLineTo source, Aspose.Diagram.Geom geom)
	{
		Aspose.Diagram.LineTo lineTo = new Aspose.Diagram.LineTo(geom.adwc());
		lineTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(source.X.Value);
		lineTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(source.Y.Value);
		return lineTo;
	}

	/// <summary>
	/// Values are the relative X and Y scaled by xForm Width and Height, e.g. height 2 and Y 0.5
	/// give Value 1.
	/// </summary>
	public static Aspose.Diagram.LineTo ToScaledLineTo(Aspose.Diagram.RelLineTo source, Aspose.Diagram.Geom geom, Aspose.Diagram.XForm xForm)
	{
		Aspose.Diagram.LineTo lineTo = new Aspose.Diagram.LineTo(geom.adwc());
		lineTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(source.X.Value);
		lineTo.X.Value = xForm.Width.Value * source.X.Value;
		lineTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(source.Y.Value);
		lineTo.Y.Value = xForm.Height.Value * source.Y.Value;
		return lineTo;
	}

	/// <summary>
	/// A reuses the X prefix and B the Y prefix, so A is written as a width fraction and B as a
	/// height fraction; C and D are not carried over.
	/// </summary>
	public static Aspose.Diagram.EllipticalArcTo ToEllipticalArcTo(Aspose.Diagram.RelEllipticalArcTo source, Aspose.Diagram.Geom geom)
	{
		Aspose.Diagram.EllipticalArcTo ellipticalArcTo = new Aspose.Diagram.EllipticalArcTo(geom.adwc());
		ellipticalArcTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(source.X.Value);
		ellipticalArcTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(source.Y.Value);
		ellipticalArcTo.A.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(source.A.Value);
		ellipticalArcTo.B.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(source.B.Value);
		return ellipticalArcTo;
	}

	/// <summary>
	/// A is scaled by Width and B by Height, matching their prefixes; C and D stay unset as in the
	/// unscaled version.
	/// </summary>
	public static Aspose.Diagram.EllipticalArcTo ToScaledEllipticalArcTo(Aspose.Diagram.RelEllipticalArcTo source, Aspose.Diagram.Geom geom, Aspose.Diagram.XForm xForm)
	{
		Aspose.Diagram.EllipticalArcTo ellipticalArcTo = new Aspose.Diagram.EllipticalArcTo(geom.adwc());
		ellipticalArcTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(source.X.Value);
		ellipticalArcTo.X.Value = xForm.Width.Value * source.X.Value;
		ellipticalArcTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(source.Y.Value);
		ellipticalArcTo.Y.Value = xForm.Height.Value * source.Y.Value;
		ellipticalArcTo.A.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(source.A.Value);
		ellipticalArcTo.A.Value = xForm.Width.Value * source.A.Value;
		ellipticalArcTo.B.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(source.B.Value);
		ellipticalArcTo.B.Value = xForm.Height.Value * source.B.Value;
		return ellipticalArcTo;
	}

	/// <summary>
	/// Only the end point's X and Y formulas are carried over; the source's A through D values are
	/// not written to the NURBSTo.
	/// </summary>
	public static Aspose.Diagram.NURBSTo ToNurbsFromCubicBezier(Aspose.Diagram.RelCubBezTo source, Aspose.Diagram.Geom geom)
	{
		Aspose.Diagram.NURBSTo nURBSTo = new Aspose.Diagram.NURBSTo(geom.adwc());
		nURBSTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(source.X.Value);
		nURBSTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(source.Y.Value);
		return nURBSTo;
	}

	/// <summary>
	/// As with the cubic version, only the end point formulas are set; A and B of the source are
	/// not used.
	/// </summary>
	public static Aspose.Diagram.NURBSTo ToNurbsFromQuadBezier(Aspose.Diagram.RelQuadBezTo source, Aspose.Diagram.Geom geom)
	{
		Aspose.Diagram.NURBSTo nURBSTo = new Aspose.Diagram.NURBSTo(geom.adwc());
		nURBSTo.X.Ufe.F = StringTable.GetString2(-231363711) + DataConversionHelper.DoubleToInvariantString(source.X.Value);
		nURBSTo.Y.Ufe.F = StringTable.GetString2(-231431878) + DataConversionHelper.DoubleToInvariantString(source.Y.Value);
		return nURBSTo;
	}
}
