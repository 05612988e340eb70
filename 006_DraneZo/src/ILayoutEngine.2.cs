/*
 * Arranges a child collection on a layer, and measures or places it with render information,
 * returning a ColorRef. A second Measure overload adds a leading context argument, and Reset takes
 * no arguments.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface ILayoutEngine
{
    IChildCollectionHolder Arrange(IChildCollectionHolder children, LayerRef layer);

    ColorRef Measure(IChildCollectionHolder children, LayerRef layer, RenderInfo info);

    ColorRef Measure(qli context, IChildCollectionHolder children, LayerRef layer, RenderInfo info);

    ColorRef Place(IChildCollectionHolder children, LayerRef layer, RenderInfo info);

    void Reset();
}
