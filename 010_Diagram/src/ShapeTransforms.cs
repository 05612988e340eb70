/*
 * Builds TransformMatrix objects for page sheets, shapes, text blocks and shadows from XForm,
 * TextXForm, Fill and page cells, after merging in inherited values from a master shape. Each
 * builder starts from a new TransformMatrix and chains ymf and yme calls in a fixed order: angle
 * about the pin, pin, flip, then the local pin. Coordinates are multiplied by 72, and by
 * drawingScale in the scaled variant, except in the page sheet builder. GetShadowTransform chooses
 * among page, simple and oblique shadow builders. The page, simple and line-width builders pass
 * their offsets through ApplyShadowOffset.
 */
using System;
using System.Drawing;

using Aspose.Diagram;

/// <summary>
/// Computes the transformation matrices of shapes, text blocks and shadows.
/// </summary>
internal sealed class ShapeTransforms
{
	public ShapeTransforms()
	{
	}

	/// <summary>
	/// Get the transformation matrix of the specified page sheet.
	/// </summary>
	/// <param name="pageSheet">The specified PageSheet object.</param>
	/// <returns>The transformation matrix of the specified page sheet.</returns>
	public static TransformMatrix GetPageSheetTransform(PageSheet pageSheet)
	{
		// Page sheet values are used as they are, with no 72 factor, unlike the shape builders
		// below.
		XForm xform = pageSheet.XForm;
		TransformMatrix matrix = new TransformMatrix();

		// When agju reports true the identity matrix comes back unchanged.
		if (!xform.agju())
		{
			// The pin is applied only when both coordinates are set; one set cell alone is
			// ignored.
			if (!xform.PinX.IsDefault && (!xform.PinY.IsDefault))
			{
				matrix.ymf((float)xform.PinX.Value, (float)xform.PinY.Value);
			}
			// The flip matrix is always appended here, with -1 on each flipped axis and 1
			// otherwise.
			matrix.ymf(new TransformMatrix((xform.FlipX.Value == BOOL.True) ? -1 : 1, 0, 0, (xform.FlipY.Value == BOOL.True) ? -1 : 1, 0, 0));
			// An explicit local pin wins; the negated half size is used only when LocPinX or
			// LocPinY is default, e.g. Width 8 and Height 6 give -4 and -3.
			if (!xform.LocPinX.IsDefault && (!xform.LocPinY.IsDefault))
			{
				matrix.ymf(-(float)xform.LocPinX.Value, -(float)xform.LocPinY.Value);
			}
			else if (!xform.Width.IsDefault && (!xform.Height.IsDefault))
			{
				matrix.ymf(-(float)xform.Width.Value / 2.0F, -(float)xform.Height.Value / 2.0F);
			}
		}
		return matrix;
	}

	/// <summary>
	/// Get the transformation matrix of the specified shape.
	/// </summary>
	/// <param name="xform">The specified XForm object.</param>
	/// <returns>The transformation matrix of the specified shape.</returns>
	public static TransformMatrix GetXFormTransform(XForm xform)
	{
		// Steps run in the order angle, pin, flip, local pin; reordering them changes the combined
		// matrix.
		TransformMatrix matrix = new TransformMatrix();

		if (!xform.agju())
		{
			// The angle needs both pin cells as its pivot; e.g. PinX 1 and PinY 2 give the pivot
			// (72, 144).
			if (!xform.Angle.IsDefault && (!xform.PinX.IsDefault) && (!xform.PinY.IsDefault))
			{
				matrix.yme((float)UnitConverter3.ToDegrees(xform.Angle.Value), new PointF((float)xform.PinX.Value * 72f, (float)xform.PinY.Value * 72f));
			}
			if (!xform.PinX.IsDefault && (!xform.PinY.IsDefault))
			{
				matrix.ymf((float)xform.PinX.Value * 72f, (float)xform.PinY.Value * 72f);
			}
			matrix.ymf(new TransformMatrix((xform.FlipX.Value == BOOL.True) ? -1 : 1, 0, 0, (xform.FlipY.Value == BOOL.True) ? -1 : 1, 0, 0));
			// The local pin is checked for magnitudes beyond float range before the cast, which
			// would otherwise yield an infinite float.
			if (!xform.LocPinX.IsDefault && (!xform.LocPinY.IsDefault))
			{
				//check infinit
				if ((System.Math.Abs(xform.LocPinX.Value) > System.Single.MaxValue) || (System.Math.Abs(xform.LocPinY.Value) > System.Single.MaxValue))
				{
					// Null, not identity, comes back here, so callers must test the result before
					// using it.
					return null;
				}
				matrix.ymf(-(float)xform.LocPinX.Value * 72f, -(float)xform.LocPinY.Value * 72f);
			}
			else if (!xform.Width.IsDefault && (!xform.Height.IsDefault))
			{
				if (!xform.LocPinX.IsDefault || !xform.LocPinY.IsDefault)
				{
					matrix.ymf(-(float)xform.Width.Value / 2.0F * 72f, -(float)xform.Height.Value / 2.0F * 72f);
				}
			}
		}

		return matrix;
	}

