using System.Drawing;

/// <summary>
/// Creates a brush object from a name and a System.Drawing color.
/// </summary>
internal interface IColorFactory
{
    IEntityResolver CreateBrush(string name, Color color);
}
