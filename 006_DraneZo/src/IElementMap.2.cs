/*
 * A DOM collection that can also be enumerated as string-to-node pairs, and that exposes a style
 * sheet, an image processor, a point, keys and a name.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IElementMap : IDomCollection, IDomNode, IExtendedNode, IEnumerable<KeyValuePair<string, IDomNode>>, IEnumerable
{
    wsb GetStyleSheet();
    IImageProcessor GetImageProcessor();
    IEntityList GetPoint();
    BoundingElement GetKeys();
    IFlaggable GetName();
}
