/// <summary>
/// Looks up a color or paint for a DOM element, returning whether it succeeded and passing the
/// result back by ref.
/// </summary>
internal interface IColorMatcher
{
    bool TryGetColor(DomElement element, ref ITargetHolder color);
    bool TryGetPaint(DomElement element, ref mem paint);
}
