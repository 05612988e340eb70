/*
 * Disposable, COM-visible pixel provider that returns raw pixel bytes, float bounds and a color
 * palette. It also has a rotation angle that can be read and set.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Attribute2(IAttributeValue2.InterfaceIsIInspectable)]
internal interface IPixelSource : IStyleContext, IDataReader, System.IDisposable
{
    byte[] GetPixels();

    float GetAngle();

    void SetAngle(float angle);

    RectangleF GetBounds();

    System.Drawing.Color[] GetPalette();
}
