/*
 * Converts an IGraphicsSurface with an IPageRenderer2 into an ElementKind2 result.
 */
using System.Runtime.CompilerServices;
using System;

    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIDispatch)]
    internal interface IConverter3
    {
        ElementKind2 Convert(IGraphicsSurface surface , IPageRenderer2 renderer);
    }
