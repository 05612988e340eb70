/// <summary>
/// Abstract base that requires subclasses to supply two uyg formats, one primary and one secondary.
/// </summary>
internal abstract class FormatProvider
{
    public abstract uyg GetPrimaryFormat();
    public abstract uyg GetSecondaryFormat();
}
