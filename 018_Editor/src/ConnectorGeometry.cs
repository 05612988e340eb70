/*
 * Converts a slide connector into markup. After the argument checks it inserts a new fragment
 * element at the front of the given element and tags it. ShapeConverter fills the fragment and
 * returns its declarations, and then an attribute taken from the shape type is added and geometry
 * declarations are appended to the same collection.
 */
using System;

internal static class ConnectorGeometry
{
  internal static void ApplyConnectorGeometry(Aspose.Slides.IConnector shape, Element3 element, CssStylesheet styleSheet, PresentationContext context)
  {
    // context is the only argument that is not checked for null here.
    if ((object) shape == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069181288), StringResolver.Resolve(-1069181084));
    if (element == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069181291), StringResolver.Resolve(-1069181779));
    if (styleSheet == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069181278), StringResolver.Resolve(-1069181854));
    FragmentElement fragment = element.PrependElement<FragmentElement>(new FragmentElement());
    fragment.GetAttributes().Set((INamedValue) PlatformKind.Variant2);
    DeclarationCollection declarations = ShapeConverter.ConvertShape((Aspose.Slides.IShape) shape, (Element3) fragment, styleSheet, context, false);
    // The connector's ShapeType enum value is used directly as the index passed to
    // CssSpecialValue.CreateFromIndex.
    fragment.GetAttributes().Set((INamedValue) CssSpecialValue.CreateFromIndex((int) ((Aspose.Slides.IGeometryShape) shape).ShapeType));
    ShapeConverter.ConvertGeometryShape((Aspose.Slides.IGeometryShape) shape, (IOptionList) declarations);
  }
}
