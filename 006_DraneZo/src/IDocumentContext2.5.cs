/*
 * Declares a disposable, cloneable document context. It exposes resources, page tree, catalog,
 * metadata, first and last pages, a graphics factory and page boxes, along with open, dirty and
 * encryption state.
 */
using System;
using System.Drawing;
using System.Threading;

[jcd((oad)2)]
internal interface IDocumentContext2 : IScopeHandle, IDisposable, erw
{
    IDocumentContext2 Clone();
    ssv GetResources();
    zvo GetPageTree();
    Context GetCatalog();
    ICssStyleDeclaration GetInfo();
    bool IsOpen();
    void SetDirty(bool dirty);
    IGraphicsContext4 GetMetadata();
    bbz GetFirstPage();
    bbz GetLastPage();
    IGraphicsFactory2 GetGraphicsFactory();
    RectangleF GetBox(bool visible);
    RectangleF GetMediaBox();
    RectangleF GetBounds();
    /// <summary>
    /// Try-style call: it returns a bool and hands back bytes and a result through out parameters.
    /// Unlike the other members, it requires a non-nullable CancellationToken.
    /// </summary>
    bool TryRefresh(RefreshRequestData request, mku options, out byte[] data, out aoc result, CancellationToken cancellationToken);
    bool IsEncrypted();
    void SetEncrypted(bool encrypted);
}
