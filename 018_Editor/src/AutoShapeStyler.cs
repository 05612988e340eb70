/*
 * Converts one presentation auto shape into a new fragment element that it adds to the given
 * element. It writes style declarations for the shape, then for its text frame, then tags the
 * fragment with two attributes and adds the geometry. The shape, the target element and the
 * stylesheet must not be null, and the last argument is passed on unchecked.
 */
using System;
using Aspose.Slides;

internal static class AutoShapeStyler
{
	internal static void ApplyShapeStyle(IAutoShape autoShape, Element3 slideContext, CssStylesheet position, PresentationContext inheritedLevel)
	{
		if (autoShape == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069181073), StringResolver.Resolve(-1069181084));
		}
		if (slideContext == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069181125), StringResolver.Resolve(-1069181779));
		}
		if (position == null)
		{
			throw new ArgumentNullException(StringResolver.Resolve(-1069181136), StringResolver.Resolve(-1069181854));
		}
		FragmentElement fragment = slideContext.PrependElement(new FragmentElement());
		// ConvertShape returns the declaration set that the text frame and geometry steps then add
		// to, so it has to run before both of them.
		DeclarationCollection declarations = ShapeConverter.ConvertShape(autoShape, fragment, position, inheritedLevel, autoShape.UseBackgroundFill);
		IFillFormatEffectiveData effective = autoShape.FillFormat.GetEffective();
		// Whether the fill rotates with the shape is read from the effective fill data and passed
		// to the text frame conversion.
		TextFrameConverter.ConvertTextFrame(autoShape.TextFrame, fragment, position, declarations, effective.RotateWithShape);
		fragment.GetAttributes().Add(PlatformKind.Variant1);
		// The shape type's numeric enum value is the index used to build the second attribute.
		fragment.GetAttributes().Add(CssSpecialValue.CreateFromIndex((int)autoShape.ShapeType));
		ShapeConverter.ConvertGeometryShape(autoShape, declarations);
	}
}
