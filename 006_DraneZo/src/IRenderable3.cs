/// <summary>
/// Renderable item that reports whether it can render and renders on request.
/// </summary>
internal interface IRenderable3
{
bool CanRender();
void Render();
}
