/*
 * Disposable tree builder and toggle sink that holds a replaceable ContentItem list, a StateTable
 * and a settable parent Box.
 */
using System;
using System.Collections.Generic;

internal interface IPageContent : ITreeBuilder, IToggleSink, IDisposable
{
    List<ContentItem> GetItems();
    void SetItems(List<ContentItem> items);
    StateTable GetStateTable();
    Box GetParent();
    void SetParent(Box parent);
}