	/// <summary>
	/// Get the transformation matrix of the specified shape.
	/// </summary>
	/// <param name="xform">The specified XForm object.</param>
	/// <param name="drawingScale">scale</param>
	/// <returns>The transformation matrix of the specified shape.</returns>
	public static TransformMatrix GetScaledXFormTransform(XForm xform, float drawingScale)
	{
		// Same steps as GetXFormTransform with every coordinate also multiplied by drawingScale;
		// e.g. PinX 1 with drawingScale 0.5 gives 36.
		TransformMatrix matrix = new TransformMatrix();

		if (!xform.agju())
		{
			if (!xform.Angle.IsDefault && (!xform.PinX.IsDefault) && (!xform.PinY.IsDefault))
			{
				matrix.yme((float)UnitConverter3.ToDegrees(xform.Angle.Value), new PointF((float)xform.PinX.Value * drawingScale * 72f, (float)xform.PinY.Value * drawingScale * 72f));
			}
			if (!xform.PinX.IsDefault && (!xform.PinY.IsDefault))
			{
				matrix.ymf((float)xform.PinX.Value * drawingScale * 72f, (float)xform.PinY.Value * drawingScale * 72f);
			}
			matrix.ymf(new TransformMatrix((xform.FlipX.Value == BOOL.True) ? -1 : 1, 0, 0, (xform.FlipY.Value == BOOL.True) ? -1 : 1, 0, 0));
			if (!xform.LocPinX.IsDefault && (!xform.LocPinY.IsDefault))
			{
				//check infinit
				if ((System.Math.Abs(xform.LocPinX.Value) > System.Single.MaxValue) || (System.Math.Abs(xform.LocPinY.Value) > System.Single.MaxValue))
				{
					// As in GetXFormTransform, a local pin outside float range makes the result
					// null.
					return null;
				}
				matrix.ymf(-(float)xform.LocPinX.Value * drawingScale * 72f, -(float)xform.LocPinY.Value * drawingScale * 72f);
			}
			else if (!xform.Width.IsDefault && (!xform.Height.IsDefault))
			{
				if (!xform.LocPinX.IsDefault || !xform.LocPinY.IsDefault)
				{
					matrix.ymf(-(float)xform.Width.Value / 2.0F * drawingScale * 72f,
						-(float)xform.Height.Value / 2.0F * drawingScale * 72f);
				}
			}
		}

		return matrix;
	}

