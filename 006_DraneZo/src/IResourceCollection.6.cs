/*
 * A disposable tree marker holding a list of content items and settable content options; its
 * content bounds can only be read.
 */
using System;
using System.Collections.Generic;

internal interface IResourceCollection : ITreeWalker2, IMarker, IDisposable
{
    List<ContentItem> GetItems();
    void SetItems(List<ContentItem> items);
    ContentBounds GetBounds();
    ContentOptions GetOptions();
    void SetOptions(ContentOptions options);
}
