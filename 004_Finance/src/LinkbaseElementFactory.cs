/*
 * Maps an element name to a linkbase DOM element. Four names from XbrlNames get their dedicated
 * element classes, and any other name becomes a generic XbrlLinkbaseElement that carries the name.
 */
using System;
using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Dom.XbrlLinkbase;

internal sealed class LinkbaseElementFactory
{
    public XbrlLinkbaseElement CreateElement(Document document, string name, string namespaceUri)
    {
        string str = name;
        XbrlLinkbaseElement element = null;
        // string.Equals compares ordinally and case-sensitively. A null name throws here.
        if (str.Equals(XbrlNames.cgs))
        {
            element = new XbrlLinkbaseSchemaRefElement(document, namespaceUri);
        }
        else if (str.Equals(XbrlNames.cgt))
        {
            element = new XbrlLinkbaseLinkbaseRefElement(document, namespaceUri);
        }
        else if (str.Equals(XbrlNames.cgu))
        {
            element = new XbrlLinkbaseRoleRefElement(document, namespaceUri);
        }
        else if (str.Equals(XbrlNames.cgv))
        {
            element = new XbrlLinkbaseArcroleRefElement(document, namespaceUri);
        }
        else
        {
            // The fallback passes the name through unchanged and 0 as the last constructor
            // argument.
            element = new XbrlLinkbaseElement(document, str, namespaceUri, 0);
        }
        return element;
    }
}