	/// <summary>
	/// Get the transformation matrix of the specified text block.
	/// </summary>
	/// <param name="txtXForm">The spcified TextXForm object.</param>
	/// <param name="xform">The XForm object of the shape.</param>
	/// <returns>The transformation malrix of the specified text.</returns>
	public static TransformMatrix GetTextTransform(TextXForm txtXForm, XForm xform)
	{
		TransformMatrix matrix = new TransformMatrix();
		// With no TextXForm, or when afzo reports true, the else branch below uses only the
		// shape's flip and size.
		if (txtXForm != null && !txtXForm.afzo())
		{
			// The text angle is applied only when both text pins are set, since they form the
			// pivot.
			if (!txtXForm.TxtAngle.IsDefault && (!txtXForm.TxtPinX.IsDefault) && (!txtXForm.TxtPinY.IsDefault))
			{
				PointF txtPivot = new PointF((float)txtXForm.TxtPinX.Value * 72f,
					(float)txtXForm.TxtPinY.Value * 72f);
				double txtAngle = txtXForm.TxtAngle.Value;
				// Double.MinValue in a cell is skipped throughout this method rather than turned
				// into a huge offset.
				if (!txtAngle.Equals(System.Double.MinValue))
					matrix.yme((float)UnitConverter3.ToDegrees(txtXForm.TxtAngle.Value), txtPivot);
			}
			// Each pin coordinate is checked for MinValue separately; if either holds it, neither
			// is applied.
			if (!txtXForm.TxtPinX.IsDefault && (!txtXForm.TxtPinY.IsDefault))
			{
				double txtPinX = txtXForm.TxtPinX.Value;
				if (!txtPinX.Equals(System.Double.MinValue))
				{
					double txtPinY = txtXForm.TxtPinY.Value;
					if (!txtPinY.Equals(System.Double.MinValue))
						matrix.ymf((float)txtXForm.TxtPinX.Value * 72f, (float)txtXForm.TxtPinY.Value * 72f);
				}
			}
			if (!txtXForm.TxtLocPinX.IsDefault && (!txtXForm.TxtLocPinY.IsDefault))
			{
				double txtLocPinX = txtXForm.TxtLocPinX.Value;
				if (!txtLocPinX.Equals(System.Double.MinValue))
				{
					if (!txtXForm.TxtLocPinY.Value.Equals(System.Double.MinValue))
						matrix.ymf(-(float)txtXForm.TxtLocPinX.Value * 72f, -(float)txtXForm.TxtLocPinY.Value * 72f);
				}
			}
			// Flip comes after the text pin and local pin, so it acts in the text block's own
			// frame.
			if ((xform != null) && (!xform.agju()))
			{
				matrix.ymf(new TransformMatrix((xform.FlipX.Value == BOOL.True) ? -1 : 1,
					0, 0, (xform.FlipY.Value == BOOL.True) ? -1 : 1, 0, 0));
				//in order not to flip text, translate the original x and y axis.
				if (xform.FlipX.Value == BOOL.True)
				{
					// E.g. TxtWidth 1.5 with FlipX gives -108, which shifts the flipped text back
					// over its original horizontal span.
					matrix.ymf(-(float)txtXForm.TxtWidth.Value * 72f, 0);
				}
				if (xform.FlipY.Value == BOOL.True)
				{
					matrix.ymf(0, -(float)txtXForm.TxtHeight.Value * 72f);
				}
			}
		}
		else if (xform != null && !xform.agju())
		{

			// Without text cells each flip uses its own single-axis matrix followed by the negated
			// shape size; e.g. Width 2 with FlipX gives -144.
			if (xform.FlipX.Value == BOOL.True)
			{
				matrix.ymf(new TransformMatrix(-1, 0, 0, 1, 0, 0));
				matrix.ymf(-(float)xform.Width.Value * 72f, 0);
			}
			if (xform.FlipY.Value == BOOL.True)
			{
				matrix.ymf(new TransformMatrix(1, 0, 0, -1, 0, 0));
				matrix.ymf(0, -(float)xform.Height.Value * 72f);
			}
		}
		return matrix;

	}

	/// <summary>
	/// Return true if the shape has quick style shadow.
	/// </summary>
	/// <param name="shape">The specified shape</param>
	/// <returns>return true if the shape has quick style shadow; Otherwise return false;</returns>
	private static bool HasQuickStyleShadow(ShapeView shape)
	{
		ShadowStyle cell = shape.GetFillStyle();
		// The offset is invalid only when both Width and Height are zero; one nonzero value is
		// enough.
		bool obliqueAngleValid = ((cell.Width() == 0) && cell.Height() == 0) ? false : true;
		// True only when ShadowShow is HasGeomShow and at least one offset is nonzero.
		bool b = ((cell.ShadowShow().Value == ShapeShdwShowValue.HasGeomShow) && obliqueAngleValid);
		return b;
	}

