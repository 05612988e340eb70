/// <summary>
/// Answers IsMatch for given ShapeFlags and exposes a ShapeFlags Pattern.
/// </summary>
interface IShapeMatcher
{
    bool IsMatch(ShapeFlags p0);
    ShapeFlags Pattern();
}
