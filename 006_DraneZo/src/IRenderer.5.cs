/// <summary>
/// Read-only renderer view: canvas, start and end points, style, fill and stroke colors, and scale.
/// </summary>
internal interface IRenderer
{
    yk GetCanvas();
    ISessionScope GetStartPoint();
    ISessionScope GetEndPoint();
    ztu GetStyle();
    ColorRef GetFillColor();
    ColorRef GetStrokeColor();
    float GetScale();
}