	/// <summary>
	/// Get the transformation matrix of shadow.
	/// </summary>
	/// <param name="shape">The spcified shape.</param>
	/// <param name="page">The page of the shape.</param>
	/// <returns>The transformation matrix of shadow.</returns>
	public static TransformMatrix GetShadowTransform(ShapeView shape, Page page)
	{
		Aspose.Diagram.Fill fill = shape.GetShape().Fill;
		ShadowStyle cell = shape.GetFillStyle();
		ShapeShdwTypeValue shdwType = fill.ShapeShdwType.Value;

		// A default shadow type becomes Simple when any of three cases holds: ShapeShdwShow is
		// AlwaysShow; a quick style shadow with at least one geometry; or QuickStyleShadowColor
		// 205 with ShdwPattern 1 on a shape that has a parent.
		if (fill.ShapeShdwType.IsDefault
			&& ((fill.ShapeShdwShow.Value == ShapeShdwShowValue.AlwaysShow)
			|| (HasQuickStyleShadow(shape) && (shape.GetGeoms().Count > 0)) || ((shape.GetShape().afoo().QuickStyleShadowColor.Value == 205)
			&& (fill.ShdwPattern.Value == 1) && (shape.GetShape().ParentShape != null))))
		{
			shdwType = ShapeShdwTypeValue.Simple;
		}
		else if (fill.ShapeShdwType.Value == ShapeShdwTypeValue.Undefined)
		{
			// An Undefined type defers to the shadow type of the fill style.
			shdwType = cell.ShadowType().Value;
		}

		// UsePage, Simple and Oblique each map to their own builder; other values go to the
		// default case.
		switch (shdwType)
		{
			case ShapeShdwTypeValue.UsePage: return GetPageShadowTransform(shape.GetShape(), page);
			case ShapeShdwTypeValue.Simple: return GetSimpleShadowTransform(shape, page);
			case ShapeShdwTypeValue.Oblique: return GetObliqueShadowTransform(shape.GetShape());
			default:
				// An Inner shadow whose ShapeShdwOffsetX equals exactly 0.000000001 is drawn as a
				// simple shadow; every other value uses the page offsets.
				if ((shape.GetShape().Fill.ShapeShdwType.Value == ShapeShdwTypeValue.Inner)
					&& (shape.GetShape().Fill.ShapeShdwOffsetX.Value == 0.000000001))
					return GetSimpleShadowTransform(shape, page);
				return GetPageShadowTransform(shape.GetShape(), page);
		}
	}

	/// <summary>
	/// Get the shadow transform matrix shifted by the line width of the theme.
	/// </summary>
	/// <param name="shape">The specified theme.</param>
	/// <returns>The shadow transform matrix.</returns>
	private static TransformMatrix GetLineWidthShadowTransform(ThemeModel shape)
	{
		TransformMatrix matrix = new TransformMatrix();
		float tx = 0.0f;
		// Only the first entry of the gcg list is read; a null uox result leaves both offsets at
		// zero.
		ShapeLayout2 linewidth = shape.MajorFontScheme().gcg()[0].uox();
		float ty = (linewidth == null) ? 0.0f : -((float)linewidth.GetWidth());

		// Angle 0 makes ApplyShadowOffset skip both angle steps, so only the vertical offset is
		// applied.
		ApplyShadowOffset(matrix, tx, ty, 0);

		return matrix;
	}

	/// <summary>
	/// Calculate the transform matrix of a shadow that uses the page offsets.
	/// </summary>
	/// <param name="shape">The specified shape.</param>
	/// <param name="page">The spcified page.</param>
	/// <returns>The transform matrix of the page shadow.</returns>
	private static TransformMatrix GetPageShadowTransform(Aspose.Diagram.Shape shape, Page page)
	{
		TransformMatrix matrix = new TransformMatrix();
		// A missing page or a default offset cell yields zero on that axis; each axis is checked
		// on its own.
		float tx = (page != null && !page.PageSheet.PageProps.ShdwOffsetX.IsDefault) ?
			(float)page.PageSheet.PageProps.ShdwOffsetX.Value * 72f : 0.0f;
		float ty = (page != null && !page.PageSheet.PageProps.ShdwOffsetY.IsDefault) ?
			(float)page.PageSheet.PageProps.ShdwOffsetY.Value * 72f : 0.0f;
		// The shape's angle is passed so the offset is placed between opposite angle calls.
		ApplyShadowOffset(matrix, tx, ty, shape.XForm.Angle.Value);

		return matrix;
	}

