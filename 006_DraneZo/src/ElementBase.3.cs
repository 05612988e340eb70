/// <summary>
/// Abstract wyi subtype that requires subclasses to return a title string.
/// </summary>
internal abstract class ElementBase : wyi
{
    internal abstract string GetTitle();
}
