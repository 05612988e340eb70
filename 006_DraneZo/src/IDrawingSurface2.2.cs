/*
 * Disposable COM-visible mixin that joins gradient, image and resolved-type contracts and adds
 * get/set pairs for RectangleF bounds and a float radius.
 */
using System;
using System.Drawing;

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Mixin)]
internal interface IDrawingSurface2 : IGradientDefinition, IImageCore, IResolvedType, IDisposable
{
    RectangleF GetBounds();
    void SetBounds(RectangleF bounds);
    float GetRadius();
    void SetRadius(float radius);
}