	/// <summary>
	/// Calculate the transform matrix of oblique shadow.
	/// </summary>
	/// <param name="shape">The specified shape.</param>
	/// <returns>The transform matrix of oblique shadow.</returns>
	private static TransformMatrix GetObliqueShadowTransform(Aspose.Diagram.Shape shape)
	{
		TransformMatrix matrix = null;

		// A default angle, or one whose magnitude rounds to 1.5708 at four decimals, returns
		// identity; the cosine there would be near zero.
		if (shape.Fill.ShapeShdwObliqueAngle.IsDefault || (System.Math.Abs(System.Math.Round(System.Math.Abs(shape.Fill.ShapeShdwObliqueAngle.Value), 4))
			== System.Math.Abs(System.Math.Round(System.Math.PI / 2.0, 4))))
		{

			return new TransformMatrix();
		}

		// Worked case: angle pi/6 gives c about 0.866, s 0.5 and dir 2, so the shear factor is
		// 1.0.
		float c = (float)System.Math.Cos(shape.Fill.ShapeShdwObliqueAngle.Value);
		float s = (float)System.Math.Sin(shape.Fill.ShapeShdwObliqueAngle.Value);
		// Angles under pi/2 in magnitude shear one way (2), larger ones the other (-2).
		int dir = System.Math.Abs(shape.Fill.ShapeShdwObliqueAngle.Value) < System.Math.PI / 2.0 ? 2 : -2;

		// GDI+ Matrix operations default to prepend order; the using blocks release its native
		// handle.
		using (System.Drawing.Drawing2D.Matrix gdiMatrix = new System.Drawing.Drawing2D.Matrix())
		{
			if (!shape.Fill.ShapeShdwOffsetX.IsDefault && (!shape.Fill.ShapeShdwOffsetY.IsDefault))
			{
				gdiMatrix.Translate((float)shape.Fill.ShapeShdwOffsetX.Value * 72f,
					(float)shape.Fill.ShapeShdwOffsetY.Value * 72f);
			}
			// Shear is applied even when no offset cells are set.
			gdiMatrix.Shear(dir * s, 0);
			if (!shape.Fill.ShapeShdwScaleFactor.IsDefault)
			{
				// Vertical scale is the cosine times the scale factor, e.g. 0.866 times 0.5 gives
				// about 0.433.
				gdiMatrix.Scale(1, (float)(c * shape.Fill.ShapeShdwScaleFactor.Value));
			}
			// Rotation is about (0, PinY*72), followed by the shape's flip matrix.
			if (!shape.XForm.Angle.IsDefault && shape.XForm.Angle.Value != 0)
			{
				PointF center = new PointF(0, (float)shape.XForm.PinY.Value * 72f);
				gdiMatrix.RotateAt((float)UnitConverter3.ToDegrees(shape.XForm.Angle.Value), center);
				using (System.Drawing.Drawing2D.Matrix flipMatrix = new System.Drawing.Drawing2D.Matrix((shape.XForm.FlipX.Value == BOOL.True) ? -1 : 1, 0, 0, (shape.XForm.FlipY.Value == BOOL.True) ? -1 : 1, 0, 0))
				{
					gdiMatrix.Multiply(flipMatrix);
				}
				// Translate receives the negated current Elements[4] offset, with no vertical
				// change.
				gdiMatrix.Translate(-gdiMatrix.Elements[4], 0);
			}
			// The six GDI+ elements are copied out so the result outlives the disposed Matrix.
			matrix = new TransformMatrix(gdiMatrix.Elements[0], gdiMatrix.Elements[1], gdiMatrix.Elements[2], gdiMatrix.Elements[3], gdiMatrix.Elements[4], gdiMatrix.Elements[5]);
		}

		return matrix;
	}

