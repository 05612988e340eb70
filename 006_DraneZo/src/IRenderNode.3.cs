/*
 * Disposable render node that clones itself and exposes its context, layout, element, computed
 * style, parent, first and last children, and several bounds. It also holds enabled and dirty
 * flags.
 */
using System;
using System.Drawing;
[ExtensionKind(ElementKind.Document)]
internal interface IRenderNode : IResourceScope, IDisposable, IDocumentBase
{
  IRenderNode Clone();

  NodeSource GetContext();

  IStyleComputer GetLayout();

  IElement GetElement();

  ICssStyleDeclaration GetComputedStyle();

  bool IsEnabled();

  void SetEnabled(bool value);

  IParentNode GetParent();

  IChildNode GetFirstChild();

  IChildNode GetLastChild();

  IGraphicsFactory GetTextRun();

  RectangleF GetBounds(bool retrieveOuterClipRect);

  RectangleF GetContentBounds();

  RectangleF GetClipBounds();

  /// <summary>
  /// Follows the try pattern: the bool result reports success, and the bytes and output type come
  /// back in out parameters. The CancellationToken lets callers request cancellation.
  /// </summary>
  bool TryGetData(
    ResourceUrl inputStream,
    RenderOptions options,
    out byte[] renderBytes,
    out RenderOutputType renderType,
    System.Threading.CancellationToken cancellationToken);

  bool IsDirty();

  void SetDirty(bool value);
}
