/*
 * Multiplies the geometry of an element tree by one factor in place: points, sizes, rectangles,
 * pen widths, transforms, gradients and fonts. Scale stores the factor and then starts the visit
 * through Accept, and children are reached the same way, so nested elements are scaled
 * recursively. A font shared by several texts changes at most once, and only while scaling is
 * enabled.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ScaleTransformVisitor : ElementVisitor
{
	private float scale;

	/// <summary>
	/// When false, fonts are still recorded as seen, but they keep their size.
	/// </summary>
	private bool scalingEnabled;

	/// <summary>
	/// Fonts already handled. Nothing here clears it, so a second Scale call on the same visitor
	/// leaves fonts it has seen before unchanged.
	/// </summary>
	private Dictionary<StyledFont, StyledFont> scaledFonts = new Dictionary<StyledFont, StyledFont>();

	/// <summary>
	/// Resizable boxes and path builders are left unchanged by these empty overrides.
	/// </summary>
	public override void __n5fa97937f87d2a327d06f514(ResizableBox box)
	{
	}

	public override void __n6e3fcf71bd757b655352dd42(PathBuilder7 builder)
	{
	}

	public void Scale(Element4 element, bbt from, bbt to)
	{
		// Casting the numerator to double avoids integer division: enum values 2 and 3 give a
		// factor of 1.5, not 1.
		Scale(element, (double)(int)to / (int)from);
	}

	public void Scale(Element4 element, double factor)
	{
		SetScale((float)factor);
		element.Accept(this);
	}

	public override void VisitFillTarget(GroupElement2 group)
	{
		// Each part is optional; a null transform, action or child is skipped.
		if (group.__n62113db0f464700548065f01() != null) {
			ScaleTransform(group.__n62113db0f464700548065f01());
		}

		if (group.__n3fa2279ce681031dc3ea2935() != null) {
			// A new scaled ActionReader replaces the old one instead of the old one being changed
			// in place.
			group.__n7f5b3afa90f4f130284eaccd(ScaleAction(group.__n3fa2279ce681031dc3ea2935()));
		}

		if (group.__n08fe3d29fc8da9203ea83161() != null) {
			group.__n08fe3d29fc8da9203ea83161().Accept(this);
		}
	}

	public RectangleF ScaleRect(RectangleF rect)
	{
		return new RectangleF(rect.X * GetScale(), rect.Y * GetScale(), rect.Width * GetScale(), rect.Height * GetScale());
	}

	public override void VisitStroke(TextElement text)
	{
		if (text.__n08fe3d29fc8da9203ea83161() != null) {
			text.__n08fe3d29fc8da9203ea83161().Accept(this);
		}

		if (text.__n62113db0f464700548065f01() != null) {
			ScaleTransform(text.__n62113db0f464700548065f01());
		}

		if (text.cifh() != null) {
			ScaleFont(text.cifh());
		}

		text.cifr(ScalePoint(text.cifq()));
		text.cift(ScaleSize(text.cifs()));
	}

	public override void VisitPaint(PathElement path)
	{
		if (path.__n62113db0f464700548065f01() != null) {
			ScaleTransform(path.__n62113db0f464700548065f01());
		}

		if (path.__n58e5c020d12bff3e0e512c0a() != null) {
			ScalePen(path.__n58e5c020d12bff3e0e512c0a());
		}

		if (path.__n23568f38f78e8f4c538db4ad() != null) {
			ScaleBrush(path.__n23568f38f78e8f4c538db4ad());
		}

		if (path.__n08fe3d29fc8da9203ea83161() != null) {
			path.__n08fe3d29fc8da9203ea83161().Accept(this);
		}
	}

	public override void VisitPoints(BitmapElement bitmap)
	{
		// Points are overwritten in the list from crsv one index at a time, so the list keeps its
		// count and order.
		for (int i = 0; i < bitmap.crsv().Count; i++) {
			bitmap.crsv()[i] = ScalePoint(bitmap.crsv()[i]);
		}
	}

	public override void VisitPath(QuadShape shape)
	{
		// A fresh curve is filled with all four scaled points and then set back through SetShape.
		CubicCurve scaled = default(CubicCurve);
		scaled.SetControl1(ScalePoint(shape.GetShape().GetControl1()));
		scaled.SetControl2(ScalePoint(shape.GetShape().GetControl2()));
		scaled.SetEnd(ScalePoint(shape.GetShape().GetEnd()));
		scaled.SetStart(ScalePoint(shape.GetShape().GetStart()));
		shape.SetShape(scaled);
	}

	public override void VisitClip(ImageElement5 image)
	{
		if (image.GetMetadata() != null) {
			image.SetMetadata(ScaleAction(image.GetMetadata()));
		}

		image.SetLocation(ScalePoint(image.GetLocation()));
		image.SetSize(ScaleSize(image.GetSize()));
	}

	public override void VisitOffset(AttributeElement attribute)
	{
		attribute.bumo(ScalePoint(attribute.bumn()));
	}

	public override void VisitTransform(BlendMode3 blend)
	{
		blend.btfp(ScalePoint(blend.btfo()));
	}

	public override void VisitLayout(AnnotationElement annotation)
	{
		annotation.SetLocation(ScalePoint(annotation.GetLocation()));
		annotation.elqj(ScaleSize(annotation.elqi()));
	}

	public override void __n26ddadcd96ff4e6914fd4267(CheckboxState checkbox)
	{
		checkbox.SetLocation(ScalePoint(checkbox.GetLocation()));
		checkbox.ajxf(checkbox.ajxe() * GetScale());
	}

	public override void VisitShadow(LabelShape label)
	{
		label.SetLocation(ScalePoint(label.GetLocation()));
	}

	public override bool CanVisit(AncestorNode node)
	{
		return true;
	}

	private ActionReader ScaleAction(ActionReader action)
	{
		// Only the rectangle from bykp is scaled; the value from bykr is carried over unchanged.
		return new ActionReader(ScaleRect(action.bykp()), action.bykr());
	}

	private void ScaleTransform(TransformMatrix2 matrix)
	{
		// The factor is applied with Append and its reciprocal with Prepend, so the two act on
		// opposite sides of the existing matrix.
		matrix.ceya(GetScale(), GetScale(), MatrixOrder.Append);
		matrix.ceya((float)(1d / GetScale()), (float)(1d / GetScale()), MatrixOrder.Prepend);
	}

	private void ScaleFont(StyledFont font)
	{
		// Checking first stops a shared font from scaling twice: a size of 10 at factor 2 ends at
		// 20, not 40, when two texts share the font.
		if (scaledFonts.ContainsKey(font)) {
			return;
		}

		scaledFonts.Add(font, font);
		if (scalingEnabled) {
			font.SetSize(font.Size() * GetScale());
		}
	}

	private void ScaleBrush(BrushBase3 brush)
	{
		GradientWrapper gradient = brush as GradientWrapper;
		if (gradient == null) {
			return;
		}

		ScaleTransform(gradient.Handler());
		// Non-gradient brushes return above. A linear gradient also scales its bounds rectangle; a
		// path gradient scales its aoro point and visits the element from aork.
		switch (brush.evpl()) {
		case BrushType.LinearGradient:
			BoundsProvider bounds = (BoundsProvider)brush;
			bounds.cdht(ScaleRect(bounds.cdhs()));
			return;
		case BrushType.PathGradient:
			LinearGradient2 pathGradient = (LinearGradient2)brush;
			pathGradient.aorp(ScalePoint(pathGradient.aoro()));
			pathGradient.aork().Accept(this);
			return;
		}
	}

	private void ScalePen(PenSettings pen)
	{
		pen.SetWidth(pen.GetWidth() * GetScale());
	}

	private PointF ScalePoint(PointF point)
	{
		return new PointF(point.X * GetScale(), point.Y * GetScale());
	}

	private SizeF ScaleSize(SizeF size)
	{
		return new SizeF(size.Width * GetScale(), size.Height * GetScale());
	}

	public bool IsScalingEnabled()
	{
		return scalingEnabled;
	}

	public void SetScalingEnabled(bool value)
	{
		scalingEnabled = value;
	}

	private float GetScale()
	{
		return scale;
	}

	private void SetScale(float value)
	{
		scale = value;
	}
}