	/// <summary>
	/// Calculate the transform matrix of simple shadow.
	/// </summary>
	/// <param name="shape">The specified shape.</param>
	/// <param name="page">The spcified page.</param>
	/// <returns>The transform matrix of simple shadow.</returns>
	private static TransformMatrix GetSimpleShadowTransform(ShapeView shape, Page page)
	{
		TransformMatrix matrix = new TransformMatrix();
		Aspose.Diagram.Shape shp = shape.GetShape();
		ShadowStyle oCell = shape.GetFillStyle();
		// The offset step needs a page and offset values that are neither MinValue nor at or above
		// 1e9.
		if ((oCell.Width() != System.Double.MinValue) && (oCell.Height() != System.Double.MinValue) && (oCell.Width() < 1000000000) && (oCell.Height() < 1000000000) && (page != null))
		{
			// Offset is scaled by DrawingScale over PageScale, e.g. Width 0.1, DrawingScale 2,
			// PageScale 1 gives 14.4, or -14.4 with FlipX.
			float tx = (float)oCell.Width() * 72f
				* (float)page.PageSheet.PageProps.DrawingScale.Value / (float)page.PageSheet.PageProps.PageScale.Value;
			if (shape.GetShape().XForm.FlipX.Value == BOOL.True)
			{
				tx = -tx;
			}
			float ty = (float)oCell.Height() * 72f
				* (float)page.PageSheet.PageProps.DrawingScale.Value / (float)page.PageSheet.PageProps.PageScale.Value;
			if (shape.GetShape().XForm.FlipY.Value == BOOL.True)
			{
				ty = -ty;
			}
			ApplyShadowOffset(matrix, tx, ty, shp.XForm.Angle.Value);
		}

		// Blur magnitudes of 0, 1, 1e-16 or below, or equal to MinValue's magnitude, skip the blur
		// step.
		double v = System.Math.Abs(oCell.Blur());
		if ((v != System.Math.Abs(System.Double.MinValue)) && (v != 0.0) && (v != 1.0)
			&& (System.Math.Abs(v) > 1E-16))
		{
			// Scale about the origin of the LocPinX and LocPinY.
			double dx = oCell.Blur() == 0 ? 0 : ((shp.XForm.LocPinX.Value * v) - shp.XForm.LocPinX.Value) / v;
			// The evaluator is built even when neither axis later falls back to the master shape.
			FormulaEvaluator2 evaluator = new FormulaEvaluator2(new ShapeAttributeCollector(shp));

			// A default or MinValue local LocPinX falls back to the master's formula result when
			// agcl reports false for it.
			if ((shp.XForm.LocPinX.IsDefault
				|| shp.XForm.LocPinX.Value == System.Double.MinValue)
				&& (shp.MasterShape != null
				&& !shp.MasterShape.XForm.LocPinX.Ufe.agcl()))
			{
				// ResolveNumber receives the master's formula and its stored value.
				double masterLocPinX = evaluator.ResolveNumber(shp.MasterShape.XForm.LocPinX.Ufe,
					shp.MasterShape.XForm.LocPinX.Value);
				// E.g. a LocPin of 0.5 with v 2 gives (1 - 0.5) / 2 = 0.25, later negated and
				// multiplied by 72 to give -18.
				dx = ((masterLocPinX * v) - masterLocPinX) / v;
			}

			double dy = oCell.Blur() == 0 ? 0 : ((shp.XForm.LocPinY.Value * v) - shp.XForm.LocPinY.Value) / v;
			if ((shp.XForm.LocPinY.IsDefault
				|| shp.XForm.LocPinY.Value == System.Double.MinValue)
				&& (shp.MasterShape != null
				&& !shp.MasterShape.XForm.LocPinY.Ufe.agcl()))
			{
				double masterLocPinY = evaluator.ResolveNumber(shp.MasterShape.XForm.LocPinY.Ufe,
					shp.MasterShape.XForm.LocPinY.Value);
				dy = oCell.Blur() == 0 ? 0 : ((masterLocPinY * v) - masterLocPinY) / v;
			}
			// v is passed to yme for both axes before the offset step.
			matrix.yme((float)v, (float)v);
			// The offset is skipped when either shift is infinite, leaving only the yme step.
			if (!System.Double.IsInfinity(dx) && !System.Double.IsInfinity(dy))
			{
				matrix.ymf(-(float)dx * 72f, -(float)dy * 72f);
			}
		}
		return matrix;
	}

