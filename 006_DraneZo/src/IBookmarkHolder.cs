/*
 * Holds a ksd bookmark, a list of IContentStream items that SetItems replaces and AddItems
 * extends, and an integer level with a getter and setter.
 */
using System.Collections.Generic;

internal interface IBookmarkHolder
{
    void SetBookmark(ksd bookmark);

    void SetItems(List<IContentStream> items);

    void AddItems(List<IContentStream> items);

    int GetLevel();

    void SetLevel(int level);
}
