/*
 * Declares a COM-visible delegate that receives a list of VisitedElement items together with a
 * VisitContext.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Public)]
internal delegate void ElementVisitor(System.Collections.Generic.IList<VisitedElement> elements, VisitContext context);
