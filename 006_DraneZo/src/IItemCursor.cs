/*
 * Disposable node cursor and data reader that carries a list of render items, a source document
 * context and a current view state that can be set.
 */
using System;
using System.Collections.Generic;

internal interface IItemCursor : INodeCursor, IDataReader, IDisposable
{
    List<RenderItem> GetItems();
    void SetItems(List<RenderItem> items);
    SourceDocument GetContext();
    ViewState GetCurrent();
    void SetCurrent(ViewState state);
}
