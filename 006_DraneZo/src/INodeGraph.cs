/*
 * Tree node over pages with children, first and last child, and parent access. It also offers
 * field lookup, visibility, expansion and selection queries, and linking or unlinking of pages.
 */
using System.Collections.Generic;

internal interface INodeGraph : INodeLink2, IPage, IContentNode2
{
    INodeGraph[] GetChildren();
    IPageList GetParent7();
    fzj[] GetFields();
    bool IsVisible3();
    bool IsExpanded();
    bool IsSelected();
    INodeGraph GetFirstChild();
    INodeGraph GetLastChild();
    void Link(IPage first, IPage second);
    List<fzj> FindFields(IPage page);
    void Unlink(IPage page);
}
