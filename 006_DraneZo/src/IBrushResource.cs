/// <summary>
/// Pairs an fks resource with an lsc brush through two getters.
/// </summary>
interface IBrushResource
{
    fks Resource();
    lsc Brush();
}
