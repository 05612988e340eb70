/*
 * Gives access to a list of child elements and to a root element.
 */
using System.Collections.Generic;

internal interface IResourceCollection
{
    IList<IElement> GetChildren();
    IRootElement GetRoot();
}
