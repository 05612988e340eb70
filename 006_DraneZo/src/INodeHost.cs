/*
 * Returns a list of child nodes and an owner typed as ColorSpaceKind.
 */
using System.Collections.Generic;

internal interface INodeHost
{
    IList<IDocumentNode2> GetChildren();
    ColorSpaceKind GetOwner();
}
