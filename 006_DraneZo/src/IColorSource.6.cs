/// <summary>
/// COM-visible gradient brush that also gives raw data bytes, an adjustable opacity, a bounds
/// rectangle and a color palette.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IColorSource : IGradientBrush, IBrushBase, System.IDisposable
{
    byte[] GetData();

    float GetOpacity();

    void SetOpacity(float p_Skew);

    System.Drawing.RectangleF GetBounds();

    System.Drawing.Color[] GetPalette();
}
