/*
 * Looks up one attribute item by namespace URI and name, or lists all attribute items as an IList.
 */
using System.Collections.Generic;

internal interface IAttributeCatalog
{
    IAttributeItem FindAttribute(string namespaceUri, string name);
    IList<IAttributeItem> GetAttributes();
}
