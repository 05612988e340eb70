/// <summary>
/// Abstract base whose subclasses supply two eto values, one primary and one secondary.
/// </summary>
internal abstract class ContentSource
{
    public abstract eto GetPrimary();
    public abstract eto GetSecondary();
}
