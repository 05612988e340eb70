/*
 * Disposable render target with a scale, integer width and height, visibility, bitmap export and
 * an EntryCursor.
 */
using System.Drawing;

internal interface IRenderSurface : System.IDisposable {
    double Scale();
    void SetScale(double scale);
    int Width();
    int Height();
    bool IsVisible();
    Bitmap ToBitmap();
    EntryCursor GetCursor();
}
