/*
 * Holds resource sources as a List read through GetElements and extended one at a time through
 * AddElement.
 */
using System.Collections.Generic;

internal interface IElementCollection2
{
    List<IResourceSource> GetElements();
    void AddElement(IResourceSource element);
}
