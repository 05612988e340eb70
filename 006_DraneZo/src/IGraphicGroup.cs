/*
 * Page-element container that lists child groups, its element infos (all of them, or those chosen
 * by an scg filter) and its pok operators.
 */
using System.Collections.Generic;

internal interface IGraphicGroup : IPageElements
{
    List<IPageElements> GetChildren();
    System.Collections.Generic.List<IElementInfo> GetElements();
    List<IElementInfo> GetElements(scg filter);
    System.Collections.Generic.List<pok> GetOperators();
}
