/// <summary>
/// Drawable item with draw, visibility and selection checks, and kny bounds.
/// </summary>
internal interface IDrawable
{
    void Draw();
    bool IsVisible();
    bool IsSelected();
    kny GetBounds();
}
