/*
 * Extends IVisualSequence and IElementSource. It adds depth and index get/set pairs and loads from
 * any sequence of IDocumentState3.
 */
using System;
using System.Collections.Generic;

internal interface IRenderState : IVisualSequence, IBlockSource2, System.IDisposable, IElementSource
{
    int GetDepth();
    void SetDepth(int depth);
    int GetIndex();
    void SetIndex(int index);
    void Load(IEnumerable<IDocumentState3> states);
}
