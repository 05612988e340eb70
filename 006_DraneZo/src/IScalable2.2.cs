/// <summary>
/// Applies to a path builder, with an overload that also takes a float width.
/// </summary>
internal interface IScalable2
{
    void Apply(IPathBuilder3 ctm);
    void Apply(IPathBuilder3 ctm, float width);
}
