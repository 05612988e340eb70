/*
 * Enumerable style map and DOM object node. It has a style sheet, a parent style, first and last
 * children, presence checks for children and parent, and a pixel buffer of children.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IStyledNode : IStyleMap, IDomElement, IObjectNode, IEnumerable<KeyValuePair<string, IDomElement>>, IEnumerable
{
    INamedItem GetStyleSheet();
    IDomElement GetParentStyle();
    IHideable GetFirstChild();
    IHideable GetLastChild();
    bool HasChildren();
    bool HasParent();
    IPixelBuffer GetChildren6();
}
