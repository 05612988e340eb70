/// <summary>
/// Draws into a path builder, with an overload that adds a float scale factor.
/// </summary>
internal interface IDrawable
{
    void Draw(IPathBuilder5 builder);
    void Draw(IPathBuilder5 builder, float scale);
}
