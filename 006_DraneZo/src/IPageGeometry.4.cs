/*
 * Disposable page geometry with get and set for a float scale and a float tuple of margins.
 */
using System;

internal interface IPageGeometry : IDocumentScope, IGraphicsState4, IDisposable
{
    float GetScale();

    void SetScale(float p0);

    Tuple<float, float> GetMargins();

    void SetMargins(Tuple<float, float> p0);
}
