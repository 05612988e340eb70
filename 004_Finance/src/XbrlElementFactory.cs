/*
 * Builds XBRL instance elements for a document, picking a specialized class by node name and
 * falling back to a generic element.
 */
using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Dom.XbrlInstance;

internal sealed class XbrlElementFactory
{

    public XbrlElementFactory()
        {
        }

    /// <summary>
    /// Compares nodeName by exact, case-sensitive equality against six known names, in order. A
    /// null nodeName throws NullReferenceException. Any other name gives a plain
    /// XbrlInstanceElement that keeps that name and receives 0 as its last argument.
    /// </summary>
    public XbrlInstanceElement CreateElement(Document doc, string nodeName, string
        baseUri)
        {
            string xbrlElementName = nodeName;
            XbrlInstanceElement element = null;
            if (xbrlElementName.Equals(XbrlNames.cgf))
                element = new XbrlInstanceContextElement(doc, baseUri);
            else if (xbrlElementName.Equals(XbrlNames.cgg))
                element = new XbrlInstancePeroidElement(doc, baseUri);
            else if (xbrlElementName.Equals(XbrlNames.cgl))
                element = new XbrlInstanceEntityElement(doc, baseUri);
            else if (xbrlElementName.Equals(XbrlNames.cgn))
                element = new XbrlInstanceUnitElement(doc, baseUri);
            else if (xbrlElementName.Equals(XbrlNames.cgo))
                element = new XbrlInstanceMeasureElement(doc, baseUri);
            else if (xbrlElementName.Equals(XbrlNames.cgp))
                element = new XbrlInstanceDivideElement(doc, baseUri);
            else
                element = new XbrlInstanceElement(doc, xbrlElementName,
                    baseUri, 0);

            return element;
	}
}
