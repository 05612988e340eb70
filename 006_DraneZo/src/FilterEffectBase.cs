/// <summary>
/// Abstract base for filter effects that keep a path cursor and turn a bounding element into an
/// array of drawable elements, given a float parameter m.
/// </summary>
internal abstract class FilterEffectBase
{
    protected PathCursor2 cursor;

    public abstract DrawableElement[] Apply(float m, DrawableElement bbox);

    protected FilterEffectBase(PathCursor2 filter) => this.cursor = filter;
}
