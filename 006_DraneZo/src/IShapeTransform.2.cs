/// <summary>
/// Brush paint that exposes a System.Drawing transform matrix and a wrap mode.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Full)]
internal interface IShapeTransform : BrushPaint {
    System.Drawing.Drawing2D.Matrix Transform();
    System.Drawing.Drawing2D.WrapMode Wrap();
}
