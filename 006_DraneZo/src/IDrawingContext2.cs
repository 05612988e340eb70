/// <summary>
/// Fluent theme host: setters return the context; bounds accept int or float values.
/// </summary>
internal interface IDrawingContext2 : IThemeHost
{
IDrawingContext2 SetName(string name);
IDrawingContext2 SetBounds(string name, int x, int y, int width, int height);
IDrawingContext2 SetBounds(string name, float x, float y, float width, float height);
}
