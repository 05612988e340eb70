/// <summary>
/// Declares a disposable image source offering its bytes, a settable opacity, float bounds, and a
/// color palette.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface IImageSource2 : IImageCore, IResolvedType, System.IDisposable {
    byte[] GetBytes();

    float GetOpacity();

    void SetOpacity(float opacity);

    System.Drawing.RectangleF GetBounds();

    System.Drawing.Color[] GetPalette();
}
