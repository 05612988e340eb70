/*
 * Disposable content source with a replaceable reference list, a layout box and a watcher that can
 * be set.
 */
using System;
using System.Collections.Generic;

internal interface IWatchable : IContentSource, IPdfElement, IDisposable
{
    List<Reference> GetItems();

    void SetItems(List<Reference> items);

    LayoutBox GetLayout();

    Watcher GetWatcher();

    void SetWatcher(Watcher watcher);
}