	/// <summary>
	/// Calculate the transform matrix of shadow.
	/// </summary>
	/// <param name="matrix">The transform matrix of shadow.</param>
	/// <param name="tx">The translate x.</param>
	/// <param name="ty">The translate y.</param>
	/// <param name="angle">The specified angle.</param>
	private static void ApplyShadowOffset(TransformMatrix matrix, float tx, float ty, double angle)
	{
		// Angle steps run only for a nonzero angle that is not MinValue; e.g. pi/2 gives -90
		// before the offset and 90 after it.
		if ((angle != double.MinValue) && (angle != double.NaN) && (angle != 0))
		{
			matrix.yme((float)UnitConverter3.ToDegrees(-angle));
		}
		// The offset is passed to ymf whether or not the angle steps run.
		matrix.ymf(tx, ty);
		if ((angle != double.MinValue) && (angle != double.NaN) && (angle != 0))
		{
			matrix.yme((float)UnitConverter3.ToDegrees(angle));
		}
	}

	/// <summary>
	/// Get XForm obj of shape after inheritance.
	/// </summary>
	/// <param name="shape">The specified shape.</param>
	/// <returns>XForm obj after inheritance.</returns>
	public static Aspose.Diagram.XForm GetEffectiveXForm(Aspose.Diagram.Shape shape)
	{
		// With no usable local XForm, a usable master XForm is returned as a clone, so edits do
		// not reach the master.
		if ((shape.XForm == null) || shape.XForm.agju())
		{
			if ((shape.MasterShape != null) && (shape.MasterShape.XForm != null) && (!shape.MasterShape.XForm.agju()))
			{
				// Returning here keeps a null shape.XForm away from the Clone call below.
				return (XForm) shape.MasterShape.XForm.Clone();
			}
		}

		// A usable master fills the defaults of a clone of the local XForm; the shape's own object
		// is not changed.
		if ((shape.MasterShape != null) && (shape.MasterShape.XForm != null) && (!shape.MasterShape.XForm.agju()))
		{
			XForm xform = (XForm) shape.XForm.Clone();
			Aspose.Diagram.Rendering.InheriteHelper.FillPropertiesWithDefaultValue(xform, shape.MasterShape.XForm);
			return xform;
		}

		// Without a usable master the shape's own XForm, possibly null, is returned.
		return shape.XForm;
	}

