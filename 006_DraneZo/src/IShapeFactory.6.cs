/// <summary>
/// Builds a rectangle ucm, turning strings into colors through a supplied callback.
/// </summary>
internal interface IShapeFactory
{
    ucm CreateRectangle(double x, double y, double width, double height, System.Func<string, System.Drawing.Color> colorResolver);
}
