/*
 * Drawing contract over ChildNode values, covering clearing a node and drawing it against a
 * reference node or a document.
 */
using System;

internal interface IPageDrawer
{
    void Connect(ChildNode node, ChildNode reference);

    void Draw(ChildNode node);

    void DrawConnection(ChildNode node, ChildNode reference, ILabels document, bool deep);

    void DrawInDocument(ChildNode node, ILabels document);

    void Clear(ChildNode node);

    IDisposable UseRouter(IEdgeRouter router);
}
