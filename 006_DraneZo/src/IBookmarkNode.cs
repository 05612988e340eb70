/*
 * Models a bookmark tree node with paired getters and setters for level, page index, top, left,
 * zoom, scale factor and destination. Its children are passed as a List of the same interface, so
 * the nodes form a recursive tree.
 */
using System.Collections.Generic;

interface IBookmarkNode
{

    int GetLevel();

    void SetLevel(int level);

    int GetPageIndex();

    void SetPageIndex(int pageIndex);

    System.Collections.Generic.List<IBookmarkNode> GetChildren();

    void SetChildren(System.Collections.Generic.List<IBookmarkNode> children);

    int GetTop();

    void SetTop(int top);

    int GetLeft();

    void SetLeft(int left);

    ITextLayout3 GetDestination();

    void SetDestination(ITextLayout3 destination);

    float GetZoom();

    void SetZoom(float zoom);

    float GetScaleFactor();

    void SetScaleFactor(float scaleFactor);
}