	/// <summary>
	/// Get TextXForm obj of shape after inheritance.
	/// </summary>
	/// <param name="shape">The specified shape.</param>
	/// <param name="curShapeStyle">The view of the shape.</param>
	/// <returns>TextXForm obj after inheritance.</returns>
	public static TextXForm GetEffectiveTextXForm(Aspose.Diagram.Shape shape, ShapeView curShapeStyle)
	{
		// No usable local TextXForm with a usable master means the master's cells are cloned and
		// their formulas evaluated against this shape.
		if ((shape.TextXForm == null) || shape.TextXForm.afzo())
		{
			if ((shape.MasterShape != null) && (shape.MasterShape.TextXForm != null) && (!shape.MasterShape.TextXForm.afzo()))
			{
				// The clone keeps resolved values from leaking into the master's TextXForm.
				TextXForm textXform = (TextXForm) shape.MasterShape.TextXForm.Clone();
				ShapeAttributeCollector gevaluator = new ShapeAttributeCollector(shape);
				FormulaEvaluator2 evaluator = new FormulaEvaluator2(gevaluator);

				// Results that are NaN or MinValue are dropped, keeping the master's stored pin.
				if (!textXform.TxtPinX.Ufe.agcl())
				{
					double result = evaluator.ResolveNumber(textXform.TxtPinX.Ufe, textXform.TxtPinX.Value);
					if (!System.Double.IsNaN(result) && result != System.Double.MinValue)
					{
						textXform.TxtPinX.Value = result;
					}
				}
				if (!textXform.TxtPinY.Ufe.agcl())
				{
					double result = evaluator.ResolveNumber(textXform.TxtPinY.Ufe, textXform.TxtPinY.Value);
					if (!System.Double.IsNaN(result) && result != System.Double.MinValue)
					{
						textXform.TxtPinY.Value = result;
					}
				}

				if (!textXform.TxtLocPinX.Ufe.agcl())
				{
					// When TxtWidth's formula equals the table string, the local pin is recomputed
					// from the text's measured width.
					if (textXform.TxtWidth.Ufe.F == StringTable.GetString2(-231398289))
					{
						Aspose.Diagram.Char charObj = curShapeStyle.GetCharStyle(0);

						if (charObj != null)
						{
							TextMeasurer charFont = CharClass.frm(charObj, curShapeStyle.GetFonts(), (float) charObj.Size.Value, string.Empty, null);
							if (charFont != null)
							{
								if (shape.Text != null)
								{
									string str = shape.Text.afya();
									if (str.Length > 0)
									{
										double strW = charFont.MeasureString(str);
										// E.g. a measured width of 2.0 gives 2.0 / 2 + 0.05 =
										// 1.05; empty text or a missing char style or font leaves
										// the master value.
										textXform.TxtLocPinX.Value = (strW/2.0) + 0.05;
									}
								}
							}
						}
					}
				}

				return textXform;
			}
		}

		// Both local and master TextXForm exist here: the local clone gets master defaults, then
		// explicitly set pins are re-evaluated.
		if ((shape.MasterShape != null) && (shape.MasterShape.TextXForm != null) && (!shape.MasterShape.TextXForm.afzo()))
		{
			TextXForm txtXForm = (TextXForm) shape.TextXForm.Clone();
			Aspose.Diagram.Rendering.InheriteHelper.FillPropertiesWithDefaultValue(txtXForm, shape.MasterShape.TextXForm);

			ShapeAttributeCollector gevaluator = new ShapeAttributeCollector(shape);
			FormulaEvaluator2 evaluator = new FormulaEvaluator2(gevaluator);
			// Only pins set locally are re-evaluated; inherited pins keep the values filled from
			// the master.
			if (!txtXForm.TxtPinX.Ufe.agcl() && !shape.TextXForm.TxtPinX.IsDefault)
			{
				double result = evaluator.ResolveNumber(txtXForm.TxtPinX.Ufe, txtXForm.TxtPinX.Value);
				if (!System.Double.IsNaN(result) && result != System.Double.MinValue)
				{
					txtXForm.TxtPinX.Value = result;
				}
			}
			if (!txtXForm.TxtPinY.Ufe.agcl() && !shape.TextXForm.TxtPinY.IsDefault)
			{
				double result = evaluator.ResolveNumber(txtXForm.TxtPinY.Ufe, txtXForm.TxtPinY.Value);
				if (!System.Double.IsNaN(result) && result != System.Double.MinValue)
				{
					txtXForm.TxtPinY.Value = result;
				}
			}
			// Formula inheritance runs after evaluation, so the values computed above use the
			// local formulas.
			InheritFormula(txtXForm.TxtPinX.Ufe, shape.MasterShape.TextXForm.TxtPinX.Ufe);
			InheritFormula(txtXForm.TxtPinY.Ufe, shape.MasterShape.TextXForm.TxtPinY.Ufe);
			InheritFormula(txtXForm.TxtWidth.Ufe, shape.MasterShape.TextXForm.TxtWidth.Ufe);
			InheritFormula(txtXForm.TxtHeight.Ufe, shape.MasterShape.TextXForm.TxtHeight.Ufe);
			InheritFormula(txtXForm.TxtLocPinX.Ufe, shape.MasterShape.TextXForm.TxtLocPinX.Ufe);
			InheritFormula(txtXForm.TxtLocPinY.Ufe, shape.MasterShape.TextXForm.TxtLocPinY.Ufe);
			InheritFormula(txtXForm.TxtAngle.Ufe, shape.MasterShape.TextXForm.TxtAngle.Ufe);
			return txtXForm;
		}
		// Without a usable master the shape's own TextXForm, possibly null, is returned.
		return shape.TextXForm;
	}

	/// <summary>
	/// Inheritance operation of unit formula error.
	/// </summary>
	/// <param name="child">The inheriting formula.</param>
	/// <param name="ancestor">The inherited formula.</param>
	public static void InheritFormula(Aspose.Diagram.UnitFormulaErr child, Aspose.Diagram.UnitFormulaErr ancestor)
	{
		// The child's formula is compared in lower case, so case in the stored formula does not
		// matter; on a match the ancestor's formula replaces it.
		if (child.F.ToLower() == StringTable.GetString2(-231449476))
		{
			child.F = ancestor.F;
		}
	}
}
