/*
 * Holds a list item and a level, and adds or removes content streams in bulk as List instances.
 */
using System.Collections.Generic;

#pragma warning disable 1591

internal interface IListHolder
{
    void SetItem(ListItem item);

    void AddStreams(List<IContentStream> streams);

    void RemoveStreams(List<IContentStream> streams);

    int GetLevel();

    void SetLevel(int level);
}
