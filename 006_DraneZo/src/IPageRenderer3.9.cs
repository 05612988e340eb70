/*
 * Renders an ElementKind2 into an IMatrixBase from a context, a float scale and a
 * CancellationToken, and also gives pzv page info.
 */
using System.Runtime.CompilerServices;

    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIDispatch)]
       internal interface IPageRenderer3
    {
        pzv GetPageInfo();
        IMatrixBase RenderPage(ElementKind2 kind , IRenderContext2 context , float scale , System.Threading.CancellationToken cancellationToken);
    }
