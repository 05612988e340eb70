/// <summary>
/// Holds six named System.Drawing colors and one helper. FillRectangle turns the bounds into a
/// PathElement through buln, applies a PenSettings built from the color through ArgbColorMapper,
/// and adds the path to the target box. FillRectangle does not read the color fields.
/// </summary>
internal sealed class ShapePainter {
    internal static readonly System.Drawing.Color LightGreenColor = System.Drawing.Color.LightGreen;
    internal static readonly System.Drawing.Color DarkSeaGreenColor = System.Drawing.Color.DarkSeaGreen;
    internal static readonly System.Drawing.Color LightSeaGreenColor = System.Drawing.Color.LightSeaGreen;
    internal static readonly System.Drawing.Color BlueColor = System.Drawing.Color.Blue;
    internal static readonly System.Drawing.Color RedColor = System.Drawing.Color.Red;
    internal static readonly System.Drawing.Color GreenColor = System.Drawing.Color.Green;
    internal static void FillRectangle(ResizableBox target, System.Drawing.RectangleF bounds, System.Drawing.Color color) {
        PathElement path = PathElement.buln(bounds);
        path.__nce801cbca4026f92ad836163(new PenSettings(ArgbColorMapper.FromColor(color)));
        target.__n0e5adb02bc38ca699b6bf8d1(path);
    }
}
