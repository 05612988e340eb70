/// <summary>
/// One Render overload per element type; the overload is picked at compile time from the argument's
/// static type.
/// </summary>
internal interface IRenderer5
{
    void Render(TextElement element);

    void Render(ImageElement element);

    void Render(PathElement element);

    void Render(ShapeElement element);

    void Render(GroupElement element);
}
