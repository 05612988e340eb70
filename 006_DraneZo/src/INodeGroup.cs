/*
 * Node group extending aafi that lists its children, its elements with an optional filter, and its
 * annotations.
 */
using System.Collections.Generic;

internal interface INodeGroup : aafi
{
    List<aafi> GetChildren();

    List<IDocumentElement> GetElements();

    List<IDocumentElement> GetElements(ixn filter);

    List<IPageResources> GetAnnotations();
}
