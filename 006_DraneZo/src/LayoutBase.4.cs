/// <summary>
/// Abstract base that requires subclasses to supply a primary and a secondary box.
/// </summary>
internal abstract class LayoutBase
{
    public abstract ufb GetPrimaryBox();
    public abstract ufb GetSecondaryBox();
}
