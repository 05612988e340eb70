/*
 * COM-visible paint state adding settable arrays of color settings, weights and scales to
 * IDocumentState.
 */
using System;
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scope(ElementKind.All)]
internal interface IPathCollection : IDisposable, IPaint, IDocumentState
{
IColorSetting[] GetPoints();
void SetPoints(IColorSetting[] points);
float[] GetWeights();
void SetWeights(float[] weights);
float[] GetScales();
void SetScales(float[] scales);
}
