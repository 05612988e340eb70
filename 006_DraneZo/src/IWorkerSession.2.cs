/*
 * Disposable, flushable session linked to a parent session, a document, a source node, a style and
 * a render context, with closed and busy flags, current and previous canvas states, and bounds
 * queries.
 */
using System;
using System.Drawing;
using System.Threading;

[InterfaceVersion(VersionKind.Version2)]
internal interface IWorkerSession : IDisposableSession, IDisposable, IFlushable
{
    IWorkerSession GetParent();

    DomDocument GetDocument();

    IComputedStyleHost GetNodes();

    NodeRef GetSourceNode();

    ICSSStyleDeclaration GetStyle();

    bool IsClosed();

    void SetClosed(bool value);

    IRenderContext4 GetContext();

    CanvasState GetState();

    CanvasState GetPreviousState();

    IPathBuilder GetLayers();

    RectangleF GetVisibleBounds(bool clip);

    RectangleF GetBounds();

    RectangleF GetContentBounds();

    /// <summary>
    /// TryReceive reports success through its return value and hands back data and a response
    /// through out parameters.
    /// </summary>
    bool TryReceive(RequestInfo request, BodyInfo body, out byte[] data, out ResponseInfo response, CancellationToken cancellationToken);

    bool IsBusy();

    void SetBusy(bool value);
}
