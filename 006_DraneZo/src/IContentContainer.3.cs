/*
 * Disposable node holding a list of ContentItem objects, a ContentCollection and a settable
 * ViewportInfo owner.
 */
using System;
using System.Collections.Generic;

internal interface IContentContainer : IInfoNode, IElementNode, IDisposable
{
    List<ContentItem> GetItems2();
    void SetItems(List<ContentItem> items);

    ContentCollection GetCollection();
    ViewportInfo GetOwner();
    void SetOwner(ViewportInfo owner);
}
